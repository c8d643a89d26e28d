/*
 * Protobuf record of a competing batch in the marketplace. It holds research quality figures
 * (average, minimum, maximum), a quality range, a markup and a style id.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class MarketplaceCompetitorBatch {

        [ProtoMemberAttribute(1)]
        public float researchAvgQuality { get; set; }

        [ProtoMemberAttribute(2)]
        public float researchMinQuality { get; set; }

        [ProtoMemberAttribute(3)]
        public float researchMaxQuality { get; set; } // in case we later wanna show prospective players a range

        // game engine will set:
        [ProtoMemberAttribute(4)]
        public float qualityRangeMin { get; set; }

        [ProtoMemberAttribute(5)]
        public float qualityRangeMax { get; set; }

        [ProtoMemberAttribute(6)]
        public float markup { get; set; }

        [ProtoMemberAttribute(7)]
        public int styleId { get; set; }
    }
}
