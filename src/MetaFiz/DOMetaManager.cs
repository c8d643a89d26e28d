/*
 * Generic protobuf container for a list of Meta-derived objects, plus a counter for handing out
 * unique ids and a version number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace MetaFiz
{
    [ProtoContract]
    public class DOMetaManager<T> where T : Meta, new()
    {
        [ProtoMemberAttribute(1)]
        public int nextUniqueId {
            get;
            set;
        }

        [ProtoMemberAttribute(2)]
        public int versionNumber {
            get;
            set;
        }

        // top level array
        [ProtoMemberAttribute(3)]
        public List<T> array {
            get;
            set;
        }

        public DOMetaManager ()
        {
            versionNumber = 0;
            // The list starts null, not empty, so readers must handle a missing list until one is
            // assigned or deserialized.
            array = null;
            nextUniqueId = 0;
        }
    }
}
