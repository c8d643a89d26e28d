using System;
using ProtoBuf;

namespace MetaFiz
{
	[Serializable]
	[ProtoContract]
	public enum EWorkStation
	{
		Idle, None = Idle, Station01 = Idle, Conveyor = Idle,
		Cleaning, Crystallizer = Cleaning,
		Mashing, Mash = Mashing, FocusTank = Mashing,
		Boiling, Boiler = Boiling, CondenserPump = Boiling,
		Fermenting, Fermentation = Fermenting, ServoTuner = Fermenting,
		Packaging, Bottling = Packaging, RefiningColumn = Packaging,
		Tv, TV = Tv, Lifestyle = Tv, Subway = Tv, Coneys = Tv
	}
}
