/*
 * Lists the visible challenges in a scrollable table, loaded from the EquipmentMenu prefab. Show
 * sets the background tint and title, shows the challenges tip and rebuilds the list. PopulateList
 * returns every pooled row, sorts the challenges, fills one row per challenge, lays out the table,
 * and a frame later adds a collider so dragging works in empty space. UpdateListItems refreshes
 * rows without rebuilding.
 */
using System.Linq;
using Talbedex;
using UnityEngine;
using MetaFiz;

public class ChallengesMenu : MenuBaseSingleton<ChallengesMenu>
{
	private UITable _table;
	private UIDraggablePanel _dragPanel;
	private UILabel _centerLabel;
	private InstancePool<ChallengeListItem> _itemPool;

	public ChallengesMenu()
	{
	}

	public override string PrefabPath {
		get { return "EquipmentMenu"; }
	}

	public override void Init() {
		base.Init();
		_dragPanel  = PrefabGo.transform.Find("Scrollview").GetComponent<UIDraggablePanel>();
		_table      = _dragPanel.transform.Find("Table").GetComponent<UITable>();
		_centerLabel = PrefabGo.transform.Find("CenterLabel").GetComponent<UILabel>();
		_itemPool = new InstancePool<ChallengeListItem>();
		PrefabGo.name = "ChallengesMenu";
	}
	
	public void ResetScrollviewPositions() {
		_dragPanel.SetDragAmountAlt(0f, 0f, false);
	}

	public override void AdjustForVariableHeight(float difference) {
		// The clip height grows by the difference while the table moves by half of it. Because the
		// clip region is centred, this keeps the table in line with the clip's edge.
		var clip = _dragPanel.Panel.clipRange;
		clip.w += difference;
		_dragPanel.Panel.clipRange = clip;
		var tablePos = _table.transform.localPosition;
		tablePos.y += difference * .5f;
		_table.transform.localPosition = tablePos;
	}

	public override void Show(EAnimationStyle style) {
		base.Show(style);
		ScrollingBackgroundMenu.Instance.SetTint("6b6b6b");
		TopBarMenu.Instance.TitleText = "Challenges";
		MetaTipManager.Instance.ShowTip("challenges");
		PopulateList();
	}

	public override void Hide(EAnimationStyle style) {
		base.Hide(style);
	}
	
	public void PopulateList()
	{
		// Every row goes back to the pool before refilling, so rows left over from an earlier list
		// are not shown twice.
		_itemPool.ReleaseAll();
		var challenges = MetaChallengeManager.Instance.VisibleData.ToList();
		challenges.Sort((x, y) => {
			// Comparing y to x puts the greater recommended value first; ties fall back to
			// ascending sortOrderZeroIsFirst, so two recommended challenges with orders 0 and 1
			// come in that order.
			var recommendedComp = y.recommended.CompareTo(x.recommended);
			return recommendedComp == 0 ? x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst) : recommendedComp;
		});
		_centerLabel.text = challenges.Any() ? string.Empty : "No Challenges available at this time.";
		_table.sorted = true;
		int i = 0;
		foreach(var challenge in challenges)
		{	
			var item = _itemPool.GetItem();
			item.Init(_table.transform, _table);
			item.Scrollview = _dragPanel;
			item.Populate(challenge);
			item.Update();
			// Three-digit zero-padded names such as ChallengeListItem007 keep the table's name
			// sort, turned on above, in the same order as the sorted list.
			item.go.name = string.Format("ChallengeListItem{0:D3}", i);
			++i;
		}
		_table.Reposition();

		// Delay for a frame to allow NGUI to process anchors and stuff
		// Add a one pixel widget collider so drag scrolling works in blank areas
		Utils.CallLater(() =>
		{
			var c = NGUITools.AddWidgetCollider(_table.gameObject);
			// A z of 1 pushes the collider behind the row widgets so it does not catch their taps.
			c.center = new Vector3(c.center.x, c.center.y, 1f);
		});
	}

	public void UpdateListItems()
	{
		_itemPool.ForEach(x => x.Update());
	}
}
