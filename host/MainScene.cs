using Talbedex;
using UnityEngine;

namespace FizHost
{
	/// <summary>
	/// Builds the main scene's root objects as the Unity scene holds them: the UI root with its camera and containers,
	/// and the FizMain object with the objects its inspector fields point at.
	/// </summary>
	public static class MainScene
	{
		public static FizMain Build()
		{
			GameObject uiRootGo = new GameObject("UI Root");
			uiRootGo.SetActive(false);
			UIRoot uiRoot = uiRootGo.AddComponent<UIRoot>();
			uiRoot.manualHeight = 640;
			GameObject cameraGo = Child(uiRootGo, "Camera");
			cameraGo.AddComponent<Camera>();
			cameraGo.AddComponent<UICamera>();
			Child(uiRootGo, "SceneContainer");
			GameObject characterContainer = Child(uiRootGo, "CharacterContainer");
			characterContainer.AddComponent<UIPanel>();
			Child(characterContainer, "FloatingTextContainer");
			Child(uiRootGo, "TutorialContainer");
			GameObject pauseButtonGo = Child(cameraGo, "PauseButton");
			Child(pauseButtonGo, "Label").AddComponent<UILabel>();
			PauseButton pauseButton = pauseButtonGo.AddComponent<PauseButton>();

			GameObject mainGo = new GameObject("FizMain");
			mainGo.SetActive(false);
			mainGo.AddComponent<VCTouchController>();
			FizMain fizMain = mainGo.AddComponent<FizMain>();
			fizMain.uiRoot = uiRoot;
			fizMain.pauseButton = pauseButton;

			uiRootGo.SetActive(true);
			mainGo.SetActive(true);
			return fizMain;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
