/*
 * Defines a challenge with one requirement, a minimum number of recipes unlocked, which defaults
 * to -1 in both the attribute and the constructor.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeRecipe : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int numRecipesUnlockedGreaterThanOrEqualTo { get; set; }

        public MetaChallengeRecipe()
        {
            numRecipesUnlockedGreaterThanOrEqualTo = -1;
        }
    }
}
