/*
 * Shows one text banner at a time. The banner is built from a prefab loaded once in the private
 * constructor and reached through the singleton Instance. A Show that arrives while a banner is
 * visible or the banner is disabled is stored as a closure in a first-in, first-out queue. Hide,
 * the X button and setting Enabled to true each pull the next entry through ProcessQueue. Every
 * shown banner schedules its own hide after its duration plus the animation time, and that hide
 * only acts if the label still shows the same text.
 */
using System.Collections.Generic;
using System.Linq;
using Talbedex;

public class NotificationBanner
{
  private const string kInAnimationName = "NotificationBannerIn";

  private const string kInAnimationNameTop = "NotificationBannerInTop";

  public const float kDefaultShowDuration = 2.6f;

  private const float kAnimationDuration = 0.3f;

  private UILabel _label;

  private System.Action _onClick;

  private UIAnchor _anchor;

  private bool _skipNextShowAnimation;

  private UnityEngine.GameObject _wrapper;

  private UnityEngine.GameObject _x;

  private UnityEngine.GameObject _prefabGo;

  /// <summary>
  /// Each entry is a deferred Show call with its arguments captured; ProcessQueue runs them oldest
  /// first.
  /// </summary>
  private List<System.Action> _queue = new List<System.Action>();

  private bool _enabled;

  private NotificationBanner()
  {
    _prefabGo = Utils.InstantiateGameObject("Prefabs/Menus/NotificationBanner");
    _wrapper = _prefabGo.transform.Find("Wrapper").gameObject;
    _label = _wrapper.transform.Find("Label").GetComponent<UILabel>();
    _x = _wrapper.transform.Find("X").gameObject;
    _anchor = _prefabGo.GetComponent<UIAnchor>();

    UIEventListener.Get(_x).onClick += OnXClicked;
    UIEventListener.Get(_wrapper).onClick += OnClicked;

    // Setting Enabled here runs ProcessQueue on the still-empty queue; the prefab then stays
    // inactive until the first Show activates it.
    Visible = false;
    Enabled = true;
    NGUITools.SetActive(_prefabGo, false);
  } // ctor

  public static NotificationBanner Instance
  {
    get { return Singleton<NotificationBanner>.Instance; }
  } // Instance

  public bool Visible { get; private set; }

  public UnityEngine.GameObject PrefabGo
  {
    get { return _prefabGo; }
  } // PrefabGo

  public bool Enabled
  {
    get { return _enabled; }

    set
    {
      // Setting true, even when already true, runs one queued banner at once. While false, Hide
      // does not schedule the next banner.
      _enabled = value;

      if (_enabled)
      {
        ProcessQueue();
      } // if
    }
  } // Enabled

  private void OnClicked(UnityEngine.GameObject go)
  {
    if (Visible)
    {
      if (_onClick != null)
      {
        _onClick();
      } // if
    } // if
  } // OnClicked

  private string AnimationName
  {
    get { return OptionsManager.Instance.notificationsOnBottom ? kInAnimationName : kInAnimationNameTop; }
  } // AnimationName

  public void Show(string text, System.Action onClick)
  {
    Show(text, kDefaultShowDuration, onClick, string.Empty);
  } // Show

  public void Show(string text)
  {
    Show(text, kDefaultShowDuration, null, string.Empty);
  } // Show

  public void Show(string text, System.Action onClick, string sfx)
  {
    Show(text, kDefaultShowDuration, onClick, sfx);
  } // Show

  public void Show(string text, float duration, System.Action onClick)
  {
    Show(text, duration, onClick, string.Empty);
  } // Show

  public void Show(string text, float duration, System.Action onClick, string sfx)
  {
    // While busy or disabled, the whole call is captured and retried later, so nothing is shown
    // and no sound plays now.
    if (Visible || !Enabled)
    {
      _queue.Add(() => Show(text, duration, onClick, sfx));
      return;
    } // if

    NGUITools.SetActive(_prefabGo, true);
    // The side is read on every Show, so changing the option affects the next banner.
    _anchor.side = OptionsManager.Instance.notificationsOnBottom ? UIAnchor.Side.Bottom : UIAnchor.Side.Top;
    _anchor.ForceUpdate();

    _onClick = onClick;
    _label.text = text;
    Utils.ShrinkLabelToFit(_label);
    // Only the X button sets this flag, so a banner replacing a dismissed one appears in place
    // without replaying the slide-in; it is reset just below.
    if (!_skipNextShowAnimation)
    {
      ActiveAnimation.Play(_wrapper.animation, AnimationName, AnimationOrTween.Direction.Forward,
        AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
    } // if

    if (!string.IsNullOrEmpty(sfx))
    {
      Audio.Instance.PlaySfx(sfx);
    } // if

    _skipNextShowAnimation = false;
    // With the default duration the check runs 2.6 + 0.3 = 2.9 seconds later. Comparing the label
    // text keeps it from hiding a different banner that has since replaced this one.
    Utils.CallLater(() => HideIfStillActive(text), duration + kAnimationDuration);
    Visible = true;
  } // Show

  public void HideIfStillActive(string text)
  {
    if (_label.text == text)
    {
      Hide();
    } // if
  } // HideIfStillActive

  public void Hide()
  {
    if (!Visible)
    {
      return; // could be called multiple because of the 3 different ways we hide this thing
    } // if

    // While a TipModal is visible, the hide is retried every second instead of animating away.
    if (TipModal.Instance.Visible)
    {
      Utils.CallLater(() => Hide(), 1f);
      return;
    } // if

    ActiveAnimation.Play(_wrapper.animation, AnimationName, AnimationOrTween.Direction.Reverse,
      AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
    Visible = false;

    if (Enabled)
    {
      // The next queued banner waits 0.3 seconds for the reverse animation; when disabled, the
      // queue waits for Enabled to be set true.
      Utils.CallLater(() => ProcessQueue(), kAnimationDuration);
    } // if
  } // Hide

  private void OnXClicked(UnityEngine.GameObject go)
  {
    // Clearing Visible lets the next queued Show run at once, without animation, rather than
    // re-queue itself. If the queue is empty, the flags are restored so Hide passes its Visible
    // check and plays the reverse animation.
    Visible = false;
    _skipNextShowAnimation = true;
    if (!ProcessQueue())
    {
      _skipNextShowAnimation = false;
      Visible = true;
      Hide();
    } // if
  } // OnXClicked

  public bool ProcessQueue()
  {
    // Runs at most one entry and returns whether one ran. A queued Show that finds the banner busy
    // again adds itself back at the end.
    if (_queue.Any())
    {
      var first = _queue[0];
      _queue.RemoveAt(0);
      first();
      return true;
    } // if

    return false;
  } // ProcessQueue

  public void ClearQueue()
  {
    _queue.Clear();
  } // ClearQueue

  /// <summary>
  /// Empties the queue, clears the label and moves the banner far off screen. It sets Visible false
  /// without any animation and disables the banner, so later Show calls only queue until Enabled is
  /// set true.
  /// </summary>
  public void CancelShowing()
  {
    ClearQueue();
    _label.text = string.Empty;
    _prefabGo.transform.localPosition = new UnityEngine.Vector3(-10000, -10000, 0);
    Enabled = false;
    Visible = false;
  } // CancelShowing
} // NotificationBanner
