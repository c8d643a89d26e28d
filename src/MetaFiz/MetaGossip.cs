/*
 * Stores one gossip message and whether it is positive, using protobuf-net tags 3 and 4.
 */
using System;
using System.Xml.Serialization;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaGossip : Meta
    {
        [ProtoBuf.ProtoMember(3)]
        public string message { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public bool positive { get; set; }
    }
}
