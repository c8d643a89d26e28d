/*
 * Defines a challenge requirement made of two integer id lists, one of challenges and one of
 * events.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeCompletion : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [Category("Requirement")]
        public int[] challengesUnlocked { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [Category("Requirement")]
        public int[] eventsCompleted { get; set; }

        public MetaChallengeCompletion()
        {
            // Empty arrays rather than null, so an unset list can be iterated and loading appends
            // into nothing.
            challengesUnlocked = new int[0];
            eventsCompleted = new int[0];
        }
    }
}
