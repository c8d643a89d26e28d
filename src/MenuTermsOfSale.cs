/*
 * Lets the player choose how many units of a batch to stock in a marketplace and at what price.
 * Populate must run first: it stores the market and batch, suggests a price and fills the maximum
 * amount, and every later step reads those fields. The inputs accept only digits, and the plus and
 * minus buttons change the label text directly, repeating faster while held. Each change passes
 * through ValidateInput, which clamps the values, and then through Refresh, which rewrites the
 * cost, markup and profit text. Begin stocks the batch, and the completion callback closes the
 * dialog, opens the batch details and may show a one-off stock fee modal and advance the tutorial.
 */
using UnityEngine;
using System;
using Talbedex;
using MetaFiz;

/// @ingroup Talbedex
public class TermsOfSaleMenu : MenuBaseSingleton<TermsOfSaleMenu> {

	private const string kAnimationName = "TermsOfSaleIn";
	
	/// <summary>
	/// Delay before the base hide runs, which gives the reverse animation time to play.
	/// </summary>
	private const float kAnimationDuration = 0.2f;
	
	public override string PrefabPath { get { return "TermsOfSaleMenu"; } }
	
	GameObject _cancelButton;

	GameObject _beginButton;
	
	TalbedexUIInput _amountInput;
	
	TalbedexUIInput _priceInput;
	
	UILabel _amountInfoLabel;
	
	UILabel _priceInfoLabel;

	UILabel _toughMarketLabel;

	GameObject _unitsMinusButton;
	GameObject _unitsPlusButton;
	GameObject _priceMinusButton;
	GameObject _pricePlusButton;
	GameObject _pressedQuantityButton;

	/// <summary>
	/// Starts negative on press, so repeats begin only after an initial delay.
	/// </summary>
	float _quantityButtonPressedTime;
	
	int _quantityChangesWhileHeld;
	
	float _quantityChangeHeldPeriod;

	bool _showToughMarket;

	bool _hasShownSplitBatchTip;
	
	public bool showStockFeeWaivedModalAfterStocking;

	MetaMarketplace _market;
	
	MetaBeerBatch _batch;
	public MetaBeerBatch Batch {
		get { return _batch; }
		set { _batch = value; }
	}

	public override void Init() {
		base.Init();
		GameObject wrapper = PrefabGo.transform.Find("Wrapper").gameObject;
		_cancelButton = wrapper.transform.Find("CancelButton").gameObject;
		_beginButton = wrapper.transform.Find("BeginButton").gameObject;
		_amountInput = wrapper.transform.Find("AmountInput").GetComponent<TalbedexUIInput>();
		_priceInput = wrapper.transform.Find("PriceInput").GetComponent<TalbedexUIInput>();
		_amountInfoLabel = wrapper.transform.Find("AmountInfoLabel").GetComponent<UILabel>();
		_priceInfoLabel = wrapper.transform.Find("PriceInfoLabel").GetComponent<UILabel>();
		_toughMarketLabel = wrapper.transform.Find("ToughMarketLabel").GetComponent<UILabel>();
		
		
		UIEventListener.Get(_cancelButton).onClick += delegate {
			Hide(EAnimationStyle.Left);
		};

		UIEventListener.Get(_beginButton).onClick += delegate {
			// The id is captured before stocking, and the callback looks the batch up again by
			// that id to show its details.
			int batchId = _batch.id;
			MarketplaceMenu.Instance.SelectedItem.Marketplace.StockBatch(_batch, Price, Units, SaveManager.Instance.LoadedPid, false, false,
			           ()=> {
				Hide (EAnimationStyle.Left);
				UIManager.Instance.PreviousMenu();
				BatchDetailModal.Instance.Populate(MetaBeerBatchManager.Instance.Get(batchId));
				BatchDetailModal.Instance.ShowSalesInfo();
				if (showStockFeeWaivedModalAfterStocking) {
					ModalBase mb = new ModalBase();
					mb.DisableGameClockOnShow = true;
					mb.DestroyOnHide = true;
					mb.PrefabGo.name = "StockFeeWaivedModal";
					mb.SetDimensions(600,400);
					mb.AddButton("Okay", (go)=>{mb.Hide();});
					mb.SetText("Can't Afford Stock Fee", "\"Looks like you're down on your luck,\" says Eddy.\n\n\"I'll loan you the money for the Stock Fee this time.  I know you're good for it.\"",true);
					mb.Show();
					// Cleared after showing, so the modal appears once for each time the flag is
					// set.
					showStockFeeWaivedModalAfterStocking = false;
				}
				if (TutorialManager.Instance.SessionTutorialStep == ETutorialStep.ClickBeginSale) {
					TutorialManager.Instance.Advance();
				}
			});
		};
		
		_amountInput.validator += this.InputValidator;
		_priceInput.validator += this.InputValidator;
		_amountInput.onSubmit += ValidateInput;
		_priceInput.onSubmit += ValidateInput;
		
		_unitsMinusButton = wrapper.transform.Find("UnitsMinusButton").gameObject;
		_unitsPlusButton = wrapper.transform.Find("UnitsPlusButton").gameObject;
		_priceMinusButton = wrapper.transform.Find("PriceMinusButton").gameObject;
		_pricePlusButton = wrapper.transform.Find("PricePlusButton").gameObject;
		
		UIEventListener.Get(_unitsMinusButton).onClick += QuantityButtonClicked;
		UIEventListener.Get(_unitsPlusButton).onClick += QuantityButtonClicked;
		UIEventListener.Get(_priceMinusButton).onClick += QuantityButtonClicked;
		UIEventListener.Get(_pricePlusButton).onClick += QuantityButtonClicked;

		UIEventListener.Get(_unitsMinusButton).onPress += QuantityButtonPressed;
		UIEventListener.Get(_unitsPlusButton).onPress += QuantityButtonPressed;
		UIEventListener.Get(_priceMinusButton).onPress += QuantityButtonPressed;
		UIEventListener.Get(_pricePlusButton).onPress += QuantityButtonPressed;
		
		NGUITools.SetActive(PrefabGo, false);
	}

