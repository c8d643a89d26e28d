/*
 * Builds a modal that lists every completed career as a button, ordered by game slot, followed by
 * a Cancel button. Picking a career hides the modal and starts a new game in the given slot,
 * seeded from that career. Populate destroys the buttons from any earlier call before adding new
 * ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class NewGamePlusModal : Talbedex.ModalBase {
	private List<GameObject> _buttons = new List<GameObject>();

	public static NewGamePlusModal Instance { get { return Singleton<NewGamePlusModal>.Instance; } }

	public override void Init() {
		base.Init();
		DestroyOnHide = false;
	}

	public void Populate(GameObject slotGo, int slot) {
		foreach (var go in _buttons)
			UnityEngine.Object.Destroy(go);
		_buttons.Clear();
		_buttonsAdded = 0;

		foreach (MetaPlayer player in MetaPlayerManager.Instance.Data.Where(x => x.careerComplete).OrderBy(x => x.gameslot)) {
			// Copied to a local so each button's delegate captures its own player.
			MetaPlayer oldGame = player;
			_buttons.Add(AddButton(oldGame.Name, 360, delegate(GameObject go) {
				Hide();
				TitleScreenMenu.Instance.CreateNewGame(slotGo, slot, oldGame);
			}));
		}

		_buttons.Add(AddButton("Cancel", delegate(GameObject go) {
			Hide();
		}));

		// The height grows by 70 per button: two careers plus Cancel make 3 buttons, giving 300 +
		// 210 = 510.
		SetDimensions(800, 300 + 70 * _buttons.Count);
		SetText("New Game +", "Choose the completed game whose Employees, Equipment, and Ingredients you want to start with.");
		RepositionTable();
	}
}
