/*
 * Singleton pause badge; clicking it toggles the game clock. While Enabled is false, every request
 * to show it is ignored. Turning Enabled on shows the badge only when the clock is stopped and the
 * new-user tutorial is done.
 */
using UnityEngine;
using MetaFiz;
using Talbedex;

public class PauseIndicator
{
	public GameObject PrefabGo { get; private set; }
	bool _enabled;

	PauseIndicator()
	{
		PrefabGo = Utils.InstantiateGameObject("Prefabs/Game/PauseIndicator");
		// This runs while _enabled is still false; hiding always passes the Visible guard.
		Visible = false;
		
		UIEventListener.Get(PrefabGo).onClick += delegate(GameObject GameObject)
		{
			// Clicking only flips the clock; the badge's visibility is left to other callers of
			// Show, Hide and Enabled.
			FizMain.Instance.GameClockEnabled = !FizMain.Instance.GameClockEnabled;
		};
		
		Enabled = true;
	}

	public static PauseIndicator Instance
	{
		get { return Singleton<PauseIndicator>.Instance; }
	}

	public bool Enabled
	{
		get { return _enabled; }
		set
		{
			_enabled = value;

			if (value)
			{
				if (!FizMain.Instance.GameClockEnabled && TutorialManager.Instance.SessionTutorialStep == ETutorialStep.DoneNewUserTutorial)
				{
					Visible = true;
				}
			}
			else
			{
				Visible = false;
			}
		}
	}

	public void Show()
	{
		Visible = true;
	}

	public void Hide()
	{
		Visible = false;
	}

	public bool Visible 
	{
		set
		{
			// Hiding is always allowed, but showing is dropped while disabled.
			if (value && !Enabled)
				return;
			
			NGUITools.SetActive(PrefabGo, value);
		}
	}
}