	private void QuantityButtonPressed(GameObject go, bool pressed) {
		if (pressed) {
			// With the start at -0.3 and a period of 0.12, the first repeat fires about 0.42 s
			// after the press.
			_quantityButtonPressedTime = -0.3f;
			_quantityChangesWhileHeld = 0;
			_quantityChangeHeldPeriod = 0.12f;
			_pressedQuantityButton = go;
			FizMain.Instance.onUpdate += Update;
		} else {
			_pressedQuantityButton = null;
			FizMain.Instance.onUpdate -= Update;
		}
	}

	void Update() {
		if (_pressedQuantityButton == null) {
			return;
		}
		_quantityButtonPressedTime += Time.deltaTime;
		// Loops so that a long frame still applies every step it covered.
		while (_quantityButtonPressedTime > _quantityChangeHeldPeriod) {
			_quantityChangesWhileHeld++;
			QuantityButtonClicked(_pressedQuantityButton);
			_quantityButtonPressedTime -= _quantityChangeHeldPeriod;
		}
		// After more than six repeats at one speed, the period drops by 0.02 and is clamped to
		// 0.02–0.12, so holding speeds up from 0.12 s toward 0.02 s per step.
		if (_quantityChangesWhileHeld > 6) {
			_quantityChangesWhileHeld = 0;
			_quantityChangeHeldPeriod = Mathf.Clamp(_quantityChangeHeldPeriod - 0.02f, 0.02f, 0.12f);
		}		
	}
	
	void QuantityButtonClicked(GameObject go) {
		
		int value = 0;
		UILabel label = null;
		if (go == _unitsMinusButton) {
			value = -1;
			label = _amountInput.label;
		} else if (go == _unitsPlusButton) {
			value = 1;
			label = _amountInput.label;
		} else if (go == _priceMinusButton) {
			value = -1;
			label = _priceInput.label;
		} else if (go == _pricePlusButton) {
			value = 1;
			label = _priceInput.label;
		}
		
		int cur = 0;
		// Text that fails to parse counts as 0 before the step is added; the result is then
		// clamped by ValidateInput.
		int.TryParse(label.text, out cur);
		cur += value;
		label.text = cur.ToString();
		
		Audio.Instance.PlaySfx("tick");
		
		ValidateInput(string.Empty);
		Refresh();
	} 

	/// <summary>
	/// Returning '\0' rejects the typed character, so only the digits 0–9 get into either input.
	/// </summary>
	public char InputValidator(string currentText, char nextChar) {
		if (nextChar >= '0' && nextChar <= '9')
			return nextChar;
		
		return '\0';
	}

	public void ValidateInput(string s) {
		// The upper clamp runs before the lower one, so when marketMax is 0 the amount still ends
		// up as 1. For example, 50 units of space, 80 remaining and 120 typed gives 50.
		int marketMax = Math.Min(_market.stockSizeAvailable, (int)_batch.unitsRemaining);
		if (Units > marketMax) {
			_amountInput.text = marketMax.ToString();
		}
		if (Units < 1) {
			_amountInput.text = "1";
		}
		if (Price < 0) {
			_priceInput.text = "0";
		}
		Refresh();
	}
	
