/*
 * Describes a marketplace through editor-set fields: description, a seasonal opening window,
 * customer and competition ranges, bonus and fee parameters, and weighted competition and taste
 * profiles. Members marked Browsable(false) are hidden from the property editor; these include
 * accumulated time, restock timing, competitor batches, stock sizes, the open flag and pending
 * research. The constructor gives the two profile arrays and the research data non-null starting
 * values. It also sets every non-zero DefaultValue, so omitted values reload unchanged.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaMarketplace : RewardableMeta
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(0)]
        [Category("Base (cont.)")]
        public int sortOrderZeroIsFirst { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [Category("Base (cont.)")]
        public string description { get; set; }
        /// <summary>
        /// Defaults to -1, and the constructor sets -1 again to match.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [DefaultValue(-1)]
        [Category("Seasonal")]
        public int parentMarketplaceId { get; set; }

        /// <summary>
        /// The defaults of 1 and 13 span the start to the end of the year on the scale noted here,
        /// so untouched months cover the whole year.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        [DefaultValue(1f)]
        [Category("Seasonal")]
        public float openMonth { get; set; } // 1 = start of year, 13 = end of year
        [ProtoBuf.ProtoMember(5)]
        [DefaultValue(13f)]
        [Category("Seasonal")]
        public float closeMonth { get; set; } // 1 = start of year, 13 = end of year
        [ProtoBuf.ProtoMember(6)]
        [DefaultValue(false)]
        [Category("Seasonal")]
        public bool isRotatingMarketplace { get; set; }

        [ProtoBuf.ProtoMember(7)]
        [Category("Customers")]
        public int customersPerMonth { get; set; }
        [ProtoBuf.ProtoMember(8)]
        [Category("Customers")]
        public string customersPerMonthStringOverride { get; set; }
        [DefaultValue(0f)]
        [ProtoBuf.ProtoMember(9)]
        [Browsable(false)]
        public float accumulatedTime { get; set; }
        /// <summary>
        /// The Min/Max pairs from here down describe ranges; this class does not check that each
        /// min is at most its max.
        /// </summary>
        [ProtoBuf.ProtoMember(10)]
        [Category("Customers")]
        public int customerBudgetMin { get; set; }
        [ProtoBuf.ProtoMember(11)]
        [Category("Customers")]
        public int customerBudgetMax { get; set; }
        [ProtoBuf.ProtoMember(12)]
        [Category("Customers")]
        public float customerThirstMin { get; set; }
        [ProtoBuf.ProtoMember(13)]
        [Category("Customers")]
        public float customerThirstMax { get; set; }
        /// <summary>
        /// Both sensitivity bounds default to 1.0 in the attribute and the constructor, so an
        /// untouched range is exactly 1.0 to 1.0.
        /// </summary>
        [ProtoBuf.ProtoMember(14)]
        [DefaultValue(1.0f)]
        [Category("Customers")]
        public float customerPriceSensitivityMin { get; set; }
        [ProtoBuf.ProtoMember(15)]
        [DefaultValue(1.0f)]
        [Category("Customers")]
        public float customerPriceSensitivityMax { get; set; }
        [ProtoBuf.ProtoMember(16)]
        [Category("Competition")]
        public int numCompetingBeersMin { get; set; }
        [ProtoBuf.ProtoMember(17)]
        [Category("Competition")]
        public int numCompetingBeersMax { get; set; }
        [ProtoBuf.ProtoMember(18)]
        [Category("Competition")]
        public float competitionScoreMin { get; set; }
        [ProtoBuf.ProtoMember(19)]
        [Category("Competition")]
        public float competitionScoreMax { get; set; }
        [ProtoBuf.ProtoMember(20)]
        [Category("Competition")]
        public float competitionMarkupMin { get; set; }
        [ProtoBuf.ProtoMember(21)]
        [Category("Competition")]
        public float competitionMarkupMax { get; set; }

        /// <summary>
        /// Defaults to -1 and is restored by the constructor, so a saved -1 is omitted and reloads
        /// as -1.
        /// </summary>
        [DefaultValue(-1f)]
        [ProtoBuf.ProtoMember(22)]
        [Category("Bonuses")]
        public float bonusCoefficientOverride { get; set; }
        [DefaultValue(0.0f)]
        [ProtoBuf.ProtoMember(23)]
        [Category("Bonuses")]
        public float markupBonusPivotAddition { get; set; }

        [ProtoBuf.ProtoMember(24)]
        [DefaultValue(false)]
        [Category("Base (cont.)")]
        public bool notifyOnOpen { get; set; }

        [ProtoBuf.ProtoMember(25)]
        [DefaultValue(0.0f)]
        [Browsable(false)]
        public float nextCompetitorRestockMonths { get; set; }
        /// <summary>
        /// The constructor gives this no value. It is null on a new marketplace, and also after
        /// loading one saved with no competitor batches.
        /// </summary>
        [ProtoBuf.ProtoMember(26)]
        [Browsable(false)]
        public MarketplaceCompetitorBatch[] competitiveBatches { get; set; }


        [ProtoBuf.ProtoMember(27)]
        [DefaultValue(0)]
        [Category("Parameters")]
        public int stockFee { get; set; }
        [ProtoBuf.ProtoMember(28)]
        [DefaultValue(0.0f)]
        [Category("Parameters")]
        public float commission { get; set; }
        [ProtoBuf.ProtoMember(29)]
        [Browsable(false)]
        public int stockSizeAvailable { get; set; }
        [ProtoBuf.ProtoMember(30)]
        [Browsable(false)]
        public int stockSizeMax { get; set; }
        [ProtoBuf.ProtoMember(31)]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool isOpen { get; set; }

        [BeginExpanded]
        [ProtoBuf.ProtoMember(32)]
        [Category("Profiles")]
        public MetaStyleQuantityPair[] weightedPossibleCompetitionBatches { get; set; }
        [BeginExpanded]
        [ProtoBuf.ProtoMember(33)]
        [Category("Profiles")]
        public MetaTasteProfileQuantityPair[] weightedCustomerTasteProfiles { get; set; }


        /// <summary>
        /// These are public fields rather than properties; protobuf-net still serializes them by
        /// tag.
        /// </summary>
        [ProtoBuf.ProtoMember(34)]
        [Browsable(false)]
        public MarketplaceResearchData researchData;
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(35)]
        [Browsable(false)]
        public int pendingResearchLevel;
        [DefaultValue(0.0f)]
        [ProtoBuf.ProtoMember(36)]
        [Browsable(false)]
        public float pendingResearchCompletionMonths;
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(37)]
        [Browsable(false)]
        public int pendingResearchCustomerNumber;

        public MetaMarketplace()
        {
            // Empty arrays rather than null, so loaded entries are appended to nothing and a fresh
            // marketplace can be iterated.
            weightedPossibleCompetitionBatches = new MetaStyleQuantityPair[0];
            weightedCustomerTasteProfiles = new MetaTasteProfileQuantityPair[0];
            // Created here so researchData is never null on a new marketplace.
            researchData = new MarketplaceResearchData();
            isOpen = false;

            bonusCoefficientOverride = -1;
            nextCompetitorRestockMonths = 0;
            parentMarketplaceId = -1;

            customerPriceSensitivityMax = 1.0f;
            customerPriceSensitivityMin = 1.0f;
            openMonth = 1;
            closeMonth = 13;
        }
    }
}
