/*
 * Shows a splash sprite over a background that is first cleared, then tinted over half a second.
 * After that half second the sprite fades to transparent over one second and the menu hides
 * itself. Hiding switches to the title screen.
 */
using Talbedex;
using UnityEngine;

public class SplashScreenMenu : MenuBaseSingleton<SplashScreenMenu>
{
  private GameObject _sprite;

  public override string PrefabPath
  {
    get { return "SplashScreenMenu"; }
  } // PrefabPath

  public override void Init()
  {
    base.Init();
    _sprite = PrefabGo.transform.Find("sprite").gameObject;
  } // Init

  public override void Show(EAnimationStyle style)
  {
    // Clearing before base.Show makes the half-second tint start from transparent.
    ScrollingBackgroundMenu.Instance.SetClear();
    base.Show(style);
    ScrollingBackgroundMenu.Instance.SetTint("00d1ff", 0.5f);

    Utils.CallLater(() =>
    {
      var t = TweenColor.Begin(_sprite, 1f, new Color(1f, 1f, 1f, 0f));
      t.onFinished += Hide;
    }, 0.5f);
  } // Show

  public override void Hide(Talbedex.EAnimationStyle style)
  {
    base.Hide(style);
    UIManager.Instance.ChangeMenu(TitleScreenMenu.Instance, EAnimationStyle.Left, EAnimationStyle.Right, false);
  } // Hide
} // SplashScreenMenu
