/*
 * Serializable enum of the judging rules an event can use.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public enum EJudgingType
    {
        BestScore,
        AverageScore,
        RepeatingDigits,
        AllGrownUprum
    }
}
