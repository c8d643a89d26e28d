/*
 * Wraps an instantiated character prefab and plays a looping celebrate animation for an employee's
 * outfit or for an outfit directly. The object starts hidden, each Populate shows it, and a null
 * argument hides it again. Scaling is handed to the animation component.
 */
using UnityEngine;
using Talbedex;
using MetaFiz;

public class CharacterSprite
{
	public GameObject go;
	UISprite _sprite;
	CharacterSpriteAnimation _anim;
	public CharacterSprite ()
	{
		go = Utils.InstantiateGameObject("Prefabs/Components/CharacterSprite");
		_sprite = go.transform.Find("sprite").GetComponent<UISprite>();
		_anim = go.AddComponent<CharacterSpriteAnimation>();
		this.Visible = false;
	}
	public void Populate(MetaEmployee emp)
	{
		if(emp == null)
		{
			this.Visible = false;
			return;
		}
		// The employee overload uses the employee's current outfit and does the same work as the
		// outfit overload.
		_sprite.spriteName = emp.GetOutfit().StillFrameName;
		_anim.PopulateSimpleAnimationOnly(emp.GetOutfit(), EAnimationState.Celebrate, _sprite);
		this.Visible = true;
	}
	public void Populate(MetaOutfit outfit)
	{
		if(outfit == null)
		{
			this.Visible = false;
			return;
		}
		_sprite.spriteName = outfit.StillFrameName;
		_anim.PopulateSimpleAnimationOnly(outfit, EAnimationState.Celebrate, _sprite);
		this.Visible = true;
	}
	public void ScaleAbsolute(float val, bool adjustForPointFiltering, float maximumHeightPercentage = -1)
	{
		// A maximumHeightPercentage of -1 is passed to the animation component unchanged.
		_anim.SetScale(val, adjustForPointFiltering, maximumHeightPercentage);
	}
	public void AlignTo(Transform t)
	{
		AlignTo(t.localPosition);
	}
	public void AlignTo(Vector3 vec)
	{
		go.transform.localPosition = vec;
	}
	
	public bool Visible 
	{ 
		set 
		{ 
			// Visible can only be set. It toggles both the sprite renderer and the whole
			// GameObject.
			_sprite.enabled = value;
			NGUITools.SetActive(go, value);
		} 
	}
	public UISprite Sprite
	{
		get
		{
			return _sprite;
		}
	}
}
