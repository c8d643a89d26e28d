/*
 * Confirms deletion of the save in one slot. PopulateAndShow remembers the slot, finds its player,
 * writes the title and warning text, and shows the modal. DeleteClicked looks the player up again
 * by the same slot, unloads any loaded save, deletes by player id and refreshes the title screen.
 * Every Hide, Cancel included, turns off the title screen's delete mode.
 */
using MetaFiz;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Talbedex
{
	/// <summary>
	/// Modal
	/// </summary>
	public class DeleteGameModal : ModalBase
	{
		private List<GameObject> _buttons;
		private int _slot;

		////Start
		public DeleteGameModal() {}

		////Properties
		public static DeleteGameModal Instance						{ get { return Singleton<DeleteGameModal>.Instance; } }

		public override void Init()
		{
			base.Init();
			SetDimensions(800, 260);

			AddButton("Delete", DeleteClicked);

			AddButton("Cancel", delegate(GameObject GameObject)
				{
					Hide();
				}
			);
		}

		public void PopulateAndShow(int slot)
		{
			_slot = slot;
			// When no player holds the slot, the error is logged and the modal is not shown.
			var player = MetaPlayerManager.Instance.Data.FirstOrDefault(x => x.gameslot == _slot);
			if (player == null)
			{
				Log.Error("Cannot find Player with gameslot " + _slot);
				return;
			}

			// The placeholders are filled out of order: {0} is the name, {2} the in-game date and
			// {1} the slot number.
			SetText(string.Format("Delete Game: {0}", player.Name),
				string.Format("This will delete \"{0}\" ({2}) from slot {1}.  You will lose all progress for this brewery.  Are you sure?",
				player.Name, _slot, Utils.GetPrettyDateString(player.GetMonths())));

			// The scale is captured only on the first switch to shrink-to-fit, so later calls
			// don't record an already-shrunk title as the original scale.
			if (_title.truncationType != UILabel.Truncation.ShrinkToFit)
			{
				_title.truncationType = UILabel.Truncation.ShrinkToFit;
				_title.originalScale = _title.transform.localScale;
			}

			Utils.ShrinkLabelToFit(_title);

			Show();
		}

		public void DeleteClicked(GameObject go)
		{
			var player = MetaPlayerManager.Instance.Data.FirstOrDefault(x => x.gameslot == _slot);
			if (player == null)
			{
				Log.Error("Cannot find Player with gameslot " + _slot);
				Hide();
				return;
			}

			Audio.Instance.PlaySfx("cancel");

			// A LoadedPid of -1 means nothing is loaded; otherwise the loaded save is unloaded
			// before the delete.
			if (SaveManager.Instance.LoadedPid != -1)
				SaveManager.Instance.Unload();

			SaveManager.Instance.Delete(player.id);

			Hide();
			TitleScreenMenu.Instance.Populate();
		}

		public override void Hide(EAnimationStyle style = EAnimationStyle.Default)
		{
			base.Hide(style);
			TitleScreenMenu.Instance.DeleteMode = false;
		}
	}
}
