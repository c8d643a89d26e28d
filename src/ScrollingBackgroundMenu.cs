/*
 * Draws the full-screen background behind menus, either as two tiled scrolling sprites or, in
 * scrim-only mode, as one scrim sprite. Switching sprites copies the current one into the buffer
 * sprite and fades the new one in by raising its alpha in Update, which Init hooks to the game
 * loop. Tints and fades use colour tweens that, when done, toggle the character container panel:
 * off when the background is fully opaque, on otherwise. Hide turns the panel back on.
 */
using Talbedex;
using UnityEngine;

public class ScrollingBackgroundMenu : MenuBaseSingleton<ScrollingBackgroundMenu>
{
  public const float kDefaultFadeTime = 1f;

  private UITiledSprite _activeSprite;

  private UITiledSprite _bufferSprite;

  private InfiniteScroll _scrollComponent;

  private UISprite _scrim;

  private bool _doFade;

  private float _fadeTime = kDefaultFadeTime;

  /// <summary>
  /// The last tint requested, stored even in scrim-only mode, and reapplied instantly when
  /// scrim-only mode is turned off.
  /// </summary>
  private Color _lastColor;

  private bool _scrimOnly;

  public ScrollingBackgroundMenu()
  {
  } // ctor

  public bool ScrimOnly
  {
    get
    {
      return _scrimOnly;
    } // get

    set
    {
      var wasActive = PrefabGo.active;
      if (_scrimOnly != value && !value)
      {
        SetTint(_lastColor, 0f);
      } // if

      // SetTint above calls Show, so a background that was inactive before the change is hidden
      // again.
      if (!wasActive)
      {
        Hide();
      } // if

      _scrimOnly = value;

      _bufferSprite.enabled = _activeSprite.enabled = _scrollComponent.enabled = !value;
      _scrim.enabled = value;
    } // set
  } // ScrimOnly

  public override string PrefabPath
  {
    get { return "ScrollingBackground"; }
  } // PrefabPath

  public override void Init()
  {
    base.Init();
    SkipAnalytics = true;

    _scrollComponent = PrefabGo.transform.Find("Panel").GetComponent<InfiniteScroll>();
    _scrim = PrefabGo.transform.Find("Panel/Scrim").GetComponent<UISprite>();
    _activeSprite = PrefabGo.transform.Find("Panel/ActiveSprite").GetComponent<UITiledSprite>();
    _bufferSprite = PrefabGo.transform.Find("Panel/BufferSprite").GetComponent<UITiledSprite>();

    FizMain.Instance.onUpdate += Update;

    _scrimOnly = false;
  } // Init

  public void SetScrollComponentSpeed(float x, float y)
  {
    _scrollComponent.speed.x = x;
    _scrollComponent.speed.y = y;
  } // SetScrollComponentSpeed

  public void SetSprite(string name)
  {
    SetSprite(name, kDefaultFadeTime);
  } // SetSprite

  public void SetSprite(string name, float time)
  {
    if (ScrimOnly)
    {
      return;
    } // if

    // The buffer takes the old sprite and colour and stays visible underneath while the active
    // sprite restarts at white with alpha 0.
    _bufferSprite.sprite = _activeSprite.sprite;
    _bufferSprite.enabled = true;
    _bufferSprite.color = _activeSprite.color;

    _activeSprite.color = Color.white;
    _activeSprite.alpha = 0f;
    _activeSprite.spriteName = name;
    _fadeTime = time;
    _doFade = true;
  } // SetSprite

  public void FadeBlackThenClear(float time, System.Action act)
  {
    TweenColor.Begin(_activeSprite.gameObject, time, Color.black);
    Utils.CallLater(() =>
    {
      if (act != null)
      {
        act();
      }

      FadeClear(time);
    }, time);
  } // FadeBlackThenClear

  public void FadeClear(float time)
  {
    if (ScrimOnly)
    {
      Hide();
      return;
    } // if

    CharacterBase.CharacterContainerUIPanel.enabled = true;
    _bufferSprite.color = Color.clear;

    // Hide runs when the tween completes, which turns the character panel on again.
    var t = TweenColor.Begin(_activeSprite.gameObject, time, Color.clear);
    t.onFinished = Hide;
  } // FadeClear

  public void SetClear()
  {
    _activeSprite.color = Color.clear;
    _bufferSprite.color = Color.clear;
  } // SetClear

  public void SetTint(string hex)
  {
    SetTint(hex, kDefaultFadeTime);
  } // SetTint

  public void SetTint(string hex, float time)
  {
    SetTint(NGUITools.ParseColor(hex), time);
  } // SetTint

  public void SetTint(Color color, float time)
  {
    _lastColor = color;
    // Show runs before the scrim-only check, so any tint request makes the background visible. A
    // time of 0 or less applies the colour at once and calls OnFinished directly.
    Show();
    if (ScrimOnly)
    {
      return;
    } // if

    if (time > 0f)
    {
      var t = TweenColor.Begin(_activeSprite.gameObject, time, color);
      t.onFinished = OnFinished;
    }
    else
    {
      _activeSprite.color = color;
      OnFinished();
    } // if
  } // SetTint

  private void OnFinished()
  {
    if (Mathf.Approximately(_activeSprite.alpha, 1f))
    {
      CharacterBase.CharacterContainerUIPanel.enabled = false;
    }
    else
    {
      CharacterBase.CharacterContainerUIPanel.enabled = true;
    } // if
  } // OnFinished

  public override void Hide(EAnimationStyle style)
  {
    base.Hide(style);
    CharacterBase.CharacterContainerUIPanel.enabled = true;
  } // Hide

  private void Update()
  {
    if (ScrimOnly)
    {
      return;
    } // if

    if (_doFade)
    {
      if (_activeSprite.alpha < 1f)
      {
        // Alpha rises by deltaTime / fadeTime per frame. With fadeTime 1 at 60 frames per second,
        // it grows about 0.0167 each frame and reaches 1 in roughly a second. It is then clamped
        // to 1 and the buffer sprite is disabled.
        var delta = (1f / _fadeTime) * Time.deltaTime;
        _activeSprite.alpha += delta;
      }
      else
      {
        _doFade = false;
        _activeSprite.alpha = 1f;
        _bufferSprite.enabled = false;
      }
    } // if
  } // Update
} // ScrollingBackgroundMenu
