// Writes the shipped game data, Resources/Meta/<name>.bytes: DOMetaManager<T> through the game's own
// MetaFizSerializer, encrypted by SimpleAES, as MetaManager<T> reads them. Run from the repository root:
//   dotnet run --project tests/DataMaker
using System;
using System.IO;
using System.Linq;
using MetaFiz;

/// <summary>
/// Builds every meta table as object initializers in Main and hands each table to the generic
/// Write. Write puts the records in a DOMetaManager whose nextUniqueId is one past the highest id,
/// serializes it in memory, encrypts the bytes and saves one file per table. A few small builder
/// methods fill in the defaults shared by outfits, employees and weighted pairs, so each record
/// spells out only what sets it apart. Records refer to one another by id across tables (rewards to
/// items, recipes, equipment, marketplaces and events; challenges to each other), so an id changed
/// in one table must be changed everywhere it is named. Write keeps no state between calls, so the
/// tables can be written in any order.
/// </summary>
static class Program
{
	/// <summary>
	/// A relative path, so it resolves against the working directory.
	/// </summary>
	const string kOutputFolder = "Resources/Meta";

	/// <summary>
	/// Each Write call builds, serializes and saves one table on its own. If a call throws, the run
	/// stops, and the tables written before it stay on disk.
	/// </summary>
	static void Main()
	{
		// This must run before the first Write, because File.WriteAllBytes does not create missing
		// folders. CreateDirectory does nothing when the folder already exists.
		Directory.CreateDirectory(kOutputFolder);

		// Style 30 is the neutral style that taste profile 39 names. Styles 1 to 3 are the ones
		// recipes, taste profiles and the marketplaces' StylePair entries point at. Write does not
		// need the ids in order: it takes the highest, 30, so nextUniqueId comes out at 31.
		Write("metaStyles",
			new MetaStyle { id = 30, Name = "None", description = "No particular style.", Visible = true, Locked = false },
			new MetaStyle { id = 1, Name = "Lager", description = "Crisp, clean and easy to drink.", Visible = true, Locked = false },
			new MetaStyle { id = 2, Name = "Pale Ale", description = "Golden and hoppy.", Visible = true, Locked = false },
			new MetaStyle { id = 3, Name = "Stout", description = "Dark, roasty and rich.", Visible = true, Locked = false });

		// These ids are what taste profiles list in desiredFlavors and dislikedFlavors, and what
		// effects add through addFlavorId. For example, effect 6 adds flavor 3, the flavor that
		// profile 5 dislikes.
		Write("metaFlavors",
			new MetaFlavor { id = 1, Name = "Malty", Visible = true, Locked = false },
			new MetaFlavor { id = 2, Name = "Hoppy", Visible = true, Locked = false },
			new MetaFlavor { id = 3, Name = "Sweet", Visible = true, Locked = false });

		// Profiles 4 and 5 are the ones the marketplaces weight through ProfilePair, and 39 is the
		// one the events list in judgesTasteProfileIds. The styleId values 1, 2 and 30 point into
		// metaStyles.
		Write("metaTasteProfiles",
			new MetaTasteProfile { id = 4, Name = "Easygoing Drinker", styleId = 1, desiredFlavors = new[] { 1 }, addedBudget = 2, Visible = true, Locked = false },
			new MetaTasteProfile { id = 5, Name = "Hophead", styleId = 2, desiredFlavors = new[] { 2 }, dislikedFlavors = new[] { 3 }, addedBudget = 4, Visible = true, Locked = false },
			// The judge of events: no flavour likes or dislikes (events judge without a marketplace).
			new MetaTasteProfile { id = 39, Name = "Impartial Judge", styleId = 30, Visible = true, Locked = false });

		// Equipment (effectId), items (effectIds) and employees (effectId) name these ids. Each
		// description repeats its numbers in words, so a changed chance, cap or factor needs its
		// text changed too. For example, effect 3 has chance 0.5 and addQuality 20, written as
		// "50% chance: +20 Quality".
		Write("metaEffects",
			new MetaEffect { id = 1, Name = "Garage Brew Kit", description = "Quality cap 200.  Brewers gain 150 XP per batch.", addMaxQualityAllowed = 200, addXp = 150, sortOrderZeroIsFirst = 0, Visible = true, Locked = false },
			new MetaEffect { id = 2, Name = "Copper Kettle", description = "Quality cap 400.  Brewers gain 250 XP per batch.", addMaxQualityAllowed = 400, addXp = 250, sortOrderZeroIsFirst = 0, Visible = true, Locked = false },
			new MetaEffect { id = 3, Name = "Steady Hands", description = "50% chance: +20 Quality.", floatingText = "Steady Hands!", chance = 0.5f, addQuality = 20, sortOrderZeroIsFirst = 1, Visible = true, Locked = false },
			new MetaEffect { id = 4, Name = "Quick Learner", description = "Brewers gain 25% more XP.", factorXp = 1.25f, sortOrderZeroIsFirst = 5, Visible = true, Locked = false },
			new MetaEffect { id = 5, Name = "Hop Nose", description = "40% chance: adds the Hoppy flavor.", chance = 0.4f, addFlavorId = 2, sortOrderZeroIsFirst = 2, Visible = true, Locked = false },
			new MetaEffect { id = 6, Name = "Honeyed", description = "Adds the Sweet flavor.", addFlavorId = 3, sortOrderZeroIsFirst = 2, Visible = true, Locked = false },
			new MetaEffect { id = 168, Name = "Brewing Legend", description = "Raises the stats of the whole crew by 20%.", factorEmployeeStats = 1.2f, sortOrderZeroIsFirst = 3, Visible = true, Locked = false });

		// The ids run from 0 to 20 with no gaps. Each record sets only a name, a message and
		// positive, so Visible and Locked keep their defaults. Bracketed tokens such as [style],
		// [price] and [market] are stored in the message exactly as written.
		Write("metaGossip",
			new MetaGossip { id = 0, Name = "Wrong style", message = "I only drink my favorite style, and [style] isn't it.", positive = false },
			new MetaGossip { id = 1, Name = "Chose another", message = "I picked another beer on the shelf today.", positive = false },
			new MetaGossip { id = 2, Name = "Bought special", message = "A classic!  I'll take a few.", positive = true },
			new MetaGossip { id = 3, Name = "Bought", message = "Great [style]!  I'll take some.", positive = true },
			new MetaGossip { id = 4, Name = "Too expensive", message = "[price] is more than I can spend.", positive = false },
			new MetaGossip { id = 5, Name = "Missing flavor", message = "It's missing the flavor I'm after.", positive = false },
			new MetaGossip { id = 6, Name = "Forbidden flavor", message = "It has a flavor I can't stand.", positive = false },
			new MetaGossip { id = 7, Name = "Low quality", message = "Not up to the standards of [market].", positive = false },
			new MetaGossip { id = 8, Name = "Style would win", message = "If only it were my favorite style, I'd have bought it.", positive = false },
			new MetaGossip { id = 9, Name = "Pricier than rival", message = "Good [style], but the price put me off.  I bought elsewhere.", positive = false },
			new MetaGossip { id = 10, Name = "Pricier, other style", message = "Too pricey for a style I don't love.", positive = false },
			new MetaGossip { id = 11, Name = "Rival better value", message = "The competition gave me more for my money.", positive = false },
			new MetaGossip { id = 12, Name = "Rival better", message = "Another brewery's beer tasted better.", positive = false },
			new MetaGossip { id = 13, Name = "Rival better for price", message = "Another brewery's beer was better for the price.", positive = false },
			new MetaGossip { id = 14, Name = "Rival same style better", message = "I found a better [style] from another brewery.", positive = false },
			new MetaGossip { id = 15, Name = "Preferred rival", message = "I preferred a competitor's beer.", positive = false },
			new MetaGossip { id = 16, Name = "Rival had style", message = "A competitor had my favorite style.", positive = false },
			new MetaGossip { id = 17, Name = "Rival higher quality", message = "A competitor's beer was higher quality.", positive = false },
			new MetaGossip { id = 18, Name = "Close call lost", message = "Close call, but I went with the competition.", positive = false },
			new MetaGossip { id = 19, Name = "Close call won", message = "Close call, but yours won me over.", positive = true },
			new MetaGossip { id = 20, Name = "Came for style", message = "I came here for your [style]!", positive = true });

		// Item n, for n from 1 to 7, points through rewardId at reward 100 + n. That reward's
		// metaItemIds and metaItemQuantities hold one of item n, with the price in softPrice.
		// Items 6 and 7 are recipe modifiers that carry effects 6 and 3, and they share
		// canPurchasedFromBrewMenu false with item 0.
		Write("metaItems",
			// Item 0 is the wildcard slot of recipes ("any ingredient"); never listed.
			new MetaItem { id = 0, Name = "Any Ingredient", type = EItemType.Unknown, description = "Any ingredient fits here.", canPurchasedFromBrewMenu = false, Visible = false, Locked = false },
			new MetaItem { id = 1, Name = "Pale Malt", type = EItemType.Grain, description = "The backbone of most beers.", rewardId = 101, Visible = false, Locked = true },
			new MetaItem { id = 2, Name = "Cascade Hops", type = EItemType.Hop, description = "Bright, citrusy hops.", rewardId = 102, effectIds = new[] { 5 }, Visible = true, Locked = false },
			new MetaItem { id = 3, Name = "Ale Yeast", type = EItemType.Yeast, description = "A reliable, clean yeast.", rewardId = 103, Visible = false, Locked = true },
			new MetaItem { id = 4, Name = "Spring Water", type = EItemType.Water, description = "Soft water from the hills.", rewardId = 104, Visible = false, Locked = true },
			new MetaItem { id = 5, Name = "Roasted Barley", type = EItemType.Grain, description = "Gives dark beers their color.", rewardId = 105, Visible = true, Locked = false },
			new MetaItem { id = 6, Name = "Wildflower Honey", type = EItemType.RecipeModifier, description = "Put it in a wildcard slot to sweeten a recipe.", rewardId = 106, effectIds = new[] { 6 }, canPurchasedFromBrewMenu = false, Visible = false, Locked = true },
			new MetaItem { id = 7, Name = "Orange Peel", type = EItemType.RecipeModifier, description = "Put it in a wildcard slot for a chance at better quality.", rewardId = 107, effectIds = new[] { 3 }, canPurchasedFromBrewMenu = false, Visible = false, Locked = true });

		// requiredIngredients always has nine slots of item ids, padded with item 0. Midnight
		// Stout, for example, has five named items and four zeros. Write keeps the given order (1,
		// 25, 2, 81) without sorting, and nextUniqueId becomes 82. Recipe 2 is sold through reward
		// 201, and recipe 81 is named by reward 180 and by scrap set 0.
		Write("metaRecipes",
			new MetaRecipe { id = 1, Name = "Thrifty Lager", styleId = 1, requiredIngredients = new[] { 1, 3, 4, 0, 0, 0, 0, 0, 0 }, overrideDescription = "The cheapest beer you can brew.", Visible = false, Locked = true },
			// The tutorial's recipe (kTutorialRecipeId): never unlocked, as MatchRecipe passes over it after the tutorial; SkipTutorial's batch names it.
			new MetaRecipe { id = 25, Name = "Garage Pale Ale", styleId = 2, requiredIngredients = new[] { 1, 2, 3, 4, 0, 0, 0, 0, 0 }, overrideDescription = "Your very first recipe.", Visible = false, Locked = true },
			new MetaRecipe { id = 2, Name = "Midnight Stout", styleId = 3, requiredIngredients = new[] { 5, 1, 3, 4, 2, 0, 0, 0, 0 }, overrideDescription = "Buy it, or discover it on the grid.", rewardId = 201, Visible = true, Locked = true },
			new MetaRecipe { id = 81, Name = "Mousetrap Maibock", styleId = 1, requiredIngredients = new[] { 1, 5, 3, 4, 0, 0, 0, 0, 0 }, overrideDescription = "Pieced together from recipe scraps the mice drag in.", Visible = false, Locked = true });

		// Every other table looks up these ids, so changing one means changing each place that
		// names it. Reward 0 is what every rewardId = 0 elsewhere refers to. Rewards 101 to 107
		// sell single items. Rewards 201 to 205 sell a recipe, two hires, a marketplace and
		// equipment. Rewards 206, 207 and 208 pay out for event 1, event 15 and challenge 2.
		// metaItemIds and metaItemQuantities pair up index by index, so reward 26 gives four of
		// item 4. The highest id is 329, so nextUniqueId is 330.
		Write("metaRewards",
			new MetaReward { id = 0, Name = "Free" },
			new MetaReward { id = 26, Name = "New Brewery", softCash = 1000, storageAdded = 1, recipesUnlocked = new[] { 1 }, equipmentsUnlocked = new[] { 1 }, metaItemIds = new[] { 4 }, metaItemQuantities = new[] { 4 } },
			new MetaReward { id = 74, Name = "Tutorial Complete", overrideDescription = "A move Downtown, a new hire, the Garage Brew-Off and a visit from Z.", showNotification = true, setSceneTo = EScene.Downtown, special = ESpecialRewardType.SameJobsButton, employeesUnlocked = new[] { 3 }, itemShopSetsVisible = new[] { 0 }, eventsVisible = new[] { 1 } },
			new MetaReward { id = 101, Name = "Pale Malt", softPrice = 10, metaItemIds = new[] { 1 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 102, Name = "Cascade Hops", softPrice = 15, metaItemIds = new[] { 2 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 103, Name = "Ale Yeast", softPrice = 12, metaItemIds = new[] { 3 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 104, Name = "Spring Water", softPrice = 5, metaItemIds = new[] { 4 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 105, Name = "Roasted Barley", softPrice = 14, metaItemIds = new[] { 5 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 106, Name = "Wildflower Honey", softPrice = 60, metaItemIds = new[] { 6 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 107, Name = "Orange Peel", softPrice = 40, metaItemIds = new[] { 7 }, metaItemQuantities = new[] { 1 } },
			new MetaReward { id = 180, Name = "Mousetrap Maibock", showNotification = true, recipesUnlocked = new[] { 81 } },
			new MetaReward { id = 201, Name = "Midnight Stout Recipe", softPrice = 400, showNotification = true, recipesUnlocked = new[] { 2 } },
			new MetaReward { id = 202, Name = "Hire Bea", softPrice = 300 },
			new MetaReward { id = 203, Name = "Hire Hank", softPrice = 2000 },
			new MetaReward { id = 204, Name = "Jacqueline's Taproom Rights", softPrice = 800, marketplacesUnlocked = new[] { 32 } },
			new MetaReward { id = 205, Name = "Copper Kettle", softPrice = 1200, equipmentsUnlocked = new[] { 2 } },
			new MetaReward { id = 206, Name = "Brew-Off Prize", overrideDescription = "500 coins and the Brewers' Guild Cup.", showNotification = true, softCash = 500, special = ESpecialRewardType.EnableDynamicEvents, eventsVisible = new[] { 2 } },
			new MetaReward { id = 207, Name = "Great White Ale Prize", overrideDescription = "2000 coins and a place in brewing history.", softCash = 2000 },
			new MetaReward { id = 208, Name = "Quality Control", overrideDescription = "300 coins, a move to Slick and an invitation to the Great White Ale.", showNotification = true, softCash = 300, setSceneTo = EScene.Sleek, eventsVisible = new[] { 15 } },
			// The promo code FIZLAUNCH (stubs/FizServer/server.txt) points here.
			new MetaReward { id = 329, Name = "Launch Bonus", overrideDescription = "500 coins to celebrate the launch.", showNotification = true, softCash = 500 },
			// Looked up by every Misc challenge (its equipment is left out of the equipment count).
			new MetaReward { id = 328, Name = "Edmund's Life" });

		// Equipment 1 comes with reward 26 through equipmentsUnlocked and sets no price or
		// rewardId. Equipment 2 names reward 205, whose softPrice of 1200 matches its own price
		// field. These are two separate numbers, so changing one does not change the other.
		Write("metaEquipment",
			new MetaEquipment { id = 1, Name = "Garage Brew Kit", type = EWorkStation.Boiling, description = "A big pot, a long spoon and bigger dreams.", effectId = 1, prefabName = "GarageBrewKit", iconPrefabName = "GarageBrewKit", Visible = false, Locked = true },
			new MetaEquipment { id = 2, Name = "Copper Kettle", type = EWorkStation.Boiling, description = "A proper brewhouse kettle.", effectId = 2, price = 1200, sortOrder = 1, prefabName = "CopperKettle", iconPrefabName = "CopperKettle", rewardId = 205, Visible = true, Locked = true });

		// Outfit 3 is the only one tied to an employee: 49, the Mouse, whose defaultOutfitId is 3.
		// The rest get -1. Outfit 10 alone has isDefault false. The sprite argument starts every
		// frame name, giving for example "labcoat_idle_1".
		Write("metaOutfits",
			Outfit(37, "Cyrus's Suit", "cyrus", true),
			Outfit(1, "Brewer's Apron", "apron", true),
			Outfit(2, "Denim Overalls", "overalls", true),
			Outfit(3, "Mouse", "mouse", true, 49),
			Outfit(10, "Lab Coat", "labcoat", false));

		// Ids need not be contiguous or positive. The volunteers' -3 to -5 never raise
		// nextUniqueId, which comes out at 54 (one past 53). The fifth Employee argument is the
		// salary: 0 for the characters, 15 for the friends, and 30 and 45 for the hires. Hank (3)
		// starts hidden and locked, and he is the employee that reward 74 lists in
		// employeesUnlocked.
		Write("metaEmployees",
			// The characters to choose from (MetaEmployeeManager.kDefaultEmployeesToChooseFrom).
			Character(Employee(0, "Pat Hopwell", "he", "A homebrewer who finally took the plunge.", 0, 1, 3, new EmployeeAttributes { patience = 5, intelligence = 5, dexterity = 4, ingenuity = 4 })),
			Character(Employee(1, "Dana Maltby", "she", "Quit her office job to brew full time.", 0, 2, 4, new EmployeeAttributes { patience = 4, intelligence = 6, dexterity = 4, ingenuity = 4 })),
			Character(Employee(52, "Sam Barleycorn", "he", "Grew up on a barley farm.", 0, 1, 5, new EmployeeAttributes { patience = 6, intelligence = 4, dexterity = 5, ingenuity = 3 })),
			Character(Employee(53, "Riley Kegman", "she", "Can lift a full keg with one hand.", 0, 2, 3, new EmployeeAttributes { patience = 4, intelligence = 4, dexterity = 6, ingenuity = 4 })),
			// The three friends hired with the chosen character (HireMenu.HireEmployee).
			Employee(21, "Otto Brauer", "he", "Cleans like nobody's watching.", 15, 1, 4, new EmployeeAttributes { patience = 5, intelligence = 3, dexterity = 3, ingenuity = 2 }),
			Employee(35, "Greta Sudds", "she", "Has a nose for a good mash.", 15, 2, 3, new EmployeeAttributes { patience = 3, intelligence = 5, dexterity = 4, ingenuity = 2 }),
			Employee(50, "Milo Tankard", "he", "Patient as a fermenting tank.", 15, 1, 5, new EmployeeAttributes { patience = 4, intelligence = 4, dexterity = 3, ingenuity = 3 }),
			Employee(51, "Iris Foam", "she", "Packages faster than you can blink.", 15, 2, 4, new EmployeeAttributes { patience = 3, intelligence = 3, dexterity = 5, ingenuity = 3 }),
			// Employees for hire.
			Hireable(Employee(2, "Bea Bottleby", "she", "A seasoned packager looking for a new crew.", 30, 2, 3, new EmployeeAttributes { patience = 5, intelligence = 5, dexterity = 7, ingenuity = 4 }), 202, true),
			Hireable(Employee(3, "Hank Lautern", "he", "A brewing scientist.  Joins once your brewery is up and running.", 45, 1, 4, new EmployeeAttributes { patience = 6, intelligence = 8, dexterity = 5, ingenuity = 6 }), 203, false),
			// Volunteers who replace staff you can't pay (MetaPlayerExtensionsClient.GetVolunteerToHire).
			Volunteer(-3, "Vic Volunteer"),
			Volunteer(-4, "Val Volunteer"),
			Volunteer(-5, "Van Volunteer"),
			// The mouse (EEmployeeId.Mouse, MetaEmployeeManager.kMouseId).
			new MetaEmployee { id = 49, Name = "Mouse", pronoun = "it", description = "Squeak.", rewardId = 0, effectId = 4, defaultOutfitId = 3, scale = 0.5f, attributes = new EmployeeAttributes { patience = 1, intelligence = 1, dexterity = 1, ingenuity = 1 }, Visible = false, Locked = true });

		// Each ItemShopItem sells a reward, not an item. Rewards 106 and 107 each give one
		// Wildflower Honey or one Orange Peel. The set's id, 0, is the one reward 74 lists in
		// itemShopSetsVisible.
		Write("metaItemShopSets",
			new MetaItemShopSet
			{
				id = 0, Name = "Z's Modifiers", Visible = false, Locked = false,
				message = "[em]Z[-] unpacks her bag: [key]Recipe Modifiers[-] for your wildcard slots.",
				items = new[]
				{
					new ItemShopItem { chanceToBeIncluded = 1f, rewardId = 106, quantityAvailable = 2 },
					new ItemShopItem { chanceToBeIncluded = 0.75f, rewardId = 107, quantityAvailable = 3 },
				},
			});

		// The pair's quantity of 1 is the weight given to recipe 81. Recipe 81 has no rewardId of
		// its own, though reward 180 also lists it in recipesUnlocked.
		Write("metaScrapSets",
			new MetaScrapSet { id = 0, Name = "Mouse Scraps", weightedCollectibleRecipes = new[] { new MetaRecipeQuantityPair { Id = 81, quantity = 1 } }, Visible = true, Locked = false });

		// Besides its id, each tip carries a string key (batchesMenu, storage, qualityCap,
		// challenges), stored exactly as written, case included.
		Write("metaTips",
			new MetaTip { id = 1, Name = "Batches", key = "batchesMenu", description = "Every batch you brew is listed here.  Tap one for its details, sales and customer feedback.", Visible = true, Locked = false },
			new MetaTip { id = 2, Name = "Storage", key = "storage", description = "Move finished batches out of the Holding Area so you can brew the next one.", Visible = true, Locked = false },
			new MetaTip { id = 3, Name = "Quality Cap", key = "qualityCap", description = "Your equipment limits the Quality of your beer.  Better equipment raises the cap.", Visible = true, Locked = false },
			new MetaTip { id = 4, Name = "Challenges", key = "challenges", description = "Challenges complete by themselves as you play.  The [em]Recommended[-] one is a good next goal.", Visible = true, Locked = false });

		// T is given explicitly because the three records are different subclasses of
		// MetaChallenge. C# cannot infer a params element type that none of the arguments has. The
		// challenges chain 1 to 2 to 3 through nextChallengeId and prevChallengeId. Challenge 1
		// pays reward 74, and challenge 2 pays reward 208, whose eventsVisible opens event 15.
		// Challenge 3 completes on event 15 and names no reward.
		Write<MetaChallenge>("metaChallenges",
			new MetaChallengeMisc
			{
				id = 1, Name = "Open for Business", description = "Finish the tutorial.", category = EChallengeCategory.Story,
				tutorialStepEqualTo = ETutorialStep.DoneNewUserTutorial, rewardId = 74, nextChallengeId = 2, sortOrderZeroIsFirst = 0,
				recommended = true, Visible = true, Locked = true,
			},
			new MetaChallengeBeerBatch
			{
				id = 2, Name = "Quality Control", description = "Brew a batch with a Quality of 250 or more.", category = EChallengeCategory.Progression,
				batchQualityGreaterThanOrEqualTo = 250, rewardId = 208, prevChallengeId = 1, sortOrderZeroIsFirst = 1,
				successMessages = new[] { "A Quality of 250!  Word of your beer travels fast.", "It reaches [em]Cyrus Uprum[-], the brewing legend.  He invites you to brew for the [key]Great White Ale[-]." },
				showAlertAfterMessages = true, nextChallengeId = 3, Visible = true, Locked = true,
			},
			// Kept through New Game + (resetOnNewGamePlus false): completed once the Great White Ale is won.
			new MetaChallengeCompletion
			{
				id = 3, Name = "Brewing Legend", description = "Win the Great White Ale.", category = EChallengeCategory.Progression,
				eventsCompleted = new[] { 15 }, prevChallengeId = 2, sortOrderZeroIsFirst = 2, resetOnNewGamePlus = false,
				Visible = true, Locked = true,
			});

		// Events 1 and 2 are judged by profile 39 with AverageScore, while event 15 uses
		// AllGrownUprum and lists no judges. The range 100 to 200 in event 1 and the 300 in event
		// 15 are also written into their descriptions. All three start hidden; rewards 74, 206 and
		// 208 list them in eventsVisible.
		Write("metaEvents",
			new MetaEvent
			{
				id = 1, Name = "Garage Brew-Off", description = "The neighborhood brewing contest.  The judges want a Quality of [key]100 to 200[-].",
				isDynamicEvent = false, unitsRequired = 10, entryFee = 25, judgesTasteProfileIds = new[] { 39 }, judgingType = EJudgingType.AverageScore,
				scoreToWinMin = 100, scoreToWinMax = 200, rewardId = 206, messageTitle = "Garage Brew-Off",
				availableMessages = new[] { "The neighborhood [key]Garage Brew-Off[-] is open!  Enter 10 units of any beer from Menu > Events." },
				successMessages = new[] { "The judges loved it!  You win the Garage Brew-Off." },
				failureMessages = new[] { "The judges were not impressed.  Better luck next time." },
				Visible = false, Locked = false,
			},
			// Dynamic: opens as soon as reward 206 enables dynamic events, then again at most 9 months after the last event opened,
			// each time for 2 months with its units, winning Quality, fee and prize scaled to the best batch (EventManager.SetupDynamicEvent).
			new MetaEvent
			{
				id = 2, Name = "Brewers' Guild Cup", description = "The guild sets its bar by your best batch: bring as good a beer, and enough of it.",
				isDynamicEvent = true, numTimesWinnable = -1, judgesTasteProfileIds = new[] { 39 }, judgingType = EJudgingType.AverageScore,
				dynamicOpenDurationMonths = 2, dynamicUnitsRequiredFactor = 0.25f, dynamicQualityRangeMinFactor = 0.9f, dynamicQualityRangeMaxFactor = 1.1f,
				dynamicEntryFeeFactor = 2, dynamicGoldRewardFactor = 10,
				overrideRewardDescription = "Coins: ten times the cost of your best batch's ingredients.", messageTitle = "Brewers' Guild Cup",
				availableMessages = new[] { "The [key]Brewers' Guild Cup[-] is open for two months!  The guild has heard of your best batch and expects as much." },
				successMessages = new[] { "The guild is impressed.  The Brewers' Guild Cup is yours!" },
				failureMessages = new[] { "The guild expected better.  Try again next time." },
				Visible = false, Locked = false,
			},
			new MetaEvent
			{
				id = 15, Name = "Great White Ale", description = "Brew Cyrus Uprum a beer of Quality over [key]300[-] to crown your career.",
				isDynamicEvent = false, unitsRequired = 20, entryFee = 100, judgingType = EJudgingType.AllGrownUprum,
				scoreToWinMax = 300, rewardId = 207, messageTitle = "Great White Ale",
				availableMessages = new[] { "Cyrus Uprum awaits your best beer for the [key]Great White Ale[-]." },
				successMessages = new[] { "\"Magnificent!\" says Cyrus.  Your brewery is the talk of the town.  Congratulations, you've completed your career!" },
				failureMessages = new[] { "\"Not quite,\" says Cyrus.  \"Come back with something better.\"" },
				Visible = false, Locked = false,
			});

		// In each Min/Max pair here, Min is at most Max (the bodega's customer budget runs from 6
		// to 14), and stockSizeAvailable starts equal to stockSizeMax. Marketplace 32 is locked
		// and names reward 204, the reward that unlocks it. Marketplaces 48 and 52 set no
		// competition fields, so those keep their defaults.
		Write("metaMarketplaces",
			new MetaMarketplace
			{
				id = 26, Name = "Eddy's Bodega", description = "A corner shop that stocks anything local.  Eddy waives the Stock Fee when you're broke.",
				customersPerMonth = 20, customerBudgetMin = 6, customerBudgetMax = 14, customerThirstMin = 5, customerThirstMax = 20,
				numCompetingBeersMin = 1, numCompetingBeersMax = 2, competitionScoreMin = 50, competitionScoreMax = 150, competitionMarkupMin = 1.2f, competitionMarkupMax = 1.6f,
				weightedPossibleCompetitionBatches = new[] { StylePair(1, 2), StylePair(2, 1) },
				weightedCustomerTasteProfiles = new[] { ProfilePair(4, 2), ProfilePair(5, 1) },
				stockFee = 20, commission = 0.1f, stockSizeAvailable = 200, stockSizeMax = 200, notifyOnOpen = false,
				rewardId = 0, Visible = true, Locked = false,
			},
			new MetaMarketplace
			{
				id = 32, Name = "Jacqueline's Taproom", description = "A busy taproom with picky, thirsty regulars.",
				sortOrderZeroIsFirst = 1, customersPerMonth = 30, customerBudgetMin = 10, customerBudgetMax = 20, customerThirstMin = 10, customerThirstMax = 25,
				numCompetingBeersMin = 2, numCompetingBeersMax = 3, competitionScoreMin = 100, competitionScoreMax = 250, competitionMarkupMin = 1.3f, competitionMarkupMax = 1.8f,
				weightedPossibleCompetitionBatches = new[] { StylePair(2, 1), StylePair(3, 1) },
				weightedCustomerTasteProfiles = new[] { ProfilePair(5, 2), ProfilePair(4, 1) },
				stockFee = 60, commission = 0.15f, stockSizeAvailable = 300, stockSizeMax = 300, notifyOnOpen = true,
				rewardId = 204, Visible = true, Locked = true,
			},
			// Seasonal: open from month 2 to month 4 of each year.
			new MetaMarketplace
			{
				id = 40, Name = "Spring Beer Garden", description = "An open-air garden that serves the spring crowds.",
				sortOrderZeroIsFirst = 2, openMonth = 2, closeMonth = 4, customersPerMonth = 25, customerBudgetMin = 8, customerBudgetMax = 16, customerThirstMin = 5, customerThirstMax = 20,
				numCompetingBeersMin = 1, numCompetingBeersMax = 2, competitionScoreMin = 60, competitionScoreMax = 180, competitionMarkupMin = 1.2f, competitionMarkupMax = 1.7f,
				weightedPossibleCompetitionBatches = new[] { StylePair(1, 1), StylePair(3, 1) },
				weightedCustomerTasteProfiles = new[] { ProfilePair(4, 1), ProfilePair(5, 1) },
				stockFee = 30, commission = 0.1f, stockSizeAvailable = 150, stockSizeMax = 150, notifyOnOpen = true,
				rewardId = 0, Visible = true, Locked = false,
			},
			// Counted by the Stats menu and the marketplace challenges; not in play.
			new MetaMarketplace
			{
				id = 48, Name = "Mina's Beer Cart", description = "A cart that shows up where the crowds are.",
				customersPerMonth = 10, customerBudgetMin = 5, customerBudgetMax = 10, customerThirstMin = 5, customerThirstMax = 10,
				weightedCustomerTasteProfiles = new[] { ProfilePair(4, 1) },
				stockFee = 10, commission = 0.1f, stockSizeAvailable = 100, stockSizeMax = 100,
				rewardId = 0, Visible = false, Locked = true,
			},
			// Opened by New Game+ (FizMain.CreateNewGamePlus).
			new MetaMarketplace
			{
				id = 52, Name = "Your Bodega", description = "Your own shop, opened with the profits of your last career.",
				customersPerMonth = 25, customerBudgetMin = 8, customerBudgetMax = 16, customerThirstMin = 5, customerThirstMax = 20,
				weightedCustomerTasteProfiles = new[] { ProfilePair(4, 1), ProfilePair(5, 1) },
				stockFee = 0, commission = 0f, stockSizeAvailable = 200, stockSizeMax = 200,
				rewardId = 0, Visible = false, Locked = true,
			});
	}

	/// <summary>
	/// Each of the four animations gets two frames, named prefix_idle, prefix_walk, prefix_work or
	/// prefix_cheer with _1 or _2 added. Walking runs at 6 frames per second, and working and
	/// celebrate at 4. Idle sets no rate, so it keeps the field's default. The description repeats
	/// the name.
	/// </summary>
	static MetaOutfit Outfit(int id, string name, string sprite, bool isDefault, int exclusiveToEmployeeId = -1)
	{
		return new MetaOutfit
		{
			id = id, Name = name, description = name, isDefault = isDefault, inUse = false, exclusiveToEmployeeId = exclusiveToEmployeeId,
			idle = new CharacterAnimation { frameSpriteNames = new[] { sprite + "_idle_1", sprite + "_idle_2" } },
			walking = new CharacterAnimation { framesPerSecond = 6, frameSpriteNames = new[] { sprite + "_walk_1", sprite + "_walk_2" } },
			working = new CharacterAnimation { framesPerSecond = 4, frameSpriteNames = new[] { sprite + "_work_1", sprite + "_work_2" } },
			celebrate = new CharacterAnimation { framesPerSecond = 4, frameSpriteNames = new[] { sprite + "_cheer_1", sprite + "_cheer_2" } },
			Visible = true, Locked = false,
		};
	}

	/// <summary>
	/// Sets the defaults every employee shares: fireable, rewardId 0, visible and unlocked.
	/// Character, Hireable and Volunteer take this result and overwrite some of these fields, so
	/// their values win.
	/// </summary>
	static MetaEmployee Employee(int id, string name, string pronoun, string description, int salary, int outfitId, int effectId, EmployeeAttributes attributes)
	{
		return new MetaEmployee
		{
			id = id, Name = name, pronoun = pronoun, description = description, monthlySalaryBase = salary, defaultOutfitId = outfitId,
			effectId = effectId, attributes = attributes, fireable = true, rewardId = 0, Visible = true, Locked = false,
		};
	}

	// The player's own character can't be fired.
	static MetaEmployee Character(MetaEmployee employee)
	{
		employee.fireable = false;
		return employee;
	}

	/// <summary>
	/// Visibility and lock always move together here: a visible hire is unlocked and a hidden one
	/// is locked, as with Bea and Hank. rewardId replaces the 0 that Employee set with the reward
	/// that prices the hire, 202 or 203.
	/// </summary>
	static MetaEmployee Hireable(MetaEmployee employee, int rewardId, bool visible)
	{
		employee.hireable = true;
		employee.rewardId = rewardId;
		employee.Visible = visible;
		employee.Locked = !visible;
		return employee;
	}

	/// <summary>
	/// Every volunteer comes from the same template (salary 0, outfit 1, effect 4, low attributes)
	/// and differs only by id and name. Each is flagged PlayerCreated and hidden, but stays
	/// fireable and unlocked from Employee.
	/// </summary>
	static MetaEmployee Volunteer(int id, string name)
	{
		MetaEmployee volunteer = Employee(id, name, "they", "Works for free, and it shows.", 0, 1, 4, new EmployeeAttributes { patience = 2, intelligence = 2, dexterity = 2, ingenuity = 1 });
		volunteer.PlayerCreated = true;
		volunteer.Visible = false;
		return volunteer;
	}

	/// <summary>
	/// The weight goes into the float field quantity, so StylePair(1, 2) is style 1 with quantity
	/// 2. ProfilePair does the same for taste profiles.
	/// </summary>
	static MetaStyleQuantityPair StylePair(int styleId, float weight)
	{
		return new MetaStyleQuantityPair { Id = styleId, quantity = weight };
	}

	static MetaTasteProfileQuantityPair ProfilePair(int profileId, float weight)
	{
		return new MetaTasteProfileQuantityPair { Id = profileId, quantity = weight };
	}

	/// <summary>
	/// Needs at least one record, because Max throws InvalidOperationException on an empty array.
	/// </summary>
	static void Write<T>(string name, params T[] items) where T : Meta, new()
	{
		// nextUniqueId is one above the highest id in any order: 82 for recipes 1, 25, 2 and 81.
		// versionNumber is 1 for every table, and the list keeps the records in the order given.
		var dom = new DOMetaManager<T> { versionNumber = 1, nextUniqueId = items.Max(x => x.id) + 1, array = items.ToList() };
		using (var stream = new MemoryStream())
		{
			// The table is serialized completely in memory first, because EncryptBytes takes the
			// finished byte array. Only the encrypted bytes reach the file.
			new MetaFizSerializer().Serialize(stream, dom);
			// WriteAllBytes replaces any file of the same name that is already there.
			File.WriteAllBytes(Path.Combine(kOutputFolder, name + ".bytes"), new SimpleAES().EncryptBytes(stream.ToArray()));
		}
		// The count is the length of the params array, so this prints, for example,
		// "metaRecipes.bytes: 4 records".
		Console.WriteLine("{0}.bytes: {1} records", name, items.Length);
	}
}
