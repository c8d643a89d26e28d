/*
 * Builds a stats screen: Init fills a pooled list of label rows, each pairing a caption with a
 * delegate that computes its value text on demand. The getter methods read totals from the manager
 * singletons and the user record, and each returns a display string. While the menu is shown,
 * Update is subscribed to the main per-frame event, so every row re-runs its delegate each frame;
 * Hide unsubscribes it.
 */
using System;
using System.Linq;
using UnityEngine;
using MetaFiz;
using Talbedex;

public class StatsMenu : MenuBaseSingleton<StatsMenu> {
	public override string PrefabPath { get { return "StatsMenu"; } }
	
	UIGrid _grid;

	UIDraggablePanel _dragPanel;

	InstancePool<StatsLineItem> _lineItemPool = new InstancePool<StatsLineItem>();

	/// <summary>
	/// Grows the panel's clip height by difference and moves the grid up by half of it; for
	/// example, a difference of 100 adds 100 to clipRange.w and 50 to the grid's y.
	/// </summary>
	public override void AdjustForVariableHeight(float difference) {
		Vector4 clipRange = _dragPanel.Panel.clipRange;
		clipRange.w += difference;
		_dragPanel.Panel.clipRange = clipRange;

		Vector3 localPos = _grid.transform.localPosition;
		localPos.y += difference * 0.5f;
		_grid.transform.localPosition = localPos;
	}
	
	Color _highlightColor;
	
	Color _highlightColorAlt;
	
	/// <summary>
	/// Flips after every AddItem, so the rows alternate between the two highlight colours, starting
	/// with _highlightColor.
	/// </summary>
	bool _useAltHighlight;
	public override void Init() {
		base.Init();
		_grid = PrefabGo.transform.Find("Scrollview/UIGrid").GetComponent<UIGrid>();
		_dragPanel = PrefabGo.transform.Find("Scrollview").GetComponent<UIDraggablePanel>();
		_highlightColor = NGUITools.ParseColor("eaeaea");
		_highlightColorAlt = NGUITools.ParseColor("ecf9b6");

		// Rows are created once here in this order, and each getter runs only when a row updates,
		// so values are always read live rather than captured at Init.
		AddItem ("Played Time", GetPlayedTime);
		AddItem ("Overall Profit", GetTotalProfit);
		AddItem ("Highest Batch Quality", GetHighestQuality);
		AddItem ("Batches Brewed", GetNumBatchesBrewed);
		AddItem ("Units Sold", GetNumUnitsSold);
		AddItem ("Recipes Unlocked", () => { return MetaRecipeManager.Instance.VisibleData.Count (x => !x.Locked).ToString (); });
		AddItem ("Marketplaces Unlocked", GetMarketplacesUnlocked);
		AddItem ("Employees Discovered", () => { return MetaEmployeeManager.Instance.Data.Count (x => x.hireable && x.Visible).ToString (); });
		AddItem ("Mice Caught", () => { return FizMain.User.miceCaught.ToString (); });

		NGUITools.SetActive (PrefabGo, false);
	}

	/// <summary>
	/// Adds the two marketplaces fetched by id 32 and 48 to a loop count that takes every unlocked
	/// marketplace except kBackersBarId and those with a parent (parentMarketplaceId other than
	/// -1).
	/// </summary>
	public string GetMarketplacesUnlocked() {
		int count = 0;


		if (!MetaMarketplaceManager.Instance.Get(32).Locked) {
			count++;
		}

		if (!MetaMarketplaceManager.Instance.Get(48).Locked) {
			count++;
		}

		foreach (MetaMarketplace market in MetaMarketplaceManager.Instance.Data) {
			if (!market.Locked && market.id != MetaMarketplaceManager.kBackersBarId && market.parentMarketplaceId == -1) {
				count++;
			}
		}
		return count.ToString();
	}

	public string GetPlayedTime() {

		// Fractional seconds are floored, and days are folded into the hour count: 90061 seconds
		// gives h = 25, printed as "25 hours 1 minute 1 second".
		TimeSpan ts = new TimeSpan(0,0,Mathf.FloorToInt(FizMain.User.timePlayedSeconds));

		int h = ts.Days*24+ts.Hours;
		string hStr = "hours";
		if (h == 1) {
			hStr = "hour";
		}
		string mStr = "minutes";
		if (ts.Minutes == 1) {
			mStr = "minute";
		}
		string sStr = "seconds";
		if (ts.Seconds == 1) {
			sStr = "second";
		}
		
		return string.Format("{0} {3} {1} {4} {2} {5}", h, ts.Minutes, ts.Seconds,hStr,mStr,sStr);
	}

	public string GetTotalProfit() {
		float totalProfit = 0;
		foreach(MetaBeerBatch batch in MetaBeerBatchManager.Instance.Data) {
			totalProfit += batch.GetProfit();
		}
		
		return string.Format("[ffffff]`[-]{0:F0}", totalProfit);	
	}

	public string GetHighestQuality() {
		return (MetaBeerBatchManager.Instance.HighestQualityBatch != null) ? MetaBeerBatchManager.Instance.HighestQualityBatch.quality.ToString() : "0";
	}
	
	public string GetNumBatchesBrewed() {
		// Only batches whose Name ends in the character 'A' are counted.
		return string.Format("{0}", MetaBeerBatchManager.Instance.Data.Count(x=>x.Name[x.Name.Length-1] == 'A') );	
	}
	
	public string GetNumUnitsSold() {
		int totalSold = 0;
		foreach(MetaBeerBatch batch in MetaBeerBatchManager.Instance.Data) {
			totalSold += batch.GetUnitsSold();
		}
		
		return string.Format("{0}", totalSold);	
	}
	
	/// <summary>
	/// Takes a row from the pool, parents it to the grid and gives it the current alternating
	/// colour.
	/// </summary>
	private void AddItem(string name, Func<string> getValue) {
		StatsLineItem item = _lineItemPool.GetItem();
		item.Init(_grid.transform, name, getValue, _useAltHighlight ? _highlightColorAlt : _highlightColor);
		_useAltHighlight = !_useAltHighlight;
	}
	
	public override void Show (EAnimationStyle style) {
		base.Show(style);
		ScrollingBackgroundMenu.Instance.SetTint("959e8d");
		TopBarMenu.Instance.TitleText = "Stats";
		// Fills every row at once so they are not blank before the first per-frame update.
		Update();
		FizMain.Instance.onUpdate += Update;
	}
	
	public override void Hide (EAnimationStyle style) {
		base.Hide(style);
		FizMain.Instance.onUpdate -= Update;
	}
	
	public void Update() {
		_lineItemPool.ForEach(x=>x.UpdateValue());
	}
}
