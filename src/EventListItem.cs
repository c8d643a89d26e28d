/*
 * Shows one event as a pooled, expandable row with status, rules, past results and a GO button.
 * Populate only stores the event, and Update derives all text, icon, lock and colour from it on
 * each call. Clicking GO checks the entry fee, then configures the shared BatchesMenu to pick an
 * eligible batch and switches to it. Picking a batch returns to the previous menu and enters that
 * batch into the event.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;
using System.Linq;
using System.Text;

public class EventListItem : ExpandableListItem, IPoolable
{
	private UIPanel _clipPanel;
	public EventListItem()
	{
	}
	
	public MetaEvent Ev
	{
		get;
		protected set;
	}
	public UIDraggablePanel Scrollview
	{
		get;
		set;
	}
	public static EventListItem ExpandedItem
	{
		get;
		set;
	}
	public override bool Init(Transform parent, UITable parentTable)
	{
		bool ret = base.Init(parent, parentTable);
		if(ret)
		{
			UIEventListener.Get(_button).onClick += ButtonClicked;
			_nameLabel.lineWidth = 560;
			_descriptionLabel.lineWidth = 764;
			_button.transform.SetLocalPositionX(688);
			// The check icon is disabled in Update and re-enabled only when the event's wins are
			// maxed.
			_icon.spriteName = "check";
			_icon.ScaleAbsolute(2);
			Object.Destroy(_iconBg.gameObject);
			// The icon background is destroyed and the field nulled, so this class must not use
			// _iconBg afterwards.
			_iconBg = null;
			
			_lock.transform.SetLocalPositionX(-162);
			_nameLabel.transform.SetLocalPositionX(-120);
			_descriptionLabel.transform.SetLocalPositionX(-190);
			_priceLabel.transform.SetLocalPositionX(717.5f);
			_statusLabel.transform.SetLocalPositionX(717.5f);
		}
		return ret;
	}
	
	
	public void Populate(MetaEvent ev)
	{
		// No display work is done here. Update reads Ev to fill the row.
		Ev = ev;
	}
	
	protected override bool ButtonEnabled
	{
		get
		{
			// Because !LockVisible needs the event open or its wins maxed, and !WinsMaxed rules
			// out the latter, the button shows only for an expanded, open event with wins and
			// entries left.
			return Expanded && !LockVisible && !Ev.WinsMaxed() && !Ev.EntriesMaxed();
		}
	}
	
	protected override bool LockVisible
	{
		get
		{
			if(Ev == null)
			{
				return false;
			}
			// The lock shows on closed events that are not yet completed.
			return !Ev.isOpen && !Ev.WinsMaxed();
		}
	}
	
	protected override Vector2 Dimensions 
	{ 
		get 
		{
			if(_dimensions == Vector2.zero)
			{
				_dimensions = new Vector2(940, 80);
			}
			return _dimensions;
		} 
	}
	public override Vector2 DimensionsExpanded 
	{ 
		get 
		{ 
			return new Vector2(Dimensions.x, Dimensions.y + Mathf.Max((_descriptionLabel.relativeSize.y * _descriptionLabelTransform.localScale.y), 82) + 6); 
		} 
	}
	public override void Update ()
	{
		NGUITools.SetActive(go, Ev != null && Ev.Visible);
		if(Ev == null || !Ev.Visible)
		{
			// A hidden row is collapsed so a reused item does not come back expanded.
			SetExpanded(false);
			return;
		}
		
		_nameLabel.text = Ev.Name;
		Utils.ShrinkLabelToFit(_nameLabel);

		_icon.enabled = false;
		// Open status is checked first, so an open event shows its close month even when its wins
		// or entries are maxed.
		if(Ev.isOpen)
		{
			// A closeMonth of 13 or more is shown as always open.
			if(Ev.closeMonth >= 13)
				_statusLabel.text = string.Format("Always Open");
			else
				_statusLabel.text = string.Format("Open until {0}", Ev.GetCloseMonthString());
		}
		else if(Ev.WinsMaxed())
		{
			_statusLabel.text = string.Empty;
			_icon.enabled = true;
		}
		else if(Ev.EntriesMaxed())
		{
			_statusLabel.text = "Max. entries reached";
		}
		else
		{
			_statusLabel.text = string.Format("Closed until {0}", Ev.GetOpenMonthString());
		}

		StringBuilder sb = new StringBuilder();
		if(!string.IsNullOrEmpty(Ev.description))
		{
			// Each "[key]" is turned into the colour tag [fff668], tinting the text that follows
			// it.
			sb.Append(Ev.description.Replace("[key]", string.Format("[{0}]", "fff668")));
		}
		
		if(Ev.GetReward() != null)
		{
			sb.AppendFormat("\n[fcff85]Reward:[-][262626] {0}[-]", Ev.GetRewardDescription());
		}
		// The text is singular only when exactly one unit is required.
		if(Ev.unitsRequired == 1)
		{
			sb.AppendFormat("\n[fcff85]Requires:[-][262626] {0} Unit.", Ev.unitsRequired);
		}
		else
		{
			sb.AppendFormat("\n[fcff85]Requires:[-][262626] {0} Units.", Ev.unitsRequired);
		}
		// The line about how many times the event can be won is left out when that count is
		// exactly 1.
		if(Ev.numTimesWinnable != 1)
		{
			sb.AppendFormat("\nYou may win this event {0}.", Ev.GetNumTimesWinnableString());
		}
		sb.AppendFormat("\nYou may attempt this event {0}.", Ev.GetNumTimesEnterableString());
		
		sb.Append(string.Format("\n[fcff85]Results:[-]"));
		
		bool foundEntries = false;
		// Each past entry adds a line with a coloured Success or Failure, the batch name, its
		// recipe name and its quality.
		foreach(EventEntry ee in Ev.entries)
		{
			foundEntries = true;
			string result = ee.successful ? "[22ff22]Success[-]" : "[880011]Failure[-]";
			MetaBeerBatch batch = MetaBeerBatchManager.Instance.Get(ee.batchId);
			sb.AppendFormat("\n{0}: {1} {2} Quality {3}", result, batch.Name, batch.GetRecipe().Name, batch.quality);
		}
		if(!foundEntries)
		{
			sb.Append("\nNot yet attempted.");
		}
		
		_descriptionLabel.text = sb.ToString();
		
		
		// "Completed" overrides both the max-entries and entry-fee texts when the wins are maxed.
		_priceLabel.text = Ev.EntriesMaxed() ? "Max. Entries Submitted" : string.Format("Entry Fee: {0}", Ev.GetEntryFeeText());
		if(Ev.WinsMaxed())
		{
			_priceLabel.text = "Completed";
		}
		_buttonLabel.text = "GO";
		
		UpdateExpandedVisualState();
		// The name moves to x = -120 when the check icon or lock sits on the left, and to -186
		// otherwise.
		_nameLabel.transform.SetLocalPositionX((_icon.enabled || LockVisible) ? -120 : -186);
		
		// Locked, completed or fully entered events are greyed. Available ones are green.
		if(LockVisible || Ev.WinsMaxed() || Ev.EntriesMaxed())
		{
			SetBgColor("a9bdaf");
		}
		else
		{
			SetBgColor("79bd8f");
		}
	}
	
	protected override void OnClicked (GameObject g)
	{
		base.OnClicked (g);
		
		if(Expanded)
		{
			Scrollview.ScrollToItemY(go, DimensionsExpanded.y + _parentTable.padding.y);
		}
		else
		{
		}
	}
	
	protected override void UpdateExpandedVisualState ()
	{
		if(Expanded)
		{
			_bg2.transform.SetLocalScaleX(862);
		}
		base.UpdateExpandedVisualState ();
	}

	void ButtonClicked(GameObject g)
	{
		// A fee of zero or less skips the funds check entirely.
		if(Ev.entryFee > 0 && FizMain.User.softCash < Ev.entryFee)
		{
			InsufficientFundsModal.Instance.skipShowingLowFundsModal = true;
			InsufficientFundsModal.Instance.Show(string.Format(@"You don't have enough coins to pay the entry fee for this event!  Please try again once you have more funds."));
		}
		else
		{
			// BatchesMenu is set up before the menu change: a filter, a title, text for an empty
			// list, and a click handler.
			MenuBaseSingleton<BatchesMenu>.Instance.SetFilterDelegate((x)=>{return x.CanBeUsedInEvent(Ev);});
			MenuBaseSingleton<BatchesMenu>.Instance.TitleTextOverride = "Select Batch for " + Ev.Name;
			MetaStyle style = MetaStyleManager.Instance.Get(Ev.styleRequired);
			if(style == null)
			{
				MenuBaseSingleton<BatchesMenu>.Instance.InstructionsTextIfEmpty = string.Format(
						@"There are no batches with enough Units for {0}.", 
						Ev.Name);
			}
			else
			{
				MenuBaseSingleton<BatchesMenu>.Instance.InstructionsTextIfEmpty = string.Format(
						@"There are no {0} Style batches with enough Units for {1}.", 
						style.Name, Ev.Name);
			}
			MenuBaseSingleton<BatchesMenu>.Instance.OnItemClickedOverride = (batch)=>
			{
				// The handler returns to the previous menu before calling Ev.Enter with the chosen
				// batch.
				UIManager.Instance.PreviousMenu();
				Ev.Enter(batch);
			};
			MenuBaseSingleton<BatchesMenu>.Instance.SelectingEventBatch = true;
			// The clock's current enabled state is saved on BatchesMenu before the clock is
			// disabled and locked while a batch is chosen.
			MenuBaseSingleton<BatchesMenu>.Instance.GameClockEnabledStateBeforeSelectingEventBatch = FizMain.Instance.GameClockEnabled;
			FizMain.Instance.GameClockEnabled = false;
			FizMain.Instance.GameClockEnabledLocked = true;
			UIManager.Instance.ChangeMenu(MenuBaseSingleton<BatchesMenu>.Instance);
		}
	}
	
	public bool Available
	{
		get 
		{
			return Ev == null;
		}
	}
	public void Release()
	{
		// Populate(null) clears the event, and Update then hides and collapses the row.
		Populate(null);
		Update();
	}
}
