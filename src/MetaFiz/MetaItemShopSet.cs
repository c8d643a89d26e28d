/*
 * Protobuf model of an item shop set: a message plus entries, each giving a reward id, a quantity
 * available and a chance to be included.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public class ItemShopItem
    {
        [ProtoMemberAttribute(1)]
        public float chanceToBeIncluded { get; set; }

        [ProtoMemberAttribute(2)]
        public int rewardId { get; set; }

        [ProtoMemberAttribute(3)]
        public int quantityAvailable { get; set; }
    }

    [Serializable]
    [ProtoContract]
    public class MetaItemShopSet : Meta
    {
        [ProtoMemberAttribute(1), BeginExpanded]
        public ItemShopItem[] items { get; set; }

        [ProtoMemberAttribute(2)]
        public string message { get; set; }

        public MetaItemShopSet()
        {
            // Starts as an empty array, so the set can be iterated before any items are added.
            items = new ItemShopItem[]{};
        }
    }
}
