using System;
using ProtoBuf;

namespace MetaFiz
{
    // Define all match-3 items as meta with these enum values
    [Serializable]
    [ProtoContract]
    public enum EItemType
    {
        Unknown, None = Unknown,
        Grain, ADJUNCT = Grain, Consumable = Grain,
        Hop, HOP = Hop, Dispenser = Hop,
        Yeast, YEAST = Yeast, Plumbing = Yeast,
        Water, WATER = Water, Jewelry = Water,
        RecipeModifier, MODIFIER = RecipeModifier, Gum = RecipeModifier, Clarifier = RecipeModifier
    };
}
