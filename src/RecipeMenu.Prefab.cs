/*
 * Gives RecipeMenu the Resources path of the prefab it loads.
 */
using Talbedex;

public partial class RecipeMenu {
    public override string PrefabPath { get { return "RecipeMenu"; } }
}
