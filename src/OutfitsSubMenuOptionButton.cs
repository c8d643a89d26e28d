/*
 * Submenu button that shows an outfit as a character sprite inside the button prefab and tints
 * itself by state.
 */
using MetaFiz;

public class OutfitsSubMenuOptionButton : SubMenuOptionButton
{
	public CharacterSprite CharSprite { get; private set; }
	public MetaOutfit Outfit { get; private set; }

	public override bool Init(UnityEngine.Transform parent)
	{
		// The sprite is added only when base Init reports a new prefab, and it sits at z -1 in
		// front of the button.
		if (base.Init(parent))
		{
			CharSprite = new CharacterSprite();
			CharSprite.go.transform.parent = PrefabGo.transform;
			CharSprite.go.name = "sprite";
			CharSprite.go.transform.localPosition = new UnityEngine.Vector3(0, 0, -1);
			_buttonColor.enabled = false;

			return true;
		}
		else
		{
			return false;
		}
	}

	public void Populate(MetaOutfit outfit)
	{
		NGUITools.SetActive(PrefabGo, true);
		Outfit = outfit;
		CharSprite.Populate(outfit);
		CharSprite.ScaleAbsolute(3, true, 0.25f);
	}
	public void SetStatus(bool selected, bool unavailable)
	{
		// Selected wins over unavailable when both are set.
		if (selected)
		{
			SetColor("d7ff70");
		}
		else if (unavailable)
		{
			SetColor("ff5454");
		}
		else
		{
			SetColor("ffffff");
		}
	}
}
