/*
 * Lists the outfits one employee may wear and lets the player switch between them. Populate must
 * run before clicks or Hide, since both rely on the stored employee and current button. The outfit
 * id recorded at populate time is compared on Hide to decide whether to redraw the character and
 * save.
 */
using System.Collections.Generic;
using System.Linq;
using Talbedex;
using MetaFiz;
using UnityEngine;

public class OutfitsMenu : SubMenuBase<OutfitsMenu, OutfitsSubMenuOptionButton>
{
  private MetaEmployee _employee;

  private string _topBarTitleText = "Outfits";

  private int _outfitIdWhenPopulated;

  private OutfitsSubMenuOptionButton _currentButton;

  protected override string TopBarTitleText
  {
    get { return _topBarTitleText; }
  } // TopBarTitleText

  protected override string ScrollingBackgroundColor
  {
    get { return "ffbd61"; }
  } // ScrollingBackgroundColor

  public override void Init()
  {
    base.Init();
    PrefabGo.name = "OutfitsMenu";
  } // Init

  public void Populate(MetaEmployee employee)
  {
    _employee = employee;
    _buttonPool.ReleaseAll();

    _topBarTitleText = string.Format("Change Outfit for {0}", employee.Name);
    var defaultOutfit = MetaOutfitManager.Instance.Get(employee.defaultOutfitId);
    var outfitsToPopulate = new List<MetaOutfit>();

    outfitsToPopulate.Add(defaultOutfit);
    // The employee's default outfit always comes first. It is followed by visible non-default
    // outfits that are open to all (-1) or exclusive to the employee this one was copied from.
    outfitsToPopulate.AddRange(MetaOutfitManager.Instance.Data.Where(x => x.Visible && 
      !x.isDefault && (x.exclusiveToEmployeeId == -1 || x.exclusiveToEmployeeId == _employee.copiedFromId)));

    foreach (var outfit in outfitsToPopulate)
    {
      var button = AddButton(outfit.Name, string.Empty, OutfitButtonClicked);
      button.Populate(outfit);
      if (outfit.id == _employee.outfitId)
      {
        button.SetStatus(true, true);
        _currentButton = button;
      }
      else
      {
        button.SetStatus(false, outfit.inUse);
      } // if
    } // foreach

    _outfitIdWhenPopulated = _employee.outfitId;
  } // Populate

  public void OutfitButtonClicked(GameObject go)
  {
    var button = _buttonPool.GetItem(x => x.PrefabGo == go);
    var outfit = button.Outfit;
    // Clicking the worn outfit, or one flagged in use, does nothing. Otherwise the old outfit's
    // inUse flag is cleared and the new one's set, so buttons and flags move together.
    if (_employee.outfitId != outfit.id && !outfit.inUse)
    {
      _currentButton.SetStatus(false, false);
      _currentButton.Outfit.inUse = false;

      _employee.outfitId = outfit.id;
      _currentButton = button;
      _currentButton.SetStatus(true, true);
      _currentButton.Outfit.inUse = true;
    } // if
  } // OutfitButtonClicked

  public override void Hide(EAnimationStyle style)
  {
    if (_outfitIdWhenPopulated != _employee.outfitId)
    {
      // Only when the outfit differs from populate time is the matching staff character's sprite
      // rebuilt and employees and outfits marked for saving.
      var character = FizMain.staff.FirstOrDefault(x => x.metaEmployee.id == _employee.id);
      character.controller.SpriteAnimation.PopulateCharacter(character);

      MetaEmployeeManager.Instance.Dirty = true;
      MetaOutfitManager.Instance.Dirty = true;
      SaveManager.Instance.SaveWhenAppropriate();
    } // if

    base.Hide(style);
  } // Hide
} // OutfitsMenu
