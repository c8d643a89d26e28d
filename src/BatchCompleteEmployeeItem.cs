/*
 * Animates one employee's XP bar after a batch finishes. Populate records the starting xp and
 * level, hooks Tween onto FizMain's per-frame onUpdate and draws the starting value right away.
 * Tween waits out the delay, then eases the shown xp from the start value to start plus gain over
 * kTweenTime and unhooks itself. SetXp turns an xp value into the bar fraction and picks the label
 * text. Reset and Populate both unhook Tween first, so a reused item is never driven by two
 * subscriptions.
 */
using MetaFiz;
using Talbedex;
using UnityEngine;

public class BatchCompleteEmployeeItem
{
	/// <summary>
	/// Length of the fill animation once the delay has passed; Tween divides by it to get the 0 to
	/// 1 progress.
	/// </summary>
	private const float kTweenTime = 1f;	// seconds

	public GameObject go;
	public MetaEmployee Employee { get; private set; }

	private UILabel _levelLabel;
	private UILabel _xpLabel;
	private GameObject _xpBarGo;
	private RecipePreviewBar _xpBar;
	/// <summary>
	/// Snapshot taken in Populate so the bar's range stays fixed to the starting level while the
	/// animation runs.
	/// </summary>
	private int _startLevel;
	private float _startXp;
	private float _xpToAdd;
	/// <summary>
	/// Counts only the time after the delay; it is clamped to kTweenTime on the last frame.
	/// </summary>
	private float _tweenTimeAccumulated;
	private float _delayTimeAccumulated;
	private float _delayTime;

	public BatchCompleteEmployeeItem(Transform parent, UILabel xpLabel)
	{
		// The xp label is passed in rather than found in this prefab, so SetXp writes text onto
		// the owning button's label.
		go = Utils.InstantiateGameObject("Prefabs/Components/BatchCompleteEmployeeItem", parent);
		_xpBarGo      = go.transform.Find("StatBarXp").gameObject;
		_levelLabel   = _xpBarGo.transform.Find("LevelText").GetComponent<UILabel>();
		_xpLabel      = xpLabel;
		_xpBar = new RecipePreviewBar(_xpBarGo);
		_xpBar.SetRange(0f, 0f, "ff00ff", "ff00ff");
	}

	public void Reset()
	{
		FizMain.Instance.onUpdate -= Tween;
		Employee = null;
		NGUITools.SetActive(go, false);
	}

	/// <summary>
	/// Static and public, so one flag is shared by every item: once any item plays the level-up
	/// sound and tip, the others skip both while it stays true.
	/// </summary>
	public static bool soundPlayed = false;
	
	public void Populate(int employeeId, float xpToGain, float delay)
	{
		FizMain.Instance.onUpdate -= Tween;
		Employee = MetaEmployeeManager.Instance.Get(employeeId);
		
		// An unknown id hides the item and leaves Tween unhooked.
		NGUITools.SetActive(go, Employee != null);
		if( Employee != null )
		{
			_levelLabel.text = string.Format("Level {0}", Employee.level);
			_startXp = Employee.xp;
			_startLevel = Employee.level;
			_xpToAdd = xpToGain;
			_tweenTimeAccumulated = 0f;
			_delayTimeAccumulated = 0f;
			_delayTime = delay;
			FizMain.Instance.onUpdate += Tween;
			SetXp(_startXp);
		}
	}

	private void SetXp(float val)
	{
		float xpNeeded = MetaEmployeeManager.XpRequiredForLevel(_startLevel + 1) - val;
		// Fraction of the way through the current level. With XpRequiredForLevel giving 100 for
		// this level and 250 for the next, val 175 leaves 75 needed out of a 150 span, so the bar
		// is 1 - 0.5 = 0.5.
		_xpBar.Value = 1f - (xpNeeded / (MetaEmployeeManager.XpRequiredForLevel(_startLevel + 1) - MetaEmployeeManager.XpRequiredForLevel(_startLevel)));
		
		// Unspent points also count as ready, so the bar fills even if the animated xp has not
		// reached the threshold.
		if( xpNeeded <= 0f || Employee.pointsToSpend > 0 )
		{
			_xpBar.Value = 1f;
			_xpLabel.text = "Tap to Level Up";
			_levelLabel.text = "LVL UP!";
			
			if (!soundPlayed) {
				// The sound starts after half a second and the tip after one second.
				Utils.CallLater (() => {
					Audio.Instance.PlaySfx ("notification_6", 1f, 0f, false, OptionsManager.Instance.sfxVolume*.8f);
				},.5f);
				soundPlayed = true;
				Utils.CallLater (() => {
					MetaTipManager.Instance.ShowTip("levelUp");
				},1.0f);
			}
		}
		else if (Employee.level >= 10*FizMain.User.playthru)
		{
			_xpBar.Value = 1f;
			_xpLabel.text = "Level Cap Reached";
			_levelLabel.text = "MAXED";
		}
		else
		{
			_xpLabel.text  = string.Format("{0:F0} XP to Level", xpNeeded);
			_levelLabel.text = string.Format("Level {0}", Employee.level);
		}
	}

	public void Tween()
	{
		_delayTimeAccumulated += Time.deltaTime;
		// Nothing moves until the summed frame time reaches the delay passed to Populate.
		if (_delayTimeAccumulated < _delayTime)
			return;
		
		_tweenTimeAccumulated += Time.deltaTime;
		if (_tweenTimeAccumulated >= kTweenTime)
		{
			_tweenTimeAccumulated = kTweenTime;
			FizMain.Instance.onUpdate -= Tween;
		}
		// With no delay, after 0.5 s pct is 0.5 and the bar shows start xp plus half the gain.
		float pct = _tweenTimeAccumulated / kTweenTime;
		SetXp(_startXp + _xpToAdd * pct);
	}
}
