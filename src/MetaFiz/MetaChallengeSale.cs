/*
 * Defines a sale challenge that matches the sold batch's style, recipe, contained flavor and
 * marketplace, and checks sums of units sold and profit across all batches. Each requirement is an
 * integer tagged 1 to 6 for protobuf-net.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeSale : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int batchStyleIsEqualTo { get; set; }

        [ProtoBuf.ProtoMember(2)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int batchRecipeIdIsEqualTo { get; set; }

        [ProtoBuf.ProtoMember(3)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int batchContainsFlavorIdEqualTo { get; set; }
        
        [ProtoBuf.ProtoMember(4)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int atSpecificMarketplaceId { get; set; }

        /// <summary>
        /// These two are totals over all batches, unlike the per-sale matches above.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo { get; set; }

        [ProtoBuf.ProtoMember(6)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int sumProfitInAllBatchesIsGreaterThanOrEqualTo { get; set; }

        public MetaChallengeSale()
        {
            // All six requirements start at -1 to match their DefaultValue attributes.
            // atSpecificMarketplaceId is assigned last, but the order of these assignments has no
            // effect.
            batchStyleIsEqualTo = -1;
            batchRecipeIdIsEqualTo = -1;
            batchContainsFlavorIdEqualTo = -1;
            sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo = -1;
            sumProfitInAllBatchesIsGreaterThanOrEqualTo = -1;

            atSpecificMarketplaceId = -1;
        }
    }
}
