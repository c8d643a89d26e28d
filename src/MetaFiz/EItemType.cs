using System;
using ProtoBuf;

namespace MetaFiz
{
    // Define all match-3 items as meta with these enum values
    [Serializable]
    [ProtoContract]
    public enum EItemType
    {
        /// <summary>
        /// Unknown is 0; order fixes stored numbers, so only append.
        /// </summary>
        Unknown,
        Grain,
        Hop,
        Yeast,
        Water,
        RecipeModifier
    };
}
