/*
 * Defines a challenge on marketplaces: a minimum number unlocked and one specific marketplace id
 * that must be unlocked.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeMarketplace : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int numMarketplacesUnlockedGreaterThanOrEqualTo { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int marketplaceIdIsUnlocked { get; set; }

        public MetaChallengeMarketplace()
        {
            // Both start at -1 to match their DefaultValue attributes, so unset values survive a
            // protobuf-net round trip as -1.
            numMarketplacesUnlockedGreaterThanOrEqualTo = -1;
            marketplaceIdIsUnlocked = -1;
        }
    }
}
