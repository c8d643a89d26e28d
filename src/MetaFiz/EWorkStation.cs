/*
 * Station kinds, serialized by implicit number, Idle 0 through Tv 6.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
	[Serializable]
	[ProtoContract]
	public enum EWorkStation
	{
		Idle,
		Cleaning,
		Mashing,
		Boiling,
		Fermenting,
		Packaging,
		Tv
	}
}
