/*
 * Shows one piece of equipment as a prefab instance under the character container. A static scale
 * shared by every sprite is applied on Populate, and SetScale changes it and asks the current
 * scene to refresh its equipment.
 */
using System;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class EquipmentSprite
{
	public MetaEquipment Equipment { get; private set; }
	private static float _scaleFactor = 2f;
	private static bool _scaleFactorChangedThisRun = false;

	public static bool ScaleFactorChangedThisRun { get { return _scaleFactorChangedThisRun; } }

    public GameObject go;

	/// <summary>
	/// Also records that the scale changed during this run, which ScaleFactorChangedThisRun
	/// reports.
	/// </summary>
	public static void SetScale(float factor)
	{
		_scaleFactorChangedThisRun = true;
		
		_scaleFactor = factor;

        if (FizMain.Instance.CurrentScene != null)
        {
            FizMain.Instance.CurrentScene.UpdateEquipment();
        }
	}

	public void Populate(MetaEquipment equipment)
	{
		Populate(equipment, true);
	}
	
	/// <summary>
	/// Destroys any previous object first, so a null equipment or one with no prefab name leaves
	/// nothing shown; a failed instantiate logs a warning and returns.
	/// </summary>
	public void Populate(MetaEquipment equipment, bool useDepthUpdater)
	{
		Equipment = equipment;
		
		if (go != null)
		{
            UnityEngine.Object.Destroy(go);
		}
		
		if (Equipment == null) { return; }

		if (!string.IsNullOrEmpty(Equipment.prefabName))
		{		
			go = Utils.InstantiateGameObject(Equipment.GetFullPrefabPath(), CharacterBase.CharacterContainer);
			
			if (go == null)
			{
				Log.Warning("could not instantiate prefab for equipment " + Equipment.Name + " with path " + Equipment.GetFullPrefabPath());
				return;
			}
		}
		else { return; }
		
        var depthUpdater = go.GetComponent<SpriteDepthUpdater>();
		// The flag decides whether a SpriteDepthUpdater is added or an existing one is removed.
		if (useDepthUpdater)
		{
			if (depthUpdater == null)
			{
                go.AddComponent<SpriteDepthUpdater>();
			}
		}
		else if (depthUpdater != null)
		{
            UnityEngine.Object.Destroy(depthUpdater);
		}
        
		float unity_ui_scale = 1 / UIManager.Instance.HeightScale; 
		if (UIManager.Instance.HeightScale < 0.75f)
		{
			go.transform.localScale = new Vector3(1f * unity_ui_scale, 1f * unity_ui_scale, 1f);
		}
		else
		{
			go.transform.localScale = new Vector3(Mathf.RoundToInt(UIManager.Instance.HeightScale * 2) * unity_ui_scale, Mathf.RoundToInt (UIManager.Instance.HeightScale * 2) * unity_ui_scale, 1f);
		}
		go.transform.localScale = new Vector3(_scaleFactor, _scaleFactor, 1f);        
	}
		
	/// <summary>
	/// Copies the x and y of t's local position and keeps this object's own z.
	/// </summary>
	public void AlignTo(Transform t)
	{
		if (go == null) { return; }

		go.transform.SetLocalPositionX(t.localPosition.x);
		go.transform.SetLocalPositionY(t.localPosition.y);
	}
}
