/*
 * Shows one competitor's style name, markup and researched low, average and high quality in a
 * pooled row built from a prefab. Populate fills the labels and shows the row only while the
 * marketplace menu is the current menu. Passing null hides the row and marks it free, which is how
 * Release returns it to the pool.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;

public class MarketplaceCompetitorListItem : IPoolable
{
	public MarketplaceCompetitorListItem()
	{
		go = Talbedex.Utils.InstantiateGameObject("Prefabs/Components/MarketplaceCompetitorListItem");
		_nameLabel = go.transform.Find("NameLabel").GetComponent<UILabel>();
		_markupLabel = go.transform.Find("MarkupLabel").GetComponent<UILabel>();
		_lowLabel = go.transform.Find("lowLabel").GetComponent<UILabel>();
		_averageLabel = go.transform.Find("avgLabel").GetComponent<UILabel>();
		_highLabel = go.transform.Find("highLabel").GetComponent<UILabel>();
	}
	
	public GameObject go;
	private UILabel _nameLabel;
	private UILabel _markupLabel;
	private UILabel _lowLabel;
	private UILabel _averageLabel;
	private UILabel _highLabel;
	
	public MarketplaceCompetitorBatch Competitor { get; private set; }
	
	public void Populate(MarketplaceCompetitorBatch competitor, Transform parent)
	{
		this.Competitor = competitor;
		go.transform.parent = parent;
		// The row is visible only with data and while the marketplace menu is open; with null it
		// is hidden and the labels keep their old text.
		NGUITools.SetActive(go, competitor != null && (UIManager.Instance.CurrentMenu == MarketplaceMenu.Instance));
		if (competitor == null) return;

		MetaStyle style = MetaStyleManager.Instance.Get(competitor.styleId);
		_nameLabel.text = style != null ? style.Name : "Unknown";
		// Markup shows one decimal, so 2.37 reads as 2.4, while the qualities round to whole
		// numbers.
		_markupLabel.text = string.Format("Markup: {0:F1}", competitor.markup);
		_lowLabel.text = string.Format("Low: {0:F0}", competitor.researchMinQuality);
		_averageLabel.text = string.Format("Avg: {0:F0}", competitor.researchAvgQuality);
		_highLabel.text = string.Format("High: {0:F0}", competitor.researchMaxQuality);
	}
	
	#region IPoolable
	
	public bool Available
	{
		get { return Competitor == null; }
	}

	public void Release()
	{
		Populate(null, null);
	}
	
	#endregion
}
