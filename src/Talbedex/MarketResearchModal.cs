/*
 * Builds a market-research order from three groups of checkboxes: sample size, research focus and
 * duration. It prices the order and charges the player when it is placed. Each newly checked box
 * sets one of three option codes and its summary fragment in OnCbStateChange, which then reprices
 * through UpdateSummary. The research button checks funds, deducts the cost and writes the pending
 * research fields onto the marketplace given to Populate, then closes and requests a save.
 * Populate has to run before that button is pressed, because the handler writes to _market.
 */
namespace Talbedex {
	using MetaFiz;
	using UnityEngine;



	public class MarketResearchModal : ModalBase {
		private MetaMarketplace _market;

		private GameObject _subPrefabGo;

		/// <summary>
		/// Three groups of three boxes; the last checked box in a group sets that group's option
		/// code to 1, 2 or 3.
		/// </summary>
		private UICheckbox _option1Cb1;
		private UICheckbox _option1Cb2;
		private UICheckbox _option1Cb3;

		private UICheckbox _option2Cb1;
		private UICheckbox _option2Cb2;
		private UICheckbox _option2Cb3;

		private UICheckbox _option3Cb1;
		private UICheckbox _option3Cb2;
		private UICheckbox _option3Cb3;

		private UILabel _summaryLabel;
		private UILabel _researchLabel;

		/// <summary>
		/// Fragments that UpdateSummary joins into the summary sentence.
		/// </summary>
		private string _option1String;
		private string _option2String;
		private string _option3String;

		// Default options: 
		private int _option1 = 1;
		private int _option2 = 1;
		private int _option3 = 3;
		private GameObject _researchButton;

		/// <summary>
		/// Price of the current selection; recomputed on every checkbox change and charged by the
		/// research button.
		/// </summary>
		private int _researchCost;



		private MarketResearchModal() {}



		public static MarketResearchModal Instance {
			get { return Singleton<MarketResearchModal>.Instance; }
		}



		public override void Init() {
			base.Init();

			SetDimensions(900, 560);
			//title
			_title.transform.SetLocalPositionY(238);

			// instantiate prefab and grab references
			_subPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/MarketResearchModalContents", PrefabGo.transform);
			_summaryLabel = _subPrefabGo.transform.Find("SummaryLabel").GetComponent<UILabel>();
			_researchLabel = _subPrefabGo.transform.Find("ResearchButton/Label").GetComponent<UILabel>();
			_option1Cb1 = _subPrefabGo.transform.Find("OptionGroup1/1").GetComponent<UICheckbox>();
			_option1Cb2 = _subPrefabGo.transform.Find("OptionGroup1/2").GetComponent<UICheckbox>();
			_option1Cb3 = _subPrefabGo.transform.Find("OptionGroup1/3").GetComponent<UICheckbox>();
			_option2Cb1 = _subPrefabGo.transform.Find("OptionGroup2/1").GetComponent<UICheckbox>();
			_option2Cb2 = _subPrefabGo.transform.Find("OptionGroup2/2").GetComponent<UICheckbox>();
			_option2Cb3 = _subPrefabGo.transform.Find("OptionGroup2/3").GetComponent<UICheckbox>();
			_option3Cb1 = _subPrefabGo.transform.Find("OptionGroup3/1").GetComponent<UICheckbox>();
			_option3Cb2 = _subPrefabGo.transform.Find("OptionGroup3/2").GetComponent<UICheckbox>();
			_option3Cb3 = _subPrefabGo.transform.Find("OptionGroup3/3").GetComponent<UICheckbox>();

			_option1Cb1.onStateChange += OnCbStateChange;
			_option1Cb2.onStateChange += OnCbStateChange;
			_option1Cb3.onStateChange += OnCbStateChange;
			_option2Cb1.onStateChange += OnCbStateChange;
			_option2Cb2.onStateChange += OnCbStateChange;
			_option2Cb3.onStateChange += OnCbStateChange;
			_option3Cb1.onStateChange += OnCbStateChange;
			_option3Cb2.onStateChange += OnCbStateChange;
			_option3Cb3.onStateChange += OnCbStateChange;

			// Runs the handler for the default boxes so the strings and cost are filled before
			// first display; it only takes effect for boxes that are already checked.
			OnCbStateChange(_option1Cb1);
			OnCbStateChange(_option2Cb1);
			OnCbStateChange(_option3Cb3);

			_researchButton = _subPrefabGo.transform.Find("ResearchButton").gameObject;
			// The tutorial step advances before the funds check. When the player has too little,
			// only the insufficient-funds message is shown and nothing else changes.
			UIEventListener.Get(_researchButton).onClick += delegate(GameObject GameObject) {
				if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickDoResearchFromModal) {
					TutorialManager.Instance.Advance();
				}

				if (FizMain.User.softCash < _researchCost ) {
					InsufficientFundsModal.Instance.skipShowingLowFundsModal = true;
					InsufficientFundsModal.Instance.Show("You don't have enough coins to pay the cost for this level of research!  Please research less or try again once you have more funds.");
					return;
				}
				// subtract funds
				Audio.Instance.PlaySfx("coins");
				MetaPlayerExtensionsClient.AddCoins(FizMain.User, -_researchCost);

				// Sample code maps to the customer counts shown in the summary: 1 to 5, 2 to 12, 3
				// to 50.
				if (_option1 == 1) {
					_market.pendingResearchCustomerNumber = 5;
				} else if (_option1 == 2) {
					_market.pendingResearchCustomerNumber = 12;
				} else if (_option1 == 3) {
					_market.pendingResearchCustomerNumber = 50;
				} 
				// For the kTwelveBellsId market the focus is forced to code 2 here, after the cost
				// was already set from the selection; Populate also hides the other two focus
				// boxes for it.
				if (_market.id == MetaMarketplaceManager.kTwelveBellsId) {
					_option2 = 2;
				}
				_market.pendingResearchLevel = _option2;
				// Each duration step above 1 adds half a month to now: code 2 gives +0.5, code 3
				// gives +1.0, and code 1 gives +0.
				_market.pendingResearchCompletionMonths = MetaPlayerExtensionsClient.GetMonths(FizMain.User) + (_option3 - 1) * 0.5f;
				
				Hide();
				// For the instant option the completion time is moved a month before now and
				// MarketplaceManager.Update runs at once.
				if (_option3 == 1) {
					_market.pendingResearchCompletionMonths -= 1;
					MarketplaceManager.Instance.Update();
				}
				MenuBaseSingleton<MarketplaceMenu>.Instance.UpdateButtons();
				MetaFiz.MetaMarketplaceManager.Instance.Dirty = true;
				SaveManager.Instance.SaveWhenAppropriate();
			};

