/*
 * Modal that shows a tip's name and description, with NGUI colour markup, then marks the tip
 * hidden and asks for a save. It is kept after hiding, and each hide lets MetaTipManager process
 * its queue, so queued tips are shown one after another.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public class TipModal : Talbedex.ModalBase
{
	public static TipModal Instance { get { return Singleton<TipModal>.Instance; } }

	public override void Init()
	{
		base.Init();
		SetDimensions(700, 360);

		AddButton("Okay", delegate(GameObject go)
		{
			Hide();
		});

		DestroyOnHide = false;
	}

	public void Show(MetaTip tip)
	{
		string message = tip.description;
		// The [key] and [em] markers become NGUI colour tags; the [-] that closes a colour is
		// expected to be in the description itself.
		message = message.Replace("[key]", string.Format("[{0}]", "e79e00"));
		message = message.Replace("[em]", string.Format("[{0}]", "175aad"));

		SetText(tip.Name, message, true);

		// a tip is shown only once per game
		tip.Visible = false;
		// Marking the manager dirty makes the next save write the tip's new visibility.
		MetaTipManager.Instance.Dirty = true;
		SaveManager.Instance.SaveWhenAppropriate();

		Show();
	}

	public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
	{
		base.Hide(style);
		// Runs after the base hide, so the next queued tip can open once this one has closed.
		MetaTipManager.Instance.ProcessQueue();
	}
}
