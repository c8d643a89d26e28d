/*
 * Builds the brewery-management submenu with five buttons, each of which switches UIManager to
 * another menu. The staff-viewing and staff-hiring buttons both open the same HireMenu. They fill
 * it differently: a sorted list of hireable employee ids with true for hiring, or the user's
 * current staffIds with false for viewing.
 */
using System.Linq;
using System.Collections.Generic;
using Talbedex;
using MetaFiz;
using UnityEngine;

public class ManageMenu : SubMenuBase<ManageMenu, SubMenuOptionButton>
{
    protected override string TopBarTitleText { get { return "Manage Brewery"; } }
    protected override string ScrollingBackgroundColor { get { return "7ac870"; } }

    public override void Init()
    {
        base.Init();
        PrefabGo.name = "ManageMenu";
        AddButton("View Staff", "ViewEmployees", GameObject => ShowViewStaffMenu());
        AddButton("Hire Staff", "AddEmployees", GameObject => ShowHireMenu());
        AddButton("Marketplaces", "Marketplaces", delegate(GameObject GameObject) { UIManager.Instance.ChangeMenu(MenuBaseSingleton<MarketplaceMenu>.Instance); });
        AddButton("Equipment", "Equipment", delegate(GameObject GameObject) { UIManager.Instance.ChangeMenu(MenuBaseSingleton<EquipmentMenu>.Instance); });
        AddButton("Storage", "Storage", delegate(GameObject GameObject) { UIManager.Instance.ChangeMenu(MenuBaseSingleton<StorageMenu>.Instance); });
        // The submenu starts inactive until it is shown.
        NGUITools.SetActive(PrefabGo, false);
    }

    public void ShowHireMenu()
    {
        // Cleared here on every hire entry, so a value set elsewhere does not carry over.
        MenuBaseSingleton<HireMenu>.Instance.HireOnlyOnce = false;

        // Get employees
        var visibleEmployees = MetaEmployeeManager.Instance.Data.Where(x => x.hireable && x.Visible).ToList();
        visibleEmployees.Sort((x, y) => x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst));

        var invisibleEmployees = MetaEmployeeManager.Instance.Data.Where(x => x.hireable && !x.Visible).ToList();
        invisibleEmployees.Sort((x, y) => x.sortOrderZeroIsFirst.CompareTo(y.sortOrderZeroIsFirst));

        // Stick the sorted lists together.
        visibleEmployees.AddRange(invisibleEmployees);

        // The menu is populated before it is switched to, with the combined order preserved in the
        // id sequence.
        MenuBaseSingleton<HireMenu>.Instance.Populate(true, visibleEmployees.Select(x => x.id));
        UIManager.Instance.ChangeMenu(MenuBaseSingleton<HireMenu>.Instance);
    }

    public void ShowViewStaffMenu()
    {
        // Shows the user's own staff in stored order, without the hiring filter or sorting.
        MenuBaseSingleton<HireMenu>.Instance.Populate(false, FizMain.User.staffIds);
        UIManager.Instance.ChangeMenu(MenuBaseSingleton<HireMenu>.Instance);
    }
}
