/*
 * Protobuf pair of ingredient ids: the one to be replaced and its replacement.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class IngredientSwap
    {
        [ProtoMemberAttribute(1)]
        public int toBeReplacedId { get; set; }

        [ProtoMemberAttribute(2)]
        public int newId { get; set; }
    }
}
