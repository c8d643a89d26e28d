using System;
using ProtoBuf;

namespace MetaFiz
{
	[Serializable]
	[ProtoContract]
	public enum ETutorialStep
	{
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
		DoneNewUserTutorial,

		// names the game code uses for the steps above (TutorialManager.Advance steps through them in this order)
		StartOfTutorial = NotBegun, BrewHire = NotBegun, TutorialSalvageOldWash = NotBegun, Invalid = NotBegun,
		ClickMenuButton = ClickMenu, TapHere = ClickMenu, TutorialClickButtonToSortWhites = ClickMenu,
		ShowTopBarMenu = ClickBrewOption, TapBrew = ClickBrewOption,
		Attributes = RecipeView, BrewMenuSelectRecipe = RecipeView, Filling = RecipeView,
		PreselectRecipeMenu = RecipeFill, Autofill = RecipeFill,
		SelectRecipeMenu = ClickPurchaseIngredientsBuy,
		BeginBrewing = ClickBrewMenuNext, BrewMenuRecipeFilled = ClickBrewMenuNext,
		Explanation = ReadAboutJobs,
		BrewingAttributes = ReadAboutAttributes,
		SelectingJobs = AssignJob, BrewMenuAssignCleaner = AssignJob, Steps_8_Brew_Job_Placed = AssignJob, unassignCleaning = AssignJob,
		AssigningJobs1 = AssignAllJobs, BrewMenuAssignAllJobs = AssignAllJobs,
		AssigningJobs2 = ClickBrewMenuNext2, BrewMenuJobsAssigned = ClickBrewMenuNext2,
		AnalyzingTheBrew1 = ReadAboutReview,
		AnalyzingTheBrew2 = ReadAboutCraftPoints,
		ModifyingAttributeWeighting = SpendCraftPoints, BrewMenuSpendCraftPoints = SpendCraftPoints,
		ReadyToBrew = ClickToStartBrewing, BrewMenuBrew = ClickToStartBrewing,
		Brewing = WaitForBrewingToFinish, AttemptBrew = WaitForBrewingToFinish,
		BrewComplete = SendToMarket, ViewReport = SendToMarket,
		SellingYourProduct1 = ClickDoResearchFromMenu, Step18tapMarketResearch = ClickDoResearchFromMenu,
		ClickResearch = ClickInstantOption, S19_SettlementAccepted = ClickInstantOption,
		ConfigureResearch = ClickDoResearchFromModal, S20_MarketResearchModal = ClickDoResearchFromModal,
		SellBatch = ClickSellBatch, Step21selectMarketToSellAt = ClickSellBatch, ConfirmResearchFees = ClickSellBatch,
		Marketplace3 = ClickBeginSale, Stock = ClickBeginSale,
		ExitBatchDetail = ClickBatchDetailX, BATCH_INFO_CLOSE = ClickBatchDetailX,
		TheMatchingGame = DoneNewUserTutorial, Done = DoneNewUserTutorial, Complete = DoneNewUserTutorial,
		PauseToExitBeerLoop = DoneNewUserTutorial, pauseGame = DoneNewUserTutorial, PauseWhenIdle = DoneNewUserTutorial,
		Mice = DoneNewUserTutorial, ResultAwaitingNextRecipe = DoneNewUserTutorial, WorkOnJobsCompleted = DoneNewUserTutorial,
	}
}
