/*
 * Defines a challenge whose requirements are thresholds on batch quality, batch yield, recipe id
 * and the number of batches brewed.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeBeerBatch : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int batchQualityGreaterThanOrEqualTo { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int batchYieldGreaterThanOrEqualTo { get; set; }
        [ProtoBuf.ProtoMember(3)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int isRecipeId { get; set; }
        [ProtoBuf.ProtoMember(4)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int totalBatchesBrewedGreaterThanOrEqualTo { get; set; }

        public MetaChallengeBeerBatch()
        {
            // Each requirement starts at -1 to match its DefaultValue. An untouched requirement is
            // therefore not serialized and still reads back as -1.
            batchQualityGreaterThanOrEqualTo = -1;
            batchYieldGreaterThanOrEqualTo = -1;
            isRecipeId = -1;
            totalBatchesBrewedGreaterThanOrEqualTo = -1;
        }
    }
}
