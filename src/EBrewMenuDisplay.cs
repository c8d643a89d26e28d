/// <summary>
/// Names the three display modes of the brew menu.
/// </summary>
public enum EBrewMenuDisplay
{
	RecipeEditor,
	EmployeeSelection,
	Review,
}
