/*
 * Protobuf-serializable enum naming the category a challenge belongs to.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public enum EChallengeCategory {
        Story,
        Progression,
        Ultimate,
    }

}
