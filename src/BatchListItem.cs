/*
 * One pooled row in the batch list. Init builds the prefab only on the first call and reparents it
 * on every call. Populate with a batch activates the row and hands it to a BatchListItemUpdater
 * component, adding one only if the GameObject lacks it. Populate with null hides and detaches the
 * row, which is how Release returns it to the pool and makes Available true. Update fills the
 * labels from Batch and recolours the background only when the state changes.
 */
using Talbedex;
using UnityEngine;
using MetaFiz;

public class BatchListItem : IPoolable
{
	/// <summary>
	/// Used as the bar's x scale, so a progress of 0.4 gives a bar 60 pixels wide.
	/// </summary>
	private const float kMaxBarWidth = 150; // pixels
	
	public GameObject go;
	private UILabel _idLabel;
	private UILabel _recipeLabel;
	private UILabel _dateLabel;
	private UILabel _statusLabel;
	private UILabel _profitLabel;
	private UILabel _qualityLabel;
	private UISprite _bg;
	private UISprite _bar;
	private UISprite _barBg;
	private UIButtonColor _buttonColor;
	private EBatchState _lastState;

	public BatchListItem()
	{
	}

	public BatchListItem(Transform parent)
	{
		Init(parent);
	}

	public MetaBeerBatch Batch { get; private set; }

	public void Init(Transform parent)
	{
		// A pooled item is initialised again on reuse; the null check keeps it from building a
		// second prefab or stacking click handlers.
		if(go == null)
		{
			go = Utils.InstantiateGameObject("Prefabs/Components/BatchListItem", parent);
			_idLabel = go.transform.Find("ID").GetComponent<UILabel>();
			_recipeLabel = go.transform.Find("Recipe").GetComponent<UILabel>();
			_dateLabel = go.transform.Find("Date").GetComponent<UILabel>();
			_statusLabel = go.transform.Find("Status").GetComponent<UILabel>();
			_profitLabel = go.transform.Find("Profit").GetComponent<UILabel>();
			_qualityLabel = go.transform.Find("Quality").GetComponent<UILabel>();
			_bg = go.transform.Find("bg").GetComponent<UISprite>();
			_bar = go.transform.Find("bar").GetComponent<UISprite>();
			_barBg = go.transform.Find("barbg").GetComponent<UISprite>();
			_buttonColor = go.GetComponent<UIButtonColor>();
			UIEventListener.Get(go).onClick += OnClicked;
		}
		go.transform.parent = parent;
		
	}

	public void ShowBar(bool show, float progress)
	{
		_bar.enabled = show;
		_barBg.enabled = show;
		if( show == false )
			return;
		// Progress is expected in the 0 to 1 range so the bar does not outgrow kMaxBarWidth.
		_bar.transform.SetLocalScaleX(progress * kMaxBarWidth);
	}

	private void OnClicked(GameObject g)
	{
		// When a screen sets the override, the click goes to it instead of opening the detail
		// modal. This lets the list work as a picker.
		if(BatchesMenu.Instance.OnItemClickedOverride == null)
		{
			BatchDetailModal.Instance.Populate(Batch);
			BatchDetailModal.Instance.Show();
		}
		else
		{
			BatchesMenu.Instance.OnItemClickedOverride(Batch);
		}
	}
	
	public void Populate(MetaBeerBatch batch)
	{
		NGUITools.SetActive(go, batch != null);
		Batch = batch;

		if( batch == null )
		{
			// Detaching the row as well as hiding it keeps released rows out of the table's
			// layout.
			go.transform.parent = null;
			return;
		}

		// The updater component stays on the GameObject across reuse, so it is only added once.
		var updater = go.GetComponent<BatchListItemUpdater>();
		if( updater == null )
		{
			updater = go.AddComponent<BatchListItemUpdater>();
		}

		updater.Populate(this);
	}

	/// <summary>
	/// Batch must not be null here, since every line reads from it.
	/// </summary>
	public void Update()
	{
		_idLabel.text       = Batch.Name;
		_recipeLabel.text   = Batch.GetRecipe().Name;
		_dateLabel.text     = Utils.GetPrettyDateString(Batch.monthsAtBrewEnd);
		_statusLabel.text   = Batch.GetStateAsString();
		// F0 rounds the profit to a whole number, so 1234.6 shows as 1235 after the colour-tagged
		// prefix.
		_profitLabel.text   = string.Format("[ffffff]`[-]{0:F0}", Batch.GetProfit());
		_qualityLabel.text  = string.Format("{0}", Batch.quality);

		// Rows not at market lose their bar; a bar for AtMarket rows is set through ShowBar by
		// other callers.
		if(Batch.state != EBatchState.AtMarket)
		{
			ShowBar(false, 0);
		}

		// Recolouring runs only on a state change, not on every refresh.
		if(_lastState != Batch.state)
		{
			switch(Batch.state)
			{
			case EBatchState.AtMarket:
				_bg.color = NGUITools.ParseColor("79bd8f", 0);
				break;
			case EBatchState.PromptForAction:
				_bg.color = NGUITools.ParseColor("ff6138", 0);
				break;
			case EBatchState.InStorage:
				_bg.color = NGUITools.ParseColor("ff6138", 0);
				break;
			case EBatchState.Cleaning:
				_bg.color = NGUITools.ParseColor("ffff9d", 0);
				break;
			case EBatchState.MashingBoiling:
				_bg.color = NGUITools.ParseColor("ffff9d", 0);
				break;
			case EBatchState.Fermenting:
				_bg.color = NGUITools.ParseColor("ffff9d", 0);
				break;
			case EBatchState.Packaging:
				_bg.color = NGUITools.ParseColor("ffff9d", 0);
				break;
			case EBatchState.WaitingToBegin:
				_bg.color = NGUITools.ParseColor("ffff9d", 0);
				break;
			case EBatchState.EnteredInEvent:
				_bg.color = NGUITools.ParseColor("a9bdaf", 0);
				break;
			case EBatchState.SoldOut:
				_bg.color = NGUITools.ParseColor("a9bdaf", 0);
				break;
			case EBatchState.Expired:
				_bg.color = NGUITools.ParseColor("a9bdaf", 0);
				break;
			case EBatchState.RemovedByUser:
				_bg.color = NGUITools.ParseColor("a9bdaf", 0);
				break;
			default:
				_bg.color = Color.white;
				break;
			}
			// The button's resting colour is kept in step with the state colour so hover and press
			// tints return to it.
			_buttonColor.defaultColor = _bg.color;
		}
		_lastState = Batch.state;
	}

	public void Release()
	{
		Populate(null);
	}

	public bool Available
	{
		get { return Batch == null; }
	}
}