			GameObject cacelButton = _subPrefabGo.transform.Find("CancelButton").gameObject;
			UIEventListener.Get(cacelButton).onClick += delegate(GameObject GameObject) {
				Hide();
			};

			DestroyOnHide = false;
		}



		/// <summary>
		/// Reapplies the defaults for a new marketplace. Each default box is set false, then true,
		/// so it becomes checked through a change of state.
		/// </summary>
		public void Populate(MetaMarketplace market) {
			_market = market;

			// Defaults
			_option1Cb1.PublicSet(false);
			_option1Cb1.PublicSet(true);

			_option2Cb1.PublicSet(false);
			_option2Cb1.PublicSet(true);

			_option3Cb3.PublicSet(false);
			_option3Cb3.PublicSet(true);

			SetText(string.Format("Research {0}", _market.Name), "", resizable: false);
			// Focus boxes 1 and 3 are reactivated for every market, because an earlier
			// kTwelveBellsId market may have hidden them.
			NGUITools.SetActive(_subPrefabGo.transform.Find("OptionGroup2/1").gameObject, true);
			NGUITools.SetActive(_subPrefabGo.transform.Find("OptionGroup2/3").gameObject, true);

			if (market.id == MetaMarketplaceManager.kTwelveBellsId) {
				_option2Cb2.PublicSet(false);
				_option2Cb2.PublicSet(true);
				NGUITools.SetActive(_subPrefabGo.transform.Find("OptionGroup2/1").gameObject, false);
				NGUITools.SetActive(_subPrefabGo.transform.Find("OptionGroup2/3").gameObject, false);
			}
		}

		public void HighlightInstantOption() {
			Spotlight.Instance.Highlight(_option3Cb1.gameObject, true, true); 
		}



		/// <summary>
		/// Ignores unchecks, so only the newly checked box in a group changes the option state;
		/// every accepted change reprices.
		/// </summary>
		public void OnCbStateChange(UICheckbox cb) {
			if (!cb.isChecked) {
				return;
			}

			if (cb == _option1Cb1) {
				_option1 = 1;
				_option1String = "5";
			} else if (cb == _option1Cb2) {
				_option1 = 2;
				_option1String = "12";
			} else if (cb == _option1Cb3) {
				_option1 = 3;
				_option1String = "50";

			} else if (cb == _option2Cb1) {
				_option2 = 1;
				_option2String = @"customers to learn about their budget, thirst, and preferences.";
			} else if (cb == _option2Cb2) {
				_option2 = 2;
				_option2String = @"competitors' beers to learn about their style, quality, and price.";
			} else if (cb == _option2Cb3) {
				_option2 = 3;
				_option2String = @"customers and competitors' beers to learn everything there is to know.";

			} else if (cb == _option3Cb1) {
				_option3 = 1;
				_option3String = @"Instantly sample";
				// Choosing the instant option advances the tutorial when it is waiting on that
				// step.
				if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickInstantOption) {
					TutorialManager.Instance.Advance();
				}
			} else if (cb == _option3Cb2) {
				_option3 = 2;
				_option3String = @"Over 2 weeks, sample";
			} else if (cb == _option3Cb3) {
				_option3 = 3;
				_option3String = @"Over 4 weeks, sample";
			}

			UpdateSummary();
		}

		public void HighlightResearchButton() {
			Spotlight.Instance.Highlight(_researchButton, true);
		}



		/// <summary>
		/// Cost is the sample price (100/300/600) plus the focus price (200/500/700), scaled by a
		/// duration factor of 2, 1 or 0.5 and rounded. Codes 2, 3, 1 give (300+700)*2 = 2000, and
		/// codes 1, 1, 3 give (100+200)*0.5 = 150. The summary reads duration, count, then focus.
		/// </summary>
		private void UpdateSummary() {
			var cost = 0;
			var speedupFactor = 1.0f;

			if (_option1 == 1) {
				cost += 100;
			} else if (_option1 == 2) {
				cost += 300;
			} else if (_option1 == 3) {
				cost += 600;
			}

			if (_option2 == 1) {
				cost += 200;
			} else if (_option2 == 2) {
				cost += 500;
			} else if (_option2 == 3) {
				cost += 700;
			}

			if (_option3 == 1) {
				speedupFactor = 2.0f;
			} else if (_option3 == 2) {
				speedupFactor = 1.0f;
			} else if (_option3 == 3) {
				speedupFactor = 0.5f;
			}
				
			// apply factor to cost
			_researchCost = Mathf.RoundToInt(cost * speedupFactor);

			_researchLabel.text = string.Format("Research `{0}", _researchCost);
			_summaryLabel.text = string.Format("{0} {1} {2}", _option3String, _option1String, _option2String);
		}
	}
}
