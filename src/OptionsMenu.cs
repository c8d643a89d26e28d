/*
 * Builds the options screen as a scrolling table of line items. Each item is tied by a getter and
 * a setter lambda to a field on OptionsManager. Some setters also push the change at once to
 * audio, the background, notifications or game speed. Rows alternate between two highlight colours
 * in the order they are added. Show refreshes every row from the current values, and Hide reports
 * each changed row to analytics and saves the options if any changed.
 */
using Talbedex;
using MetaFiz;
using UnityEngine;

public class OptionsMenu : MenuBaseSingleton<OptionsMenu>
{
  private UITable _table;

  private UIDraggablePanel _dragPanel;

  private InstancePool<OptionsLineItem> _lineItemPool = new InstancePool<OptionsLineItem>();

  private Color _highlightColor;

  private Color _highlightColorAlt;

  private bool _useAltHighlight;

  private OptionsLineItem _quickModeItem;

  public override string PrefabPath
  {
    get { return "OptionsMenu"; }
  } // PrefabPath

  public override void AdjustForVariableHeight(float difference)
  {
    // The clip rectangle grows by the full difference while the table moves up by half of it. With
    // difference 100, the clip is 100 taller and the table sits 50 higher, keeping it level with
    // the clip's top edge.
    var clip = _dragPanel.Panel.clipRange;
    clip.w += difference;
    _dragPanel.Panel.clipRange = clip;

    var pos = _table.transform.localPosition;
    pos.y += difference * 0.5f;
    _table.transform.localPosition = pos;
  } // AdjustForVariableHeight

  public override void Init()
  {
    base.Init();

    _table = PrefabGo.transform.Find("Scrollview/UITable").GetComponent<UITable>();
    _dragPanel = PrefabGo.transform.Find("Scrollview").GetComponent<UIDraggablePanel>();

    _highlightColor = NGUITools.ParseColor("eaeaea");
    _highlightColorAlt = NGUITools.ParseColor("ecf9b6");

    AddItem("Music Volume").UseSlider(() => OptionsManager.Instance.musicVolume, f =>
    {
      OptionsManager.Instance.musicVolume = f;
      // UpdateVolume takes the sfx volume first and music second, so each slider passes the other
      // volume unchanged from the options.
      Audio.Instance.UpdateVolume(OptionsManager.Instance.sfxVolume, f);
    });

    AddItem("Sfx Volume").UseSlider(() => OptionsManager.Instance.sfxVolume, f =>
    {
      OptionsManager.Instance.sfxVolume = f;
      Audio.Instance.UpdateVolume(f, OptionsManager.Instance.musicVolume);
    });

    AddItem("Scrolling Background Enabled").UseCheckbox(() => OptionsManager.Instance.useScrollingBackground, b =>
      {
        OptionsManager.Instance.useScrollingBackground = b;
        // Turning the scrolling background off switches it to the plain scrim. Both branches
        // re-show the current scene, if any. The character container panel is disabled when the
        // scrolling background is on and enabled when it is off.
        ScrollingBackgroundMenu.Instance.ScrimOnly = !b;
        if (b)
        {
          if (FizMain.Instance.CurrentScene != null)
          {
            FizMain.Instance.CurrentScene.Show();
          } // if

          CharacterBase.CharacterContainerUIPanel.enabled = false;
        }
        else
        {
          if (FizMain.Instance.CurrentScene != null)
          {
            FizMain.Instance.CurrentScene.Show();
          } // if

          CharacterBase.CharacterContainerUIPanel.enabled = true;
        } // if
      });

    AddItem("Show Notifications on Bottom Instead Of Top").UseCheckbox(() => OptionsManager.Instance.notificationsOnBottom, b =>
    {
      OptionsManager.Instance.notificationsOnBottom = b;
      // The option is stored before Show, which reads it for anchor side and animation, so this
      // confirmation already appears on the newly chosen side.
      NotificationBanner.Instance.Show("Notifications shown on " + (b ? "bottom." : "top."));
    });

    AddItem("[<] Button Goes to Home Screen Instead of Back One Step").UseCheckbox(() => OptionsManager.Instance.backButtonGoesHome, b =>
    {
      OptionsManager.Instance.backButtonGoesHome = b;
    });

    AddItem("Show Extra Brew Info When Spending Craft Points").UseCheckbox(() => OptionsManager.Instance.showExtraCraftInfo, b =>
    {
      OptionsManager.Instance.showExtraCraftInfo = b;
    });

    AddItem("Enqueue Batches Without Prompting").UseCheckbox(() => OptionsManager.Instance.skipEnqueueBatchPrompt, b =>
    {
      OptionsManager.Instance.skipEnqueueBatchPrompt = b;
    });

    AddItem("Allow Analytics").UseCheckbox(() => OptionsManager.Instance.analyticsEnabled, b =>
    {
      OptionsManager.Instance.analyticsEnabled = b;
    });

    // The item is kept in a field so that Show can hide this row when the user's
    // quickModeOptionEnabled is false.
    _quickModeItem = AddItem("Fast Mode");
    _quickModeItem.UseCheckbox(() => OptionsManager.Instance.quickModeEnabled, b =>
    {
      OptionsManager.Instance.quickModeEnabled = b;
      // Fast mode sets 25 seconds per in-game month and normal mode 40; the player data is then
      // marked dirty so it gets saved.
      if (b)
      {
        FizMain.User.ChangeMonthInSeconds(25f);
      }
      else
      {
        FizMain.User.ChangeMonthInSeconds(40f);
      } // if

      MetaPlayerManager.Instance.Dirty = true;
    });
  } // Init

  private OptionsLineItem AddItem(string name)
  {
    var item = _lineItemPool.GetItem();
    // The flag flips after every add, so the first, third and fifth rows get _highlightColor, and
    // the second, fourth and sixth get _highlightColorAlt.
    item.Init(_table.transform, name, _useAltHighlight ? _highlightColorAlt : _highlightColor);
    _useAltHighlight = !_useAltHighlight;

    return item;
  } // AddItem

  public override void Show(EAnimationStyle style)
  {
    base.Show(style);

    ScrollingBackgroundMenu.Instance.SetTint("959e8d");
    TopBarMenu.Instance.TitleText = "Options";

    NGUITools.SetActive(_quickModeItem.Go, FizMain.User.quickModeOptionEnabled);

    _table.Reposition();
    // Pulls every row's value from OptionsManager, so the screen reflects settings changed
    // elsewhere since it was last shown.
    Update();
  } // Show

  public override void Hide(EAnimationStyle style)
  {
    base.Hide(style);

    var changed = false;
    // Each row tracks Changed itself. Every changed row sends one analytics event with its label
    // text, and a single save is requested only if at least one row changed.
    _lineItemPool.ForEach(x =>
    {
      if (x.Changed)
      {
        changed = true;
        Analytics.TrackEvent("Options", x.NameLabelText, x.AnalyticsLabel);
      } // if
    });

    if (changed)
    {
      OptionsManager.Instance.Dirty = true;
      SaveManager.Instance.SaveWhenAppropriate();
    } // if
  } // Hide

  public void Update()
  {
    _lineItemPool.ForEach(x => x.UpdateValue());
  } // Update
} // OptionsMenu
