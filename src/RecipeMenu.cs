/*
 * Holds recipe menu state: three preview bars, less and more buttons, a slider collider and the
 * current recipe.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public partial class RecipeMenu : MenuBaseSingleton<RecipeMenu> {
    RecipePreviewBar _bitternessBar;
    RecipePreviewBar _usBar;
    RecipePreviewBar _maltBar;

    SelectableButton _lessButton;
    SelectableButton _moreButton;

    BoxCollider _sliderCollider;

    MetaRecipe _recipe;
}