	/** Populates the menu for a new session */
	public void Populate(MetaMarketplace market, MetaBeerBatch batch) {
		_market = market;
		_batch = batch;
		
		int marketMax = Math.Min(_market.stockSizeAvailable, (int)_batch.unitsRemaining);
		// Falls back to the batch's remaining units when the market has no space, so the estimate
		// is not zero.
		int unitsEstimate = (marketMax > 0) ? marketMax : Mathf.RoundToInt(_batch.unitsRemaining);
		
		// Suggests a break-even price after commission: a total cost of 400, a fee of 50, 100
		// units and a commission of 0.1 give 450 / 90 = 5.
		int costPerUnit = Mathf.CeilToInt((_batch.GetTotalCost () + market.stockFee)/(unitsEstimate * (1.0f - _market.commission))); 	
		
		_priceInput.text = string.Format ("{0}", costPerUnit);
		_amountInput.text = marketMax.ToString();
		
		Refresh();

		_showToughMarket = false;
		// The warning is skipped for the kTwelveBellsId marketplace. The flag is only read by
		// Show, so it is set after Refresh without harm.
		if (market.id != MetaMarketplaceManager.kTwelveBellsId && batch.quality < market.competitionScoreMin) {
			_showToughMarket = true;
			MetaTipManager.Instance.ShowTip("toughMarket");
		}
	}

	public void HighlightBeginButton() {
		Spotlight.Instance.Highlight(_beginButton, true, true);
	}

	public void Refresh() {
		// Writes the parsed numbers back, so stray non-numeric label text becomes 0.
		_priceInput.label.text = Price.ToString();
		_amountInput.label.text = Units.ToString();

		// The space tip is shown whenever the market cannot hold the whole batch; otherwise the
		// split tip is shown once per opening, since Hide resets the flag.
		if (Units < _batch.units) {
			if (_market.stockSizeAvailable < _batch.units) {
				MetaTipManager.Instance.ShowTip("spaceavailable");
			} else if (!_hasShownSplitBatchTip) {
				MetaTipManager.Instance.ShowTip("splitbatch");
				_hasShownSplitBatchTip = true;
			}
		}

		float potentialProfit = Price * Units * (1 - _market.commission);
		// Cost is the batch's cost per unit yielded times the units stocked, plus the stock fee.
		// For a total cost of 400, a yield of 100 and 50 units with a fee of 50, cost is 250 and
		// the cost per unit is 5. At a price of 8 with 0.1 commission, revenue is 360, the markup
		// is 1.6 and the profit shown is 110.
		float cost = (_batch.GetTotalCost()/(float)_batch.unitsYield) * (float)Units + _market.stockFee;
		if (Units < _batch.units) {
			_amountInfoLabel.text = string.Format("[3287dd]Extra units will be kept in storage as batch ID {0}.[-]", _batch.GetSplitName());
		} else {
			_amountInfoLabel.text = "You are stocking your entire Batch.";
		}

		float cogs = cost / (float)Units;
		
		_priceInfoLabel.text = string.Format ("Cost is [ffffff]`[-][3287dd]{0:F2}[-] per unit\nMarkup is [ffffff]`[-][3287dd]{1:F2}[-]\nPotential profit: [ffffff]`[-][3287dd]{2}[-]", 
		                                      cogs, Price/cogs, Mathf.RoundToInt(potentialProfit-cost));
	}

	public int Price {
		get {
			int result = 0;
			// Strips '|' characters from both ends before parsing; text that fails to parse gives
			// 0.
			int.TryParse(_priceInput.label.text.Trim(new char[] { '|' }), out result);
			return result;
		}
	}

	public int Units {
		get {
			int result = 0;
			int.TryParse(_amountInput.label.text.Trim(new char[] { '|' }), out result);
			return result;
		}
	}
	
	public override void Show (EAnimationStyle style)
	{
		// The style argument is ignored; the panel always appears through its own in-animation.
		base.Show(EAnimationStyle.None);
		_toughMarketLabel.text = (_showToughMarket) ? "WARNING: Tough Market!" : string.Empty;
		ActiveAnimation.Play(PrefabGo.animation, kAnimationName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}
	
	public override void Hide (EAnimationStyle style)
	{
		ActiveAnimation.Play(PrefabGo.animation, kAnimationName, AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		// The style argument is ignored; the in-animation plays in reverse and the actual base
		// hide is deferred by kAnimationDuration.
		Utils.CallLater(HideDefault, kAnimationDuration);
		_hasShownSplitBatchTip = false;
	}
	
	private void HideDefault() {
		base.Hide (EAnimationStyle.None);
	}
}
