/*
 * Runs the end-of-game modal as two panels behind one button. Show records the month count at
 * completion, disables and locks the game clock, and fills six stats. It also plays a rising
 * sequence of four sounds and changes the scrolling background speed. The first press swaps to the
 * second panel and replays the intro animation. The second press reverses it, hides after 0.25s
 * and starts the credits. When the credits finish, saving is re-enabled, the player data is marked
 * dirty and the game exits. Hide resets the panel flag, so the next Show starts on the first
 * panel.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;

public class GameOverModal : ModalBase
{
	public static GameOverModal Instance { get { return Singleton<GameOverModal>.Instance; } }
	protected override string PathPrefix { get { return "Prefabs/Modals/"; } }
	public override string PrefabPath { get { return "GameOverModal"; } }

	private Transform _part1;
	private Transform _part2;
	private UILabel _statAmountLabel;
	private GameObject _button;
	private UILabel _buttonLabel;

	private const string kAnimationName = "TutorialTextIn";
	/// <summary>
	/// Picks which panel is visible and the button label, "Next" for the first and "Okay" for the
	/// second.
	/// </summary>
	private bool _part1Active = true;

	////Start
	private GameOverModal() {}

	public override void Init()
	{
		base.Init();
		_part1 = PrefabGo.transform.Find("Part1");
		_part2 = PrefabGo.transform.Find("Part2");
		_statAmountLabel = _part1.Find("amountsLabel").GetComponent<UILabel>();
		_button = PrefabGo.transform.Find("Button").gameObject;
		_buttonLabel = _button.transform.Find("Label").GetComponent<UILabel>();
		UIEventListener.Get(_button).onClick += ButtonClicked;
	}

	public override void Show(EAnimationStyle style = EAnimationStyle.Default)
	{
		base.Show(style);
		ShowAnimation();

		//Update month stat and pause clock so that game isn't 'last played ...'
		FizMain.User.monthsAtCompletion = FizMain.User.GetMonths();
		FizMain.Instance.GameClockEnabled = false;
		FizMain.Instance.GameClockEnabledLocked = true;

		// One value per line in this order: played time, in-game date, total profit, units sold,
		// highest quality and batches brewed.
		_statAmountLabel.text = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}",
			StatsMenu.Instance.GetPlayedTime(),
			Utils.GetPrettyDateString(FizMain.User.GetMonths()),
			StatsMenu.Instance.GetTotalProfit(),
			StatsMenu.Instance.GetNumUnitsSold(),
			StatsMenu.Instance.GetHighestQuality(),
			StatsMenu.Instance.GetNumBatchesBrewed());


		// The same sound is scheduled at 0, 0.25, 0.45 and 0.6 seconds, with its second argument
		// rising from 0.5 to 1.5.
		Utils.CallLater(delegate()
		{
			Audio.Instance.PlaySfx("notification_2", 0.5f);
		}, 0.0f);
		Utils.CallLater(delegate()
		{
			Audio.Instance.PlaySfx("notification_2", 0.75f);
		}, 0.25f);
		Utils.CallLater(delegate()
		{
			Audio.Instance.PlaySfx("notification_2", 1f);
		}, 0.45f);
		Utils.CallLater(delegate()
		{
			Audio.Instance.PlaySfx("notification_2", 1.5f);
		}, .6f);

		ScrollingBackgroundMenu.Instance.SetScrollComponentSpeed(0.0f, 64f);
	}

	public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
	{
		base.Hide(style);
		_part1Active = true;
	}

	////Internal
	void ShowAnimation()
	{
		NGUITools.SetActive(_part1.gameObject, _part1Active);
		NGUITools.SetActive(_part2.gameObject, !_part1Active);
		_buttonLabel.text = _part1Active ? "Next" : "Okay";

		// Scale is zeroed before every play, so both the first show and the panel swap start the
		// animation from the same collapsed state.
		PrefabGo.transform.localScale = Vector3.zero;
		ActiveAnimation.Play(PrefabGo.animation, kAnimationName, AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	void ButtonClicked(GameObject go)
	{
		if (_part1Active)
		{
			_part1Active = false;
			ShowAnimation();
		}
		else
		{
			ActiveAnimation.Play(PrefabGo.animation, kAnimationName, AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
			// The hide is delayed 0.25s so the reverse animation can play out first.
			Utils.CallLater(delegate()
			{
				Hide();
			}, 0.25f);

			CreditsMenu.Instance.Begin();
			// The exit handler is added each time this branch runs, and the game exits only after
			// the credits scroller finishes.
			CreditsMenu.Instance.Scroller.onFinish += delegate()
			{
				Talbedex.SaveManager.Instance.SaveEnabled = true;
				MetaPlayerManager.Instance.Dirty = true;
				FizMain.Instance.ExitGame();
			};
		}
	}
}
