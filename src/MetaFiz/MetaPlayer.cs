using System;
using ProtoBuf;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public partial class MetaPlayer : Meta
    {
        /// <summary>
        /// Proto member numbers define the saved-file layout. Existing numbers must not be changed
        /// or reused; new fields take new numbers.
        /// </summary>
        [ProtoMemberAttribute(1)]
        public int versionMajor { get; set; }

        [ProtoMemberAttribute(2)]
        public int versionMinor { get; set; }

        [ProtoMemberAttribute(3)]
        public int versionRevision { get; set; }

        [ProtoMemberAttribute(4)]
        public float softCash { get; set; }

        [ProtoMemberAttribute(5)]
        public int playthru { get; set; }

        [ProtoMemberAttribute(6)]
        public float monthInSeconds { get; set; }

        [ProtoMemberAttribute(7)]
        public float timePlayedSeconds { get; set; }

        /// <summary>
        /// Game seconds elapsed since monthInSeconds last changed. Months are this value divided by
        /// monthInSeconds, plus baseMonth.
        /// </summary>
        [ProtoMemberAttribute(8)]
        public float gameTimeSecondsAtCurrentMonthInSecondsRate { get; set; }

        /// This is the last game month that "finished". Basically,
        /// when monthInSeconds gets out of sync with gameTimeSeconds,
        /// we need to save that fact, and the calculations have to
        /// change accordingly. It's a pain.
        [ProtoMemberAttribute(9)]
        public float baseMonth { get; set; }

        [ProtoMemberAttribute(10)]
        public EScene mainScene { get; set; }

        [ProtoMemberAttribute(11)]
        public int storageSlots { get; set; }

        [ProtoMemberAttribute(12)]
        public int maxStorageSlots { get; set; }

        [ProtoMemberAttribute(13)]
        public float recyclingFactor { get; set; }

        [ProtoMemberAttribute(14)]
        public float gossipChance   { get; set; }

        [ProtoMemberAttribute(15)]
        public int marketplaceRestockIntervalMonths { get; set; }

        /// time since last notification (not necessarily event
        /// entry) of opening
        [ProtoMemberAttribute(16)]
        public float lastEventOpenMonths { get; set; }

        /// not all events need entries but all events need this value
        /// so we can guarantee events are available at some point
        [ProtoMemberAttribute(17)]
        public float maxPeriodBetweenEventsMonths { get; set; }

        [ProtoMemberAttribute(18)]
        public ETutorialStep tutorialStep { get; set; }

        /// <summary>
        /// HireStaffMember rebuilds this from the live character list, so order follows
        /// FizMain.staff.
        /// </summary>
        [ProtoMemberAttribute(19)]
        public int[] staffIds { get; set; }

        /// <summary>
        /// Equipment ids. UseEquipment keeps at most one item per EWorkStation type.
        /// </summary>
        [ProtoMemberAttribute(20)]
        public int[] equipment { get; set; }

        /// used for players with a single save file
        [ProtoMemberAttribute(21)]
        public int gameslot { get; set; }

        /// lots of state: p sure we gotta save it, or we'd have to warn the player that they should wait
        /// instead of having a prompt ready to go... it's cool tho b/c brew prompt ain't time consuming, ya know?
        [ProtoMemberAttribute(22)]
        public MetaBeerBatch queuedBatch { get; set; }

        [ProtoMemberAttribute(23)]
        public bool hasSameJobsAsLastBatchButton { get; set; }

        // Feature switches
        [ProtoMemberAttribute(24)]
        public bool dynamicEventsEnabled { get; set; }

        [ProtoMemberAttribute(25)]
        public bool sissyFussEventEnabled { get; set; }

        [ProtoMemberAttribute(26)]
        public bool reducedYieldEnabled { get; set; }

        [ProtoMemberAttribute(27)]
        public bool careerComplete { get; set; }

        [ProtoMemberAttribute(28)]
        public bool se { get; set; }

        [ProtoMemberAttribute(29)]
        public int numHires { get; set; }

        [ProtoMemberAttribute(30)]
        public int twelveBellsKeyStyleId { get; set; }

        [ProtoMemberAttribute(31)]
        public string promoCodesUsed { get; set; }

        [ProtoMemberAttribute(32)]
        public bool quickModeOptionEnabled { get; set; }

        [ProtoMemberAttribute(33)]
        public float nextItemShopAppearanceMonths { get; set; }

        // To coordinate messages informing the player of why
        // their funds were reduced
        [ProtoMemberAttribute(34)]
        public int noFundsWarningCount { get; set; }

        /// <summary>
        /// The DefaultValue must match the constructor value, or a saved non-default value could be
        /// lost on load.
        /// </summary>
        [ProtoMemberAttribute(35)]
        [DefaultValue(EBrewMenuRecipeView.Default)]
        public EBrewMenuRecipeView brewMenuRecipeView { get; set; }

        /// <summary>
        /// Not set in the constructor, so the default of 0 matches the field's initial value.
        /// </summary>
        [ProtoMemberAttribute(36)]
        [DefaultValue(0.0f)]
        public float monthsAtCompletion { get; set; }

        [ProtoMemberAttribute(37)]
        public int miceCaught { get; set; }

        /// <summary>
        /// At the default rate a game year takes 480 seconds.
        /// </summary>
        public const float kMonthInSecondsDefault = 40.0f;

        // Z's item shop comes back every 12 to 16 months; the Cursed Cuddles timer (challenge 77) reruns 6 to 12 months on
        public const float ItemShopLoopTimeMonthsMin = 12.0f;
        public const float ItemShopLoopTimeMonthsMax = 16.0f;
        public const float CursedCuddlesTimeMonthsMin = 6.0f;
        public const float CursedCuddlesTimeMonthsMax = 12.0f;

        /// <summary>
        /// Arrays and promoCodesUsed start empty rather than null, because the extension methods
        /// enumerate staffIds and equipment directly.
        /// </summary>
        public MetaPlayer()
        {
            playthru = 1;
            baseMonth = 0;
            monthInSeconds = kMonthInSecondsDefault;
            mainScene = EScene.Garage;
            staffIds = new int[]{};
            maxStorageSlots = 7;
            recyclingFactor = 0.65f;
            gossipChance = 0.08f;
            equipment = new int[]{};
            marketplaceRestockIntervalMonths = 9;
            maxPeriodBetweenEventsMonths = 9;
            tutorialStep = ETutorialStep.NotBegun;
            hasSameJobsAsLastBatchButton = false;
            promoCodesUsed = string.Empty;
            twelveBellsKeyStyleId = -1;
            quickModeOptionEnabled = false;
            noFundsWarningCount = 0;
            se = false;
            brewMenuRecipeView = EBrewMenuRecipeView.Default;
        }
    }
}
