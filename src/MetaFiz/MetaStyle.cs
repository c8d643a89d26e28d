/*
 * MetaStyle is a Meta with a description. MetaStyleQuantityPair lets arrays of styles be
 * serialized by overriding Id with protobuf tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    // for arrays of styles
    public class MetaStyleQuantityPair : MetaQuantityPair<MetaStyle>
    {
        [ProtoMemberAttribute(1)]
        public override int Id {
            get;
            set;
        }
    }

    [Serializable]
    [ProtoContract]
    public class MetaStyle : Meta
    {
        [ProtoMemberAttribute(1),Category("Basic Info"), DisplayName("Description")]
        public string description { get; set; }

        public override string ToString ()
        {
            // Formats as the name followed by the id in brackets; for example, Name "Lager" with
            // id 3 gives "Lager [3]".
            return this.Name + " [" + this.id + "]";
        }
    }
}
