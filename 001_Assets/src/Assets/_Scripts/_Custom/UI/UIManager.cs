using System.Collections.Generic;
using UnityEngine;
using Talbedex;

/// <summary>
/// Menu flow controller: the current menu, the way back, and the stack of shown modals.
/// </summary>
public class UIManager
{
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
	/// Z position for the next modal shown; each shown modal sits kModalDepthStep in front of the one below it.
	/// </summary>
	public float NextModalDepth { get { return kBaseModalDepth - kModalDepthStep * _modals.Count; } }

	/// <summary>
	/// Screen pixels per UI unit (the UI is laid out for the UIRoot's manual height).
	/// </summary>
	public float HeightScale { get { return (float)Screen.height / FizMain.Instance.uiRoot.manualHeight; } }

	/// <summary>
	/// The camera under the scene's UIRoot; its parent holds the scene, character and tutorial containers.
	/// </summary>
	public Camera UICameraComponent
	{
		get
		{
			if (_uiCamera == null)
				_uiCamera = FizMain.Instance.uiRoot.GetComponentInChildren<Camera>();

			return _uiCamera;
		}
	}
	#endregion

	#region Menus
	public void ChangeMenu(MenuBase menu)
	{
		ChangeMenu(menu, false);
	}

	/// <summary>
	/// The current menu goes on the history, so that PreviousMenu steps back to it. backReturnsHere: the back button
	/// returns to the current menu even where the options send it home (a view opened from a menu: outfits, a batch picker).
	/// </summary>
	public void ChangeMenu(MenuBase menu, bool backReturnsHere)
	{
		ChangeMenu(menu, EAnimationStyle.None, EAnimationStyle.None, backReturnsHere);
	}

	public void ChangeMenu(MenuBase menu, EAnimationStyle hideStyle, EAnimationStyle showStyle, bool backReturnsHere)
	{
		// already shown: a menu that repopulated itself stays (HireMenu keeps the pending hire or fire)
		if (menu == CurrentMenu)
			return;

		if (menu == NoMenu.Instance)
			_history.Clear();
		else if (CurrentMenu != null && CurrentMenu != TitleScreenMenu.Instance)
			_history.Push(new KeyValuePair<MenuBase, bool>(CurrentMenu, _backReturnsToPrevious));

		_backReturnsToPrevious = backReturnsHere;
		ShowMenu(menu, hideStyle, showStyle);
	}

	/// <summary>
	/// The back button: home to the game view where the options say so, else the current menu decides
	/// (MenuBase.GoBack steps back to the previous menu, NoMenu ignores it).
	/// </summary>
	public void GoBack()
	{
		if (CurrentMenu == null)
			return;

		if (OptionsManager.Instance.backButtonGoesHome && !_backReturnsToPrevious)
			ChangeMenu(NoMenu.Instance);
		else
			CurrentMenu.GoBack();
	}

	public void PreviousMenu()
	{
		KeyValuePair<MenuBase, bool> previous = _history.Count > 0 ? _history.Pop() : new KeyValuePair<MenuBase, bool>(NoMenu.Instance, false);
		_backReturnsToPrevious = previous.Value;
		ShowMenu(previous.Key, EAnimationStyle.None, EAnimationStyle.None);
	}

	public void GoToTitleScreenMenu()
	{
		_history.Clear();
		TitleScreenMenu.Instance.Populate();
		ShowMenu(TitleScreenMenu.Instance, EAnimationStyle.None, EAnimationStyle.None);
		// back from a game: straight to the game slots (the titles were slid away when they were first shown)
		TitleScreenMenu.Instance.ShowButtons(null);
	}

	private void ShowMenu(MenuBase menu, EAnimationStyle hideStyle, EAnimationStyle showStyle)
	{
		if (CurrentMenu != null)
			CurrentMenu.Hide(hideStyle);

		CurrentMenu = menu;

		// the top bar belongs to every in-game menu; the title screen and the credits hide it again in their Show
		TopBarMenu.Instance.Show();
		menu.Show(showStyle);
	}

	/// <summary>
	/// Gives a menu prefab the slide clips played by MenuBase.Show/Hide.
	/// </summary>
	public void AddMenuAnimations(GameObject prefabGo)
	{
		Animation anim = prefabGo.GetComponent<Animation>();
		if (anim == null)
			anim = prefabGo.AddComponent<Animation>();

		foreach (string clipName in kMenuAnimations)
			anim.AddClip(Resources.Load("Animations/" + clipName, typeof(AnimationClip)) as AnimationClip, clipName);
	}
	#endregion

	#region Modals
	public void AddModal(ModalBase modal)
	{
		if (!_modals.Contains(modal))
			_modals.Add(modal);
	}

	public void RemoveModal(ModalBase modal)
	{
		_modals.Remove(modal);
	}
	#endregion
}
