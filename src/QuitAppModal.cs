/*
 * A confirmation modal with Quit and Cancel buttons; both hide it, Quit also exits the
 * application, and the modal is kept for reuse instead of destroyed.
 */
using UnityEngine;
using Talbedex;

public class QuitAppModal : Talbedex.ModalBase
{
	public static QuitAppModal Instance { get { return Singleton<QuitAppModal>.Instance; } }

	public override void Init()
	{
		base.Init();
		SetDimensions(600, 300);
		SetText("Quit", "Are you sure you want to quit?");

		AddButton("Quit", delegate(GameObject go)
		{
			Hide();
			Application.Quit();
		});

		AddButton("Cancel", delegate(GameObject go)
		{
			Hide();
		});

		DestroyOnHide = false;
	}
}
