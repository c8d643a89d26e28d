/*
 * Shows an "Insufficient Funds" notice with one Okay button. Each Show adds a new button and
 * records it. Hide destroys the recorded buttons and resets the base button count, so repeated
 * shows don't pile up buttons. After hiding, the flag chooses between showing a tip and showing
 * the low-funds modal. The low-funds modal appears when soft cash is below the cheapest recipe's
 * estimated cost. The flag is then cleared.
 */
using MetaFiz;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Talbedex
{
	/// <summary>
	/// Modal
	/// </summary>
	public class InsufficientFundsModal : ModalBase
	{
		private List<GameObject> _buttons;

		////Start
		public InsufficientFundsModal()
		{
			_buttons = new List<GameObject>();
		}

		////Properties
		public static InsufficientFundsModal Instance				{ get { return Singleton<InsufficientFundsModal>.Instance; } }

		////Members
		public bool skipShowingLowFundsModal;

		public override void Init()
		{
			base.Init();
			SetDimensions(600, 300);
		}

		public void Show(int rewardId, Action onSuccess, Action onFailure)
		{
			Show(MetaRewardManager.Instance.Get(rewardId), onSuccess, onFailure);
		}

		public void Show(MetaReward reward, Action onSuccess, Action onFailure)
		{
			var title = "Insufficient Funds";
			var message = string.Empty;

			{
				message = "You don't have enough coins for this purchase!  Please try again once you have more funds.";
				// onFailure runs at once when the modal opens, not when it is dismissed; onSuccess
				// is never called.
				if (onFailure != null) onFailure();

				if (reward != null)
					Analytics.TrackEvent("Get Reward", "Not Enough Coins", reward.ID + ":" + reward.Name);
			}

				_buttons.Add(AddButton("Okay", delegate(GameObject GameObject)
				{
					Hide();
				}));
			SetText(title, message);

			base.Show();
		}

		public void Show(string message)
		{
			string title = "Insufficient Funds";
			_buttons.Add(AddButton("Okay", delegate(GameObject GameObject)
				{
					Hide();
				}
			));
			SetText(title, message);
			base.Show();
		}

		public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
		{
			base.Hide(style);
			if (skipShowingLowFundsModal)
				MetaTipManager.Instance.ShowTip("lowFunds");
            else if (FizMain.User.softCash < MetaRecipeManager.Instance.Get(MetaRecipeManager.kLowestCostRecipeId).GetEstimatedCost())
				MetaPlayerManager.ShowLowFundsModal();

			foreach (var go in _buttons)
				UnityEngine.Object.Destroy(go);
			_buttons.Clear();

			// The base button count is reset along with destroying the buttons, so the next
			// AddButton counts from zero.
			_buttonsAdded = 0;
			
			skipShowingLowFundsModal = false;
		}
	}
}
