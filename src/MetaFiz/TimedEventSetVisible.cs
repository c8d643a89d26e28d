/*
 * Protobuf record of an event id with a minimum and maximum number of months, used to time when
 * that event is made visible.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class TimedEventSetVisible {
        [ProtoMemberAttribute(1)]
        public int eventId { get; set; }

        [ProtoMemberAttribute(2)]
        public float inMonthsMin { get; set; }

        [ProtoMemberAttribute(3)]
        public float inMonthsMax { get; set; }
    }
}
