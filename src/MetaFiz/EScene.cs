/*
 * Serializable scene identifiers. None is an alias that shares Unknown's zero value.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public enum EScene
    {
        Unknown,
        Garage,
        Downtown,
        Sleek,
        Intro,
        None = Unknown
    }
}
