/// <summary>
/// Builds the shop screen on the shared submenu base, which takes its top bar title and background
/// colour from the two overridden properties. Init runs the base setup first, then adds labelled
/// buttons in display order, each with an empty subtitle and its own click handler.
/// </summary>
public class ShopMenu : SubMenuBase<ShopMenu, SubMenuOptionButton>
{
  protected override string TopBarTitleText
  {
    get { return "Shop"; }
  } // TopBarTitleText

  protected override string ScrollingBackgroundColor
  {
    get { return "00bbe4"; }
  } // ScrollingBackgroundColor

  public override void Init()
  {
    base.Init();

    AddButton("Flash Sale", string.Empty, go =>
    {
    });

    AddButton("Game Upgrades", string.Empty, go =>
    {
    });

    AddButton("Recipes & Ingredients", string.Empty, go =>
    {
    });

    AddButton("Employees & Equipment", string.Empty, go =>
    {
    });

    AddButton("Flash Sale", string.Empty, go =>
    {
    });

    AddButton("Marketplaces", string.Empty, go =>
    {
    });

    AddButton("Outfits", string.Empty, go =>
    {
    });

    AddButton("Get Cash", string.Empty, go =>
    {
    });
  } // Init
} // ShopMenu
