/*
 * Names the tutorial stages in declared order, numbered implicitly from NotBegun at 0 to
 * DoneNewUserTutorial at 24.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
	[Serializable]
	[ProtoContract]
	public enum ETutorialStep
	{
		/// <summary>
		/// Protobuf stores the number, so inserting or reordering members changes the meaning of
		/// saved values.
		/// </summary>
		NotBegun,
		ClickMenu,
		ClickBrewOption,
		RecipeView,
		RecipeFill,
		ClickPurchaseIngredientsBuy,
		ClickBrewMenuNext,
		ReadAboutJobs,
		ReadAboutAttributes,
		AssignJob,
		AssignAllJobs,
		ClickBrewMenuNext2,
		ReadAboutReview,
		ReadAboutCraftPoints,
		SpendCraftPoints,
		ClickToStartBrewing,
		WaitForBrewingToFinish,
		SendToMarket,
		ClickDoResearchFromMenu,
		ClickInstantOption,
		ClickDoResearchFromModal,
		ClickSellBatch,
		ClickBeginSale,
		ClickBatchDetailX,
		DoneNewUserTutorial
	}
}
