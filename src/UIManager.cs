using System.Collections.Generic;
using UnityEngine;
using Talbedex;

public class UIManager {
	private const float kBaseModalDepth = -100f;
	private const float kModalDepthStep = 10f;
	private static readonly string[] kMenuAnimations = { "SlideInLeft", "SlideInRight", "SlideOutLeft", "SlideOutRight" };

	private Stack<KeyValuePair<MenuBase, bool>> _history = new Stack<KeyValuePair<MenuBase, bool>>();
	private bool _backReturnsToPrevious;
	private List<ModalBase> _modals = new List<ModalBase>();
	private Camera _uiCamera;

	private UIManager() {}

	public static UIManager Instance { get { return Singleton<UIManager>.Instance; } }

	#region Properties
	public MenuBase CurrentMenu { get; private set; }

	public bool ModalShown { get { return _modals.Count > 0; } }

	/// <summary>
	/// Each open modal goes 10 further: none gives -100, two give -120.
	/// </summary>
	public float NextModalDepth { get { return kBaseModalDepth - kModalDepthStep * _modals.Count; } }

	/// <summary>
	/// For example, a 1536-pixel screen over a manualHeight of 768 gives 2.
	/// </summary>
	public float HeightScale { get { return (float)Screen.height / FizMain.Instance.uiRoot.manualHeight; } }

	public Camera UICameraComponent {
		get {
			// Unity's null check is also true for a destroyed camera, so the camera is looked up
			// again.
			if (_uiCamera == null)
				_uiCamera = FizMain.Instance.uiRoot.GetComponentInChildren<Camera>();

			return _uiCamera;
		}
	}
	#endregion

	#region Menus
	public void ChangeMenu(MenuBase menu) {
		ChangeMenu(menu, false);
	}

	// backReturnsHere: the back button returns to the current menu even where the options send it home
	// (a view opened from a menu: outfits, a batch picker)
	public void ChangeMenu(MenuBase menu, bool backReturnsHere) {
		ChangeMenu(menu, EAnimationStyle.None, EAnimationStyle.None, backReturnsHere);
	}

	public void ChangeMenu(MenuBase menu, EAnimationStyle hideStyle, EAnimationStyle showStyle, bool backReturnsHere) {
		// already shown: a menu that repopulated itself stays (HireMenu keeps the pending hire or fire)
		if (menu == CurrentMenu)
			return;

		// Going home clears the history. The title screen is never pushed, so back never returns
		// to it. Each entry keeps the flag of the menu being left.
		if (menu == NoMenu.Instance)
			_history.Clear();
		else if (CurrentMenu != null && CurrentMenu != TitleScreenMenu.Instance)
			_history.Push(new KeyValuePair<MenuBase, bool>(CurrentMenu, _backReturnsToPrevious));

		_backReturnsToPrevious = backReturnsHere;
		ShowMenu(menu, hideStyle, showStyle);
	}

	public void GoBack() {
		if (CurrentMenu == null)
			return;

		// With backButtonGoesHome, back goes home unless the current menu was opened with
		// backReturnsHere.
		if (OptionsManager.Instance.backButtonGoesHome && !_backReturnsToPrevious)
			ChangeMenu(NoMenu.Instance);
		else
			CurrentMenu.GoBack();
	}

	public void PreviousMenu() {
		// With no history, back ends at NoMenu. This push-free path keeps the history from growing
		// on each return.
		KeyValuePair<MenuBase, bool> previous = _history.Count > 0 ? _history.Pop() : new KeyValuePair<MenuBase, bool>(NoMenu.Instance, false);
		_backReturnsToPrevious = previous.Value;
		ShowMenu(previous.Key, EAnimationStyle.None, EAnimationStyle.None);
	}

	public void GoToTitleScreenMenu() {
		_history.Clear();
		TitleScreenMenu.Instance.Populate();
		ShowMenu(TitleScreenMenu.Instance, EAnimationStyle.None, EAnimationStyle.None);
		// back from a game: straight to the game slots (the titles were slid away when they were first shown)
		TitleScreenMenu.Instance.ShowButtons(null);
	}

	private void ShowMenu(MenuBase menu, EAnimationStyle hideStyle, EAnimationStyle showStyle) {
		// Null only before the first menu is shown.
		if (CurrentMenu != null)
			CurrentMenu.Hide(hideStyle);

		CurrentMenu = menu;

		// the top bar belongs to every in-game menu; the title screen and the credits hide it again in their Show
		TopBarMenu.Instance.Show();
		menu.Show(showStyle);
	}

	public void AddMenuAnimations(GameObject prefabGo) {
		Animation anim = prefabGo.GetComponent<Animation>();
		if (anim == null)
			anim = prefabGo.AddComponent<Animation>();

		foreach (string clipName in kMenuAnimations)
			anim.AddClip(Resources.Load("Animations/" + clipName, typeof(AnimationClip)) as AnimationClip, clipName);
	}
	#endregion

	#region Modals
	public void AddModal(ModalBase modal) {
		// A modal added twice counts once, so NextModalDepth skips no step.
		if (!_modals.Contains(modal))
			_modals.Add(modal);
	}

	public void RemoveModal(ModalBase modal) {
		_modals.Remove(modal);
	}
	#endregion
}
