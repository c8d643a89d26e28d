/*
 * Data model for an event that players enter beer batches into, plus the EventEntry record of each
 * submission. MetaEvent takes reward data from RewardableMeta and implements IMessageIssuer. Its
 * properties are grouped by editor category: availability (year window, open and close month,
 * chance to open), entry rules (fee, units, style, score range, win and entry limits), judging,
 * dynamic scaling factors, rewards and messages. Properties marked Browsable(false), such as
 * entries, isOpen and numTimesOpened, hold runtime state hidden from the editor.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MetaFiz
{
    /// <summary>
    /// One submission of a batch to an event: which batch, the months value recorded when it was
    /// submitted, and whether it succeeded.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class EventEntry
    {
        [ProtoMemberAttribute(1)]
        public int batchId { get; set; }

        [ProtoMemberAttribute(2)]
        public float monthsAtSubmission { get; set; }

        [ProtoMemberAttribute(3)]
        public bool successful { get; set; }
    }

    // A model of a particular event,
    // defining the terms under which beer can
    // be submitted and what the prizes are
    [Serializable]
    [ProtoContract]
    public class MetaEvent : RewardableMeta, IMessageIssuer
    {
        [Category("Base (cont.)"), DefaultValue(true), ProtoMemberAttribute(1)]
        public bool visibleBeforeOpen { get; set; }

        [Category("Base (cont.)"), DefaultValue(true), ProtoMemberAttribute(2)]
        public bool visibleAfterClose { get; set; }

        [ProtoMemberAttribute(3), Category("Base (cont.)")]
        public string description { get; set; }

        /// <summary>
        /// Both year bounds are inclusive by name and default to -1 in the attribute and in the
        /// constructor.
        /// </summary>
        [DefaultValue(-1), ProtoMemberAttribute(4), Category("Availability")]
        public int  validYearBeginInclusive { get; set; }

        [DefaultValue(-1), ProtoMemberAttribute(5), Category("Availability")]
        public int validYearEndInclusive { get; set; }

        // Describes when an event opens on the 'month' scale
        [DefaultValue(1.0f), ProtoMemberAttribute(6), Category("Availability")]
        public float openMonth { get; set; }

        // when the event closes.
        [DefaultValue(13.0f), ProtoMemberAttribute(7), Category("Availability")]
        public float closeMonth { get; set; }

        [DefaultValue(1.0f), ProtoMemberAttribute(8), Category("Availability")]
        public float chanceToOpen { get; set; }

        // months remain until event is visible
        [DefaultValue(-1.0f), ProtoMemberAttribute(9), Browsable(false)]
        public float visibleAtMonths { get; set; }

        // How many soft cash do you have to pay to enter a brew?
        [DefaultValue(0), ProtoMemberAttribute(10), Category("Rules")]
        public int entryFee { get; set; }

        [DefaultValue(0), ProtoMemberAttribute(11), Category("Rules")]
        public int unitsRequired { get; set; }

        // style restrictions
        [DefaultValue(-1), ProtoMemberAttribute(12), Category("Rules")]
        public int styleRequired { get; set; }

        /// <summary>
        /// scoreToWinMin and scoreToWinMax both default to 0, so the range has zero width until
        /// configured.
        /// </summary>
        [DefaultValue(0.0f), ProtoMemberAttribute(13), Category("Rules")]
        public float scoreToWinMin { get; set; }

        [DefaultValue(0.0f), ProtoMemberAttribute(14), Category("Rules")]
        public float scoreToWinMax { get; set; }

        /// <summary>
        /// numTimesWinnable defaults to 1, while the three limits below default to -1. The
        /// constructor repeats these values so they survive deserialization.
        /// </summary>
        [DefaultValue(1), ProtoMemberAttribute(15), Category("Rules")]
        public int numTimesWinnable { get; set; }

        [DefaultValue(-1), ProtoMemberAttribute(16), Category("Rules")]
        public int numTimesEnterable { get; set; }

        [DefaultValue(-1), ProtoMemberAttribute(17), Category("Rules")]
        public int numTimesOpenable { get; set; }

        [DefaultValue(-1), ProtoMemberAttribute(18), Category("Rules")]
        public int numTimesEnterablePerCycle { get; set; }

        /// <summary>
        /// Starts as an empty array, so judging code can iterate it without a null check.
        /// </summary>
        [ProtoMemberAttribute(19), Category("Judging"), BeginExpanded]
        public int[] judgesTasteProfileIds { get; set; }

        [ProtoMemberAttribute(20), Category("Judging"), DefaultValue(EJudgingType.BestScore)]
        public EJudgingType judgingType { get; set; }

        [ProtoMemberAttribute(21), Category("Base(cont.)"), DefaultValue(true)]
        public bool isDynamicEvent { get; set; }

        /// <summary>
        /// The dynamic factors all default to 0 and dynamicUseRangeToSetBothLowAndHigh defaults to
        /// true. They sit beside isDynamicEvent, which also defaults to true.
        /// </summary>
        [DefaultValue(0.0f), ProtoMemberAttribute(22), Category("Dynamic Event")]
        public float dynamicGoldRewardFactor { get; set; }

        [DefaultValue(0.0f), ProtoMemberAttribute(23), Category("Dynamic Event")]
        public float dynamicUnitsRequiredFactor { get; set; }

        [DefaultValue(0.0f), ProtoMemberAttribute(24), Category("Dynamic Event")]
        public float dynamicEntryFeeFactor { get; set; }

        [DefaultValue(false), ProtoMemberAttribute(25), Category("Dynamic Event")]
        public bool dynamicRequireRandomStyle { get; set; }

        [DefaultValue(0.0f), ProtoMemberAttribute(26), Category("Dynamic Event")]
        public float dynamicOpenDurationMonths { get; set; }

        [DefaultValue(0.0f), ProtoMemberAttribute(27), Category("Dynamic Event")]
        public float dynamicQualityRangeMinFactor { get; set; }

        [DefaultValue(0.0f), ProtoMemberAttribute(28), Category("Dynamic Event")]
        public float dynamicQualityRangeMaxFactor { get; set; }

        [DefaultValue(true), ProtoMemberAttribute(29), Category("Dynamic Event")]
        public bool dynamicUseRangeToSetBothLowAndHigh { get; set; }

        /// <summary>
        /// Two first-open reward ids exist, this one and rewardIdToBeGivenOnFirstOpenAfterMessages.
        /// Both default to -1, like the inherited rewardId.
        /// </summary>
        [DefaultValue(-1), ProtoMemberAttribute(30), Category("Reward")]
        public int rewardIdToBeGivenOnFirstOpen { get; set; }

        [ProtoMemberAttribute(31), Category("Reward")]
        public string overrideRewardDescription { get; set; }

        [DefaultValue(true), ProtoMemberAttribute(32), Category("Notification")]
        public bool notifyOnOpen { get; set; }

        [ProtoMemberAttribute(33), Category("Messages")]
        public string messageTitle { get; set; }

        [ProtoMemberAttribute(34), Category("Messages"), BeginExpanded]
        public string[] availableMessages { get; set;}

        [ProtoMemberAttribute(35), Category("Messages"), BeginExpanded]
        public string[] successMessages { get; set;}

        [ProtoMemberAttribute(36), Category("Messages"), BeginExpanded]
        public string[] failureMessages { get; set;}

        /// <summary>
        /// Runtime list of submissions. It starts as an empty array and, like isOpen, openAttempted
        /// and numTimesOpened, is hidden from the editor by Browsable(false).
        /// </summary>
        [ProtoMemberAttribute(37), Browsable(false)]
        public EventEntry[] entries { get; set; }

        [DefaultValue(false), ProtoMemberAttribute(38), Browsable(false)]
        public bool isOpen { get; set; }

        [DefaultValue(false), ProtoMemberAttribute(39), Browsable(false)]
        public bool openAttempted { get; set; }

        /// <summary>
        /// Counter of openings, starting at 0. It pairs with the numTimesOpenable limit.
        /// </summary>
        [DefaultValue(0), ProtoMemberAttribute(40), Browsable(false)]
        public int numTimesOpened { get; set; }

        /// <summary>
        /// Tag 41 comes after every earlier tag, so tags 1 to 40 keep their meaning and previously
        /// saved events still load correctly.
        /// </summary>
        [DefaultValue(-1), ProtoMemberAttribute(41), Category("Reward")]
        public int rewardIdToBeGivenOnFirstOpenAfterMessages { get; set; }

        /// <summary>
        /// Each property with a non-zero DefaultValue is set to that value here. protobuf-net omits
        /// values equal to DefaultValue when writing, so on load such a property keeps whatever the
        /// constructor set. If the two differed, a saved value would silently turn into the
        /// constructor's value.
        /// </summary>
        public MetaEvent()
        {
            entries = new EventEntry[]{};
            judgesTasteProfileIds = new int[]{};
            numTimesWinnable = 1;
            numTimesEnterable = -1;
            numTimesEnterablePerCycle = -1;
            chanceToOpen = 1.0f;
            // rewardId is inherited from RewardableMeta. It is set to -1 here to match the other
            // reward ids.
            rewardId = -1;
            rewardIdToBeGivenOnFirstOpen = -1;
            rewardIdToBeGivenOnFirstOpenAfterMessages = -1;
            visibleBeforeOpen = true;
            visibleAfterClose = true;
            numTimesOpened = 0;
            numTimesOpenable = -1;
            successMessages = new string[]{};
            failureMessages = new string[]{};
            availableMessages = new string[]{};
            validYearEndInclusive = -1;
            validYearBeginInclusive = -1;
            // visibleAtMonths is a float. Its -1 default matches the attribute above it.
            visibleAtMonths = -1;
            styleRequired = -1;
            // openMonth 1 and closeMonth 13 match their DefaultValue attributes of 1.0 and 13.0.
            openMonth = 1;
            closeMonth = 13;
            notifyOnOpen = true;
            isDynamicEvent = true;
            dynamicUseRangeToSetBothLowAndHigh = true;
        }
    }
}
