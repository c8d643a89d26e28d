/// <summary>
/// The brew menu's pages: the recipe editor, job assignment and the review.
/// </summary>
public enum EBrewMenuDisplay
{
	RecipeEditor,
	EmployeeSelection,
	Review,
}
