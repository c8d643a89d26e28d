/*
 * Protobuf record of marketplace research results. It holds how many customers and competitors
 * were polled and in which month, customer budget and thirst as average, minimum and maximum, and
 * a list of taste profiles with quantities. Unlike most records here, it uses public fields
 * instead of properties.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class MarketplaceResearchData {
        /// <summary>
        /// protobuf-net skips writing a member whose value equals its DefaultValue, so zero counts
        /// and statistics add nothing to the saved data.
        /// </summary>
        [ProtoMemberAttribute(1), DefaultValue(0)]
        public int numCustomersPolled;

        [ProtoMemberAttribute(2), DefaultValue(0)]
        public int monthCustomersPolled;

        [ProtoMemberAttribute(3), DefaultValue(0)]
        public int numCompetitorsPolled;

        [ProtoMemberAttribute(4), DefaultValue(0)]
        public int monthCompetitorsPolled;

        [ProtoMemberAttribute(5), DefaultValue(0)]
        public int budgetAvg;

        [ProtoMemberAttribute(6), DefaultValue(0)]
        public int budgetMin;

        [ProtoMemberAttribute(7), DefaultValue(0)]
        public int budgetMax;

        [ProtoMemberAttribute(8), DefaultValue(0.0f)]
        public float thirstAvg;

        [ProtoMemberAttribute(9), DefaultValue(0.0f)]
        public float thirstMin;

        [ProtoMemberAttribute(10), DefaultValue(0.0f)]
        public float thirstMax;

        [ProtoMemberAttribute(11)]
        public List<MetaTasteProfileQuantityPair> tasteProfiles;

        public MarketplaceResearchData ()
        {
            // The list is created up front so callers can append without a null check. It has no
            // DefaultValue, so it is always a candidate for writing.
            tasteProfiles = new List<MetaTasteProfileQuantityPair>();
        }
    }
}
