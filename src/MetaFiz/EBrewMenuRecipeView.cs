/*
 * Serializable choice of which recipe view the brew menu shows: default or favorites.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public enum EBrewMenuRecipeView {
        Default,
        Favorites
    }
}
