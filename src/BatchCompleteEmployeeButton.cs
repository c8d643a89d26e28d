using Talbedex;
using MetaFiz;
using UnityEngine;

public class BatchCompleteEmployeeButton : OutfitsSubMenuOptionButton
{
	private BatchCompleteEmployeeItem _xpBar;

	public BatchCompleteEmployeeButton()
	{
	}

	public MetaEmployee Employee { get; private set; }

	public override bool Init(Transform parent)
	{
		SetOnClicked( OnButtonClicked );
		if( base.Init( parent ) )
		{
			// Create the xp bar for this employee
			_xpBar = new BatchCompleteEmployeeItem(PrefabGo.transform, _label);
			_xpBar.go.transform.SetLocalPositionY(-80f);

			// Update the textbox between the avatar and the xp
			_label.transform.localScale = new Vector3(26f, 26f, 1f);
			// Record the 26x26 scale as the original so the shrink below works from it and not
			// from the prefab scale.
			_label.originalScale = _label.transform.localScale;
			_label.truncationType = UILabel.Truncation.ShrinkToFit;	// This is overwriting the original scale at the top but apparently is required to make sure the fontscale is set
			Utils.ShrinkLabelToFit(_label, 1);
			return true;
		}
		return false;
	}

	private void OnButtonClicked(GameObject go)
	{
		// The modal opens only when unspent points remain. Otherwise the click does nothing.
		if( AbleToLevelUp )
		{
			LevelUpModal.Instance.PopulateAndShow(Employee);
		}
	}
	
	public void Populate(int employeeId, float xpToGain, float delay)
	{
		// Clear out the xp bar first so the old value doesn't show.
		_xpBar.Reset();
		NGUITools.SetActive(PrefabGo, true);
		Employee = MetaEmployeeManager.Instance.Get(employeeId);
		// The id is zero-padded, so employee 7 becomes "0007".
		PrefabGo.name = string.Format("{0:D4}", employeeId);
		// The button tint is on only when the gained xp reaches the next level's requirement. For
		// example, xp 90 plus a gain of 20 against 100 required turns it on.
		_buttonColor.enabled = Employee.xp + xpToGain >= MetaEmployeeManager.XpRequiredForLevel(Employee.level + 1);
		CharSprite.Populate( Employee );
		CharSprite.ScaleAbsolute( 3f, true, .258f );	// This sprite is unusual so adjust for that. Original design had head visible.
		_xpBar.Populate(employeeId, xpToGain, delay);
	}

	public bool AbleToLevelUp
	{
		get { return Employee.pointsToSpend > 0; }
	}

	public void Update()
	{
		// Zero gain and zero delay redraw the bar at the employee's current xp.
		_xpBar.Populate(Employee.id, 0, 0);
	}
}
