/*
 * Defines what a reward holds: a soft price and soft cash, item ids with quantities, and id lists
 * for equipment, marketplaces, employees, events, items, shop sets, scrap sets, recipes,
 * challenges and outfits. Their names mark each list as visible, unlocked, non-visible, locked,
 * not secret, recommended or given. It can also point to another reward, set a scene, add storage
 * and name a special reward type. Every list is an array of ids except eventsVisibleLater.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaReward : Meta
	{
		/// <summary>
		/// Field numbers are the protobuf-net wire tags and are not contiguous here. Each existing
		/// number must keep its meaning, or stored rewards decode into the wrong property.
		/// </summary>
		[Category("Base (cont.)")]
		[DefaultValue(false)]
		[ProtoMember(2)]
		public bool showNotification { get; set; }

		[Category("Base (cont.)")]
		[DefaultValue(0)]
		[ProtoMember(7)]
		public int softPrice { get; set; }

		[Category("zCurrency")]
		[DefaultValue(0)]
		[ProtoMember(8)]
		public int softCash { get; set; }

		[Category("Items")]
		[BeginExpanded]
		[ProtoMember(9)]
		public int[] metaItemIds { get; set; }

		[Category("Items")]
		[BeginExpanded]
		[ProtoMember(10)]
		public int[] metaItemQuantities { get; set; }

		[Category("Equipment")]
		[BeginExpanded]
		[DefaultValue(new int[] { })]
		[ProtoMember(11)]
		public int[] equipmentsVisible { get; set; }

		[Category("Equipment")]
		[BeginExpanded]
		[DefaultValue(null)]
		[ProtoMember(12)]
		public int[] equipmentsUnlocked { get; set; }

		[Category("Marketplaces")]
		[BeginExpanded]
		[ProtoMember(13)]
		public int[] marketplacesVisible { get; set; }

		[Category("Marketplaces")]
		[BeginExpanded]
		[ProtoMember(14)]
		public int[] marketplacesUnlocked { get; set; }

		[Category("Marketplaces")]
		[BeginExpanded]
		[ProtoMember(15)]
		public int[] marketplacesNonVisible { get; set; }

		[Category("Employees")]
		[BeginExpanded]
		[ProtoMember(16)]
		public int[] employeesVisible { get; set; }

		[Category("Employees")]
		[BeginExpanded]
		[ProtoMember(17)]
		public int[] employeesUnlocked { get; set; }

		[Category("Events")]
		[BeginExpanded]
		[ProtoMember(18)]
		public int[] eventsVisible { get; set; }

		[Category("Events")]
		[BeginExpanded]
		[ProtoMember(19)]
		public int[] eventsNonVisible { get; set; }

		/// <summary>
		/// This is the one list whose entries are not plain ids; each entry is a
		/// TimedEventSetVisible.
		/// </summary>
		[Category("Events")]
		[BeginExpanded]
		[ProtoMember(20)]
		public TimedEventSetVisible[] eventsVisibleLater { get; set; }

		[Category("Items")]
		[BeginExpanded]
		[ProtoMember(21)]
		public int[] itemsVisible { get; set; }

		[Category("Items")]
		[BeginExpanded]
		[ProtoMember(22)]
		public int[] itemsUnlocked { get; set; }

		[Category("Item Shop Sets")]
		[BeginExpanded]
		[ProtoMember(23)]
		public int[] itemShopSetsVisible { get; set; }

		[Category("Scrap Sets")]
		[BeginExpanded]
		[ProtoMember(24)]
		public int[] scrapSetsVisible { get; set; }

		[Category("Recipes")]
		[BeginExpanded]
		[ProtoMember(25)]
		public int[] recipesVisible { get; set; }

		[Category("Recipes")]
		[BeginExpanded]
		[ProtoMember(26)]
		public int[] recipesUnlocked { get; set; }

		[Category("Recipes")]
		[BeginExpanded]
		[ProtoMember(27)]
		public int[] recipesNonVisible { get; set; }

		[Category("Recipes")]
		[BeginExpanded]
		[ProtoMember(28)]
		public int[] recipesLocked { get; set; }

		[Category("Recipes")]
		[BeginExpanded]
		[ProtoMember(29)]
		public int[] recipeScrapsGiven { get; set; }

		[Category("Challenges")]
		[BeginExpanded]
		[ProtoMember(30)]
		public int[] challengesUnlocked { get; set; }

		[Category("Challenges")]
		[BeginExpanded]
		[ProtoMember(31)]
		public int[] challengesVisible { get; set; }

		[Category("Challenges")]
		[BeginExpanded]
		[ProtoMember(32)]
		public int[] challengesNotSecret { get; set; }

		[Category("Challenges")]
		[BeginExpanded]
		[ProtoMember(33)]
		public int[] challengesRecommended { get; set; }

		[Category("Outfits")]
		[BeginExpanded]
		[ProtoMember(34)]
		public int[] outfitsUnlocked { get; set; }

		/// <summary>
		/// It starts at -1, equal to its DefaultValue, so a reward without this link does not write
		/// field 35.
		/// </summary>
		[Category("Rewards - Promo Code Usage")]
		[BeginExpanded]
		[DefaultValue(-1)]
		[ProtoMember(35)]
		public int pointsToRewardId { get; set; }

		[Category("Scene")]
		[DefaultValue(EScene.Unknown)]
		[ProtoMember(36)]
		public EScene setSceneTo { get; set; }
		
		/// <summary>
		/// This field is not set in the constructor, so it starts at 0, which matches its
		/// DefaultValue.
		/// </summary>
		[Category("Storage")]
		[DefaultValue(0)]
		[ProtoMember(37)]
		public int storageAdded { get; set; }

		[Category("Special")]
		[DefaultValue(ESpecialRewardType.None)]
		[ProtoMember(38)]
		public ESpecialRewardType special { get; set; }

		[Category("Base (cont.)")]
		[ProtoMember(39)]
		public string overrideDescription { get; set; }

		/// <summary>
		/// Every array property starts empty rather than null, so code reading a new reward can
		/// iterate any list without a null check. protobuf-net writes no entries for an empty
		/// repeated field. showNotification and storageAdded keep their zero defaults, and
		/// overrideDescription stays null.
		/// </summary>
		public MetaReward()
		{
			softPrice = 0;
			softCash = 0;
			metaItemIds = new int[0];
			metaItemQuantities = new int[0];
			equipmentsVisible = new int[0];
			equipmentsUnlocked = new int[0];
			eventsVisible = new int[0];
			eventsVisibleLater = new TimedEventSetVisible[0];
			eventsNonVisible = new int[0];
			marketplacesVisible = new int[0];
			marketplacesUnlocked = new int[0];
			marketplacesNonVisible = new int[0];
			employeesVisible = new int[0];
			employeesUnlocked = new int[0];
			itemsVisible = new int[0];
			itemsUnlocked = new int[0];
			itemShopSetsVisible = new int[0];
			scrapSetsVisible = new int[0];
			recipesVisible = new int[0];
			recipesUnlocked = new int[0];
			recipesNonVisible = new int[0];
			recipesLocked = new int[0];
			recipeScrapsGiven = new int[0];
			challengesUnlocked = new int[0];
			challengesVisible = new int[0];
			challengesNotSecret = new int[0];
			challengesRecommended = new int[0];
			outfitsUnlocked = new int[0];
			// These three match their DefaultValue attributes, so a reward that never changes them
			// writes none of fields 35, 36 or 38.
			pointsToRewardId = -1;
			setSceneTo = EScene.Unknown;
			special = ESpecialRewardType.None;
		}
	}
}
