/*
 * Four integer employee stats serialized with protobuf. The ExpandableObjectConverter lets a
 * property grid show them as an expandable nested object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    [TypeConverter (typeof(ExpandableObjectConverter))]
    public class EmployeeAttributes
    {
        [ProtoMemberAttribute(1)]
        public int patience { get; set; }

        [ProtoMemberAttribute(2)]
        public int intelligence { get; set; }

        [ProtoMemberAttribute(3)]
        public int dexterity { get; set; }

        [ProtoMemberAttribute(4)]
        public int ingenuity { get; set; }
    }
}
