/*
 * Protobuf record of a gossip message, whether it is positive, and the id of the batch it
 * concerns.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class Gossip {
        [ProtoMemberAttribute(1)]
        public string message { get; set; }

        [ProtoMemberAttribute(2)]
        public bool positive { get; set; }

        [ProtoMemberAttribute(3)]
        public int batchId { get; set; }
    }
}
