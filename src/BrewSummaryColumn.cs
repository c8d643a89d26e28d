/*
 * One column of the brew summary, showing a job's worker sprite, four attribute values and a
 * quality figure. The worker overload looks up the employee; if there is none, it calls the
 * detailed overload with an empty sprite name and -1 values. That overload greys the attributes
 * the job does not use. It then shows a question mark in place of a missing sprite and "?" in
 * place of the stats. DisplayForBrewMenuReview changes the layout and hides quality for later
 * Populate calls.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;

public class BrewSummaryColumn
{
	public GameObject go;
	private UILabel _jobLabel;
	private UILabel _intelligenceLabel;
	private UILabel _dexterityLabel;
	private UILabel _patienceLabel;
	private UILabel _ingenuityLabel;
	private UILabel _qualityLabel;
	private UISprite _highlight1;
	private UISprite _highlight2;
	private UISprite _character;
	private UISprite _questionMark;
	private bool _brewMenuReview;

	public BrewSummaryColumn(Transform parent)
	{
		go = Talbedex.Utils.InstantiateGameObject("Prefabs/Components/BrewSummaryColumn", parent);
		_jobLabel = go.transform.Find("JobLabel").GetComponent<UILabel>();
		_intelligenceLabel = go.transform.Find("Intelligence").GetComponent<UILabel>();
		_dexterityLabel = go.transform.Find("Dexterity").GetComponent<UILabel>();
		_patienceLabel = go.transform.Find("Patience").GetComponent<UILabel>();
		_ingenuityLabel = go.transform.Find("Ingenuity").GetComponent<UILabel>();
		// The quality value is shown in the child named "Weeks".
		_qualityLabel = go.transform.Find("Weeks").GetComponent<UILabel>();
		_highlight1 = go.transform.Find("highlight1").GetComponent<UISprite>();
		_highlight2 = go.transform.Find("highlight2").GetComponent<UISprite>();
		_character = go.transform.Find("Character").GetComponent<UISprite>();
		_questionMark = go.transform.Find("QuestionMark").GetComponent<UISprite>();
	}

	public UISprite CharacterSprite { get { return _character; } }

	public void DisplayForBrewMenuReview()
	{
		_brewMenuReview = true;
		// Review mode stretches the first highlight to a height of 300.
		_highlight1.transform.SetLocalScaleY(300);
	}
	
	public bool UseAlternateHighlight
	{
		set
		{
			if(value)
			{
				HighlightColor = NGUITools.ParseColor("ecf9b6", 0);
			}
			else
			{
				HighlightColor = NGUITools.ParseColor("ebebeb", 0);
			}
		}
	}
	
	public Color HighlightColor
	{
		// Both highlight sprites always share one colour.
		set { _highlight1.color = _highlight2.color = value; }
	}
	
	public void Populate(EBatchState job, float weeks, float xp, BatchWorker worker)
	{
		var emp = MetaEmployeeManager.Instance.Get(worker.metaEmployeeId);
		if (emp == null)
		{
			// An empty sprite name and intel of -1 are the markers that select the question-mark
			// and "?" display below.
			Populate(job, string.Empty, -1, -1, -1, -1, 0f, 0f);
			return;
		}

		Populate(job, MetaEmployeeExtensions.GetOutfit(emp).StillFrameName, worker.attributes.intelligence, worker.attributes.dexterity, worker.attributes.patience, worker.attributes.ingenuity, worker.quality, xp);
	}

	public void Populate(EBatchState job, string spriteName, int intel, int dex, int pat, int ing, float quality, float xp)
	{
		// Each job greys the attributes it does not use: Cleaning greys intelligence and
		// dexterity, Mashing / Boiling greys patience, Fermenting greys dexterity, and Packaging
		// greys intelligence and patience. Any other job leaves the label styles unchanged.
		switch(job)
		{
			case EBatchState.Cleaning:
				_jobLabel.text = "Cleaning";
				_intelligenceLabel.effectStyle = UILabel.Effect.None;
				_intelligenceLabel.color = Color.gray;
				_dexterityLabel.effectStyle = UILabel.Effect.None;
				_dexterityLabel.color = Color.gray;
				break;
			case EBatchState.MashingBoiling:
				_jobLabel.text = "Mashing / Boiling";
				_patienceLabel.effectStyle = UILabel.Effect.None;
				_patienceLabel.color = Color.gray;
				break;
			case EBatchState.Fermenting:
				_jobLabel.text = "Fermenting";
				_dexterityLabel.effectStyle = UILabel.Effect.None;
				_dexterityLabel.color = Color.gray;
				break;
			case EBatchState.Packaging:
				_jobLabel.text = "Packaging";
				_intelligenceLabel.effectStyle = UILabel.Effect.None;
				_intelligenceLabel.color = Color.gray;
				_patienceLabel.effectStyle = UILabel.Effect.None;
				_patienceLabel.color = Color.gray;
				break;
		}
	
		if(string.IsNullOrEmpty(spriteName))
		{
			_questionMark.enabled = true;
			_character.enabled = false;
		}
		else
		{
			_questionMark.enabled = false;
			_character.enabled = true;
			_character.spriteName = spriteName;
			_character.ScaleAbsolute(2f);
		}
	
		// Only intel is checked for the -1 marker; the other three values are assumed to match it.
		if(intel == -1)
		{
			_intelligenceLabel.text = "?";
			_dexterityLabel.text = "?";
			_patienceLabel.text = "?";
			_ingenuityLabel.text = "?";
			_qualityLabel.text = string.Empty;
		}
		else
		{
			_intelligenceLabel.text = string.Format("{0}", intel);
			_dexterityLabel.text = string.Format("{0}", dex);
			_patienceLabel.text = string.Format("{0}", pat);
			_ingenuityLabel.text = string.Format("{0}", ing);
			// F0 rounds quality, so 7.6 shows as 8; in review mode the field stays empty.
			_qualityLabel.text = _brewMenuReview ? string.Empty : string.Format("{0:F0}", quality);
		}
	}
}
