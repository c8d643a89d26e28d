/*
 * Protobuf record linking a meta employee id to its attribute set and a quality value. A new
 * instance starts with id -1, empty attributes and zero quality.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class BatchWorker
    {
        [ProtoMemberAttribute(1)]
        public int metaEmployeeId { get; set; }

        [ProtoMemberAttribute(2)]
        public EmployeeAttributes attributes { get; set; }

        [ProtoMemberAttribute(3)]
        public float quality { get; set; }

        public BatchWorker()
        {
            metaEmployeeId = -1;
            attributes = new EmployeeAttributes();
            quality = 0.0f;
        }
    }
}
