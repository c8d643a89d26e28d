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
		SetMonthsIsGreaterThanForBlauMovingUp,
		UnlimitedRegenJobs = SameJobsButton, DynamicEventsEnabled = EnableDynamicEvents, SissyFussEnabled = EnableSissyFussEvent,
		EnableQuickMode = EnableQuickModeOption, ResetCuddlesCurseTimer = SetMonthsIsGreaterThanForBlauMovingUp,
	}
}
