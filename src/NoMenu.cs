/*
 * Acts as the menu for when no menu is on screen. Showing it enables the pause indicator, fades
 * the scrolling background clear, runs onNextShow if set, and hides the back button. It also stops
 * the game clock while the tutorial has not begun or is at its ClickMenu step. Hiding it turns the
 * indicator off and shows the back button again.
 */
using System;
using Talbedex;

public class NoMenu : MenuBaseSingleton<NoMenu>
{
  public Action onNextShow;

  public override string PrefabPath
  {
    get
    {
      Log.Error("Something is attempting access NoMenu PrefabPath");
      return string.Empty;
    }
  } // PrefabPath

  public override void Init()
  {
  } // Init

  public override void Show(EAnimationStyle style)
  {
    // we want to keep this guy invisible
    PauseIndicator.Instance.Enabled = true;
    // A one-second fade; in scrim-only mode FadeClear just hides the background.
    ScrollingBackgroundMenu.Instance.FadeClear(1f);
    if (onNextShow != null)
    {
      // Invoked on every Show while the field is set, since nothing here clears it.
      onNextShow();
    } // if

    TopBarMenu.Instance.BackButtonVisible = false;
    if (FizMain.User.tutorialStep == MetaFiz.ETutorialStep.NotBegun || FizMain.User.tutorialStep == MetaFiz.ETutorialStep.ClickMenu)
    {
      FizMain.Instance.GameClockEnabled = false;
    } // if
  } // Show

  public override void Hide(EAnimationStyle style)
  {
    PauseIndicator.Instance.Enabled = false;
    TopBarMenu.Instance.BackButtonVisible = true;
  } // Hide

  public override void GoBack()
  {
  } // GoBack
} // NoMenu
