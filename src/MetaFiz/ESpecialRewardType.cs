/*
 * Enum of reward kinds; protobuf-net stores each by its implicit number, None being zero.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
	[Serializable]
	[ProtoContract]
	public enum ESpecialRewardType
	{
		None,
		SameJobsButton,
		EnableDynamicEvents,
		EnableSissyFussEvent,
		EnableReducedYield,
		DisableReducedYield,
		EnableQuickModeOption,
		SetMonthsIsGreaterThanForBlauMovingUp
	}
}
