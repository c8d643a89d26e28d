/*
 * Runs a scrollable item shop. Init removes the base background, moves the title, message and
 * close button, loads the list contents, and makes Done hide the shop. Populate rolls each item in
 * every visible set, merges repeats by reward id and fills pooled rows, and returns false when
 * nothing was kept. Show refreshes the rows in use, resets the scroll and locks the game clock.
 * Hide unlocks the clock and releases the rows.
 */
using MetaFiz;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Talbedex
{
	public class ItemShopModal : ModalBase
	{
		private GameObject _subPrefabGo;
		private GameObject _doneButton;
		private UIDraggablePanel _dragPanel;
		private UITable _itemsTable;

		private InstancePool<ItemShopListItem> _itemPool = new InstancePool<ItemShopListItem>();

		////Start
		public ItemShopModal() {}

		////Properties
		public static ItemShopModal Instance						{ get { return Singleton<ItemShopModal>.Instance; } }

		public override void Init()
		{
			base.Init();
			UnityEngine.Object.Destroy(_background.gameObject);
			_background = null;
			_title.transform.SetLocalPositionY(256f);
			_message.transform.SetLocalPositionY(164);
			_message.lineWidth = 600;

			_subPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/ItemShopModalContents", PrefabGo.transform);
			_doneButton = _subPrefabGo.transform.Find("DoneButton").gameObject;
			_dragPanel = _subPrefabGo.transform.Find("IngredientsScrollview").GetComponent<UIDraggablePanel>();
			_itemsTable = _subPrefabGo.transform.Find("IngredientsScrollview/UITable").GetComponent<UITable>();

			_x.transform.SetLocalPositionX(325);
			_x.transform.SetLocalPositionY(258);
			UIEventListener.Get(_doneButton).onClick += delegate(GameObject go)
			{
				Hide();
			};

			DestroyOnHide = false;
			DisableGameClockOnShow = true;
			NGUITools.SetActive(PrefabGo, false);
		}
		
		public override void Show(EAnimationStyle style = EAnimationStyle.Default)
		{
			base.Show(style);
			// Only rows currently taken from the pool are refreshed.
			_itemPool.ForEachUnavailable(x => x.Update());
			_dragPanel.ResetPositionAlt();

			FizMain.Instance.GameClockEnabledLocked = true;
		}
		
		public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
		{
			FizMain.Instance.GameClockEnabledLocked = false;
			_itemPool.ReleaseAll();
			base.Hide(style);
		}

		public bool Populate()
		{
			var items = new List<ItemShopItem>();
			var message = string.Empty;
			foreach (var set in MetaItemShopSetManager.Instance.VisibleData)
			{
				// The message is overwritten on each set, so the last visible set's message wins,
				// even when none of its items survive the roll.
				message = set.message;
				foreach (var item in set.items)
				{
					// An item is skipped when the roll is above its chanceToBeIncluded; with a
					// chance of 0.3, a roll of 0.5 drops it.
					if (Utils.RandomValue > item.chanceToBeIncluded)
						continue;
					
					// Repeats of one reward merge into one row; quantities 2 and 3 become 5, and
					// the first entry's chance is kept.
					var existing = items.FirstOrDefault(x => x.rewardId == item.rewardId);
					if (existing != null)
					{
						existing.quantityAvailable += item.quantityAvailable;
					}
					else
					{
						var newItem = new ItemShopItem();
						newItem.quantityAvailable = item.quantityAvailable;
						newItem.rewardId = item.rewardId;
						newItem.chanceToBeIncluded = item.chanceToBeIncluded;
						items.Add(newItem);
					}
				}
			}

			// When nothing was kept, this returns false and leaves the text and the existing rows
			// untouched.
			if (!items.Any())
				return false;

			// The [key] and [em] tags become NGUI colour codes before the text is shown.
			message = message.Replace("[key]", string.Format("[{0}]", "e79e00"));
			message = message.Replace("[em]", string.Format("[{0}]", "175aad"));
			
			SetText("Z's Item Shop", message);
			
			_itemPool.ReleaseAll();
			foreach (var set in items)
			{
				var item = _itemPool.GetItem();
				item.Init(_itemsTable.transform, _itemsTable);
				item.ParentTo(_itemsTable.transform, _itemsTable);
				item.Scrollview = _dragPanel;
				// The row is named from the reward's first item id padded to four digits; id 7
				// gives ItemShopListItem0007.
				item.go.name = string.Format("ItemShopListItem{0:D4}", MetaRewardManager.Instance.Get(set.rewardId).metaItemIds[0]);
				item.Populate(set);
			}

			_itemsTable.Reposition();
			// The shop is filled while inactive and is made visible only by Show.
			NGUITools.SetActive(PrefabGo, false);
			return true;
		}
	}
}
