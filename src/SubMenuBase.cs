/*
 * Provides a generic base for menus made of a grid of pooled option buttons. Init finds the grid
 * and, if a subclass names one through ChildPrefabPath, instantiates an extra child prefab.
 * Subclasses add buttons through AddButton, which parents each one to the grid with an optional
 * icon and flags a relayout. Subclasses supply the title and background tint that Show applies.
 */
using MetaFiz;
using Talbedex;
using UnityEngine;

public abstract class SubMenuBase<T,U> : MenuBaseSingleton<T>
	where T : MenuBaseSingleton<T>
	where U : SubMenuOptionButton {

	public override string PrefabPath { get { return "SubMenuBase"; } }
	protected UIGrid _grid;
	protected InstancePool<U> _buttonPool = new InstancePool<U>();
	protected GameObject ChildPrefabGo { get; private set; }

	public override void Init () {
		base.Init();
		_grid = PrefabGo.transform.Find("Grid").GetComponent<UIGrid>();
		// Read during Init, so an override must already return its path at that point.
		if (!string.IsNullOrEmpty(ChildPrefabPath)) {
			ChildPrefabGo = Utils.InstantiateGameObject(ChildPrefabPath, PrefabGo.transform);
		}
	}
	
	protected virtual string ChildPrefabPath { get { return string.Empty; } }
	
	protected virtual U AddButton(string title, string iconPrefabPath, UIEventListener.VoidDelegate onClick) {
		U button = _buttonPool.GetItem();
		button.Init(_grid.transform);
		button.Populate(title, onClick);
		if (!string.IsNullOrEmpty(iconPrefabPath)) {
			// The icon name is resolved under the Prefabs/Icons folder and parented to the button.
			Utils.InstantiateGameObject(string.Format("Prefabs/Icons/{0}",iconPrefabPath), button.PrefabGo.transform);
		}
		_grid.repositionNow = true;
		return button;
	}

	protected virtual string TopBarTitleText { get { return string.Empty; } }
	protected virtual string ScrollingBackgroundColor { get { return "dddddd"; } }

	public override void Show (EAnimationStyle style) {
		base.Show (style);
		TopBarMenu.Instance.TitleText = TopBarTitleText;
		ScrollingBackgroundMenu.Instance.SetTint(ScrollingBackgroundColor);
	}
}
