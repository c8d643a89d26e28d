/*
 * Lets the player spend an employee's unspent level-up points across four stats before anything is
 * committed. Populate copies the employee's pointsToSpend into a local budget and clears the
 * pending additions. Each click on a stat bar in OnBarClicked moves one point between that budget
 * and the stat's pending count. Update redraws the bars, labels and projected salary from the
 * stored stats plus those pending counts. The employee is only changed in SaveClicked, which adds
 * the pending counts, deducts the points, raises salaryLevel by the same total and requests a
 * save. Init must run before Populate, because Populate and Update use the references Init
 * fetches.
 */
namespace Talbedex {
	using MetaFiz;
	using UnityEngine;

	public class LevelUpModal : ModalBase {
		private GameObject _subPrefabGo;
		private UILabel _pointsLabel;
		private UILabel _salaryLabel;
		private GameObject _saveButton;
		private GameObject _characterMarker;

		private GameObject _intBarGo;
		private RecipePreviewBar _statBarIntelligence;
		private UILabel _statLabelIntelligence;

		private GameObject _dexBarGo;
		private RecipePreviewBar _statBarDexterity;
		private UILabel _statLabelDexterity;

		private GameObject _patBarGo;
		private RecipePreviewBar _statBarPatience;
		private UILabel _statLabelPatience;

		private GameObject _ingBarGo;
		private RecipePreviewBar _statBarIngenuity;
		private UILabel _statLabelIngenuity;

		/// <summary>
		/// Points tentatively given to each stat but not yet written to Employee; Populate resets
		/// them to zero.
		/// </summary>
		private int _addToInt;
		private int _addToDex;
		private int _addToPat;
		private int _addToIng;

		/// <summary>
		/// Per-stat click mode. While true, a click adds a point. Once a point is removed it turns
		/// false, so later clicks keep removing until the count is back to zero, which sets it true
		/// again.
		/// </summary>
		private bool _intAdding = true;
		private bool _dexAdding = true;
		private bool _patAdding = true;
		private bool _ingAdding = true;

		/// <summary>
		/// Budget still to assign; starts at Employee.pointsToSpend and moves by one in the
		/// opposite direction of every pending change.
		/// </summary>
		private int _pointsRemaining;
		private CharacterSprite _character;



		public LevelUpModal() {}



		public static LevelUpModal Instance {
			get { return Singleton<LevelUpModal>.Instance; }
		}



		public override void Init() {
			base.Init();

			SetDimensions(820f, 540f);

			// The portrait object is created once here and re-populated for each employee in
			// Populate.
			_character = new CharacterSprite();
			_character.Sprite.pivot = UIWidget.Pivot.Bottom;

			// instantiate prefab and grab references
			_subPrefabGo = Utils.InstantiateGameObject("Prefabs/Modals/LevelUpModalContents", PrefabGo.transform);
			_pointsLabel = _subPrefabGo.transform.Find("PointsLabel").GetComponent<UILabel>();
			_salaryLabel = _subPrefabGo.transform.Find("SalaryLabel").GetComponent<UILabel>();
			_saveButton = _subPrefabGo.transform.Find("SaveButton").gameObject;
			_characterMarker = _subPrefabGo.transform.Find("CharacterMarker").gameObject;

			// stat bars
			_intBarGo = _subPrefabGo.transform.Find("StatBar1").gameObject;
			_dexBarGo = _subPrefabGo.transform.Find("StatBar2").gameObject;
			_patBarGo = _subPrefabGo.transform.Find("StatBar3").gameObject;
			_ingBarGo = _subPrefabGo.transform.Find("StatBar4").gameObject;

			// stat numbers
			_statLabelIntelligence = _intBarGo.transform.Find("StatNumber").GetComponent<UILabel>();
			_statLabelDexterity = _dexBarGo.transform.Find("StatNumber").GetComponent<UILabel>();
			_statLabelPatience = _patBarGo.transform.Find("StatNumber").GetComponent<UILabel>();
			_statLabelIngenuity = _ingBarGo.transform.Find("StatNumber").GetComponent<UILabel>();


			// populate and set initial states
			_statBarIntelligence = new RecipePreviewBar(_intBarGo);
			_statBarDexterity = new RecipePreviewBar(_dexBarGo);
			_statBarPatience = new RecipePreviewBar(_patBarGo);
			_statBarIngenuity = new RecipePreviewBar(_ingBarGo);

			// Each bar starts with a zero range before Update sets its value.
			_statBarDexterity.SetRange(0.0f, 0.0f, "ff00ff", "ff00ff");
			_statBarIngenuity.SetRange(0.0f, 0.0f, "ff00ff", "ff00ff");
			_statBarIntelligence.SetRange(0.0f, 0.0f, "ff00ff", "ff00ff");
			_statBarPatience.SetRange(0.0f, 0.0f, "ff00ff", "ff00ff");

			// wire up events
			UIEventListener.Get(_saveButton).onClick += SaveClicked;
			UIEventListener.Get(_dexBarGo).onClick += OnBarClicked;
			UIEventListener.Get(_ingBarGo).onClick += OnBarClicked;
			UIEventListener.Get(_intBarGo).onClick += OnBarClicked;
			UIEventListener.Get(_patBarGo).onClick += OnBarClicked;

			SetText("", "");

			// The modal survives hiding, so the references fetched here stay valid for later
			// employees.
			DestroyOnHide = false;

			PrefabGo.transform.Find("Background").transform.SetLocalPositionZ(-1.0f);
		}



		/// <summary>
		/// Finds which bar was clicked by comparing it to each stored bar. Adding needs the bar in
		/// adding mode, a point left, and the stored stat plus its pending count below StatRange;
		/// at the cap a cancel sound plays instead. Otherwise one pending point, if any, goes back
		/// to the budget. Example: dexterity 9 with StatRange 10 takes a point (9+0 &lt; 10), but
		/// the next add click is refused because 9+1 is not below 10.
		/// </summary>
		private void OnBarClicked(GameObject bar) {
			// Budget before the click; comparing it afterwards picks a lower tick pitch for a
			// spend and a higher one for a refund, with no tick when nothing changed.
			var pointsChanged = _pointsRemaining;

			if (bar == _dexBarGo) {
				if (_dexAdding && _pointsRemaining > 0) {
					if (Employee.attributes.dexterity + _addToDex < MetaEmployeeManager.StatRange) {
						_addToDex += 1;
						_pointsRemaining -= 1;
					} else {
						Audio.Instance.PlaySfx("cancel");
					}
				} else if (_addToDex > 0) {
					_addToDex -= 1;
					_pointsRemaining += 1;
					_dexAdding = _addToDex == 0;
				}
			} else if (bar == _ingBarGo) {
				if (_ingAdding && _pointsRemaining > 0) {
					if (Employee.attributes.ingenuity + _addToIng < MetaEmployeeManager.StatRange) {
						_addToIng += 1;
						_pointsRemaining -= 1;
					} else {
						Audio.Instance.PlaySfx("cancel");
					}
				} else if (_addToIng > 0) {
					_addToIng -= 1;
					_pointsRemaining += 1;
					_ingAdding = _addToIng == 0;
				}
			} else if (bar == _intBarGo) {
				if (_intAdding && _pointsRemaining > 0) {
					if (Employee.attributes.intelligence + _addToInt < MetaEmployeeManager.StatRange) {
						_addToInt += 1;
						_pointsRemaining -= 1;
					} else {
						Audio.Instance.PlaySfx("cancel");
					}
				} else if (_addToInt > 0) {
					_addToInt -= 1;
					_pointsRemaining += 1;
					_intAdding = _addToInt == 0;
				}
			} else if (bar == _patBarGo) {
				if (_patAdding && _pointsRemaining > 0) {
					if (Employee.attributes.patience + _addToPat < MetaEmployeeManager.StatRange) {
						_addToPat += 1;
						_pointsRemaining -= 1;
					} else {
						Audio.Instance.PlaySfx("cancel");
					}
				} else if (_addToPat > 0) {
					_addToPat -= 1;
					_pointsRemaining += 1;
					_patAdding = _addToPat == 0;
				}
			}

			if (pointsChanged > _pointsRemaining) {
				Audio.Instance.PlaySfx("tick", -0.75f, 0, false);
			} else if (pointsChanged < _pointsRemaining) {
				Audio.Instance.PlaySfx("tick", -0.5f, 0, false);
			}

			// Redraws after every click, including refused ones.
			Update();
		}



		/// <summary>
		/// Commits the pending points. If their total exceeds the employee's current pointsToSpend,
		/// the modal closes and logs an error without writing anything. Otherwise each stat gains
		/// its pending count, and pointsToSpend falls by the total while salaryLevel rises by it,
		/// so each spent point adds one salary level.
		/// </summary>
		private void SaveClicked(GameObject go) {
			var totalSpent = _addToDex + _addToIng + _addToInt + _addToPat;
			if (totalSpent > Employee.pointsToSpend) {
				Hide();
				Log.Error("Trying to spend more points than possible on " + Employee.Name);
				return;
			}

			Employee.attributes.dexterity += System.Math.Max(0, _addToDex);
			Employee.attributes.ingenuity += System.Math.Max(0, _addToIng);
			Employee.attributes.intelligence += System.Math.Max(0, _addToInt);
			Employee.attributes.patience += System.Math.Max(0, _addToPat);
			Employee.pointsToSpend -= totalSpent;
			Employee.salaryLevel += totalSpent;
			// Hide runs after the stats are written, so an open BatchCompleteModal refreshes with
			// the new values.
			Hide();

			// Marks the employee manager dirty before requesting a save.
			MetaEmployeeManager.Instance.Dirty = true;
			SaveManager.Instance.SaveWhenAppropriate();

			// An open hire menu redraws the employee it shows so the new stats appear there.
			if (MenuBaseSingleton<HireMenu>.Instance.Visible) {
				MenuBaseSingleton<HireMenu>.Instance.RefreshCurrentlyShownEmployee();
			}
		}



		public MetaEmployee Employee { get; private set; }



		public override void Show(EAnimationStyle style = EAnimationStyle.ModeDefault) {
			base.Show(style);
		}



		/// <summary>
		/// Runs on both the save and error paths of SaveClicked. It refreshes BatchCompleteModal's
		/// employees when that modal is active, then hides normally.
		/// </summary>
		public override void Hide(EAnimationStyle style = EAnimationStyle.ModeDefault) {
			if (BatchCompleteModal.Instance.PrefabGo.active) {
				BatchCompleteModal.Instance.UpdateEmployees();
			}

			base.Hide(style);
		}



		public void PopulateAndShow(MetaEmployee employee) {
			Show();
			Populate(employee);
		}



		/// <summary>
		/// Replaces all pending state for the new employee, discarding any unsaved choices from an
		/// earlier opening.
		/// </summary>
		public void Populate(MetaEmployee employee) {
			Employee = employee;
			_pointsRemaining = employee.pointsToSpend;
			_addToDex = _addToIng = _addToInt = _addToPat = 0;
			_dexAdding = _ingAdding = _intAdding = _patAdding = true;

			_character.Populate(employee);
			// Moves the shared portrait under this modal's contents, then aligns it to the marker,
			// scales it and sets its z.
			_character.go.transform.parent = _subPrefabGo.transform;
			_character.go.transform.localPosition = Vector3.zero;
			_character.AlignTo(_characterMarker.transform);
			_character.ScaleAbsolute(6f, true, 0.6f);
			_character.go.transform.SetLocalPositionZ(-1.0f);

			Update();
		}



		/// <summary>
		/// Rebuilds all display from Employee and the pending counts and keeps no state of its own,
		/// so it can be called repeatedly. Each bar's fill is (stored stat + pending) / StatRange;
		/// intelligence 4 with 2 pending and StatRange 10 gives 0.6. A label shows 'stored +
		/// pending' only when something is pending. The projected salary uses salaryLevel plus all
		/// pending points, the same total SaveClicked adds.
		/// </summary>
		public void Update() {
			string pointsTerm = "points";
			// Singular only for exactly one; zero uses the plural.
			if (_pointsRemaining == 1) {
				pointsTerm = "point";
			}
			_pointsLabel.text = string.Format("You have [ff0000]{0}[-] {1} to spend", _pointsRemaining, pointsTerm);

			var statRange = MetaEmployeeManager.StatRange;

			// set values
			var value = (Employee.attributes.intelligence + _addToInt) / (float)statRange;
			_statBarIntelligence.Set(value, "00ADA7");

			value = (Employee.attributes.dexterity + _addToDex) / (float)statRange;
			_statBarDexterity.Set(value, "A0E0A9");

			value = (Employee.attributes.patience + _addToPat) / (float)statRange;
			_statBarPatience.Set(value, "FFEB79");

			value = (Employee.attributes.ingenuity + _addToIng) / (float)statRange;
			_statBarIngenuity.Set(value, "C24704");

			// set labels
			if (_addToInt > 0) {
				_statLabelIntelligence.text = string.Format("{0} + {1}", Employee.attributes.intelligence, _addToInt);
			} else {
				_statLabelIntelligence.text = string.Format("{0}", Employee.attributes.intelligence);
			}

			if (_addToDex > 0) {
				_statLabelDexterity.text = string.Format("{0} + {1}", Employee.attributes.dexterity, _addToDex);
			} else {
				_statLabelDexterity.text = string.Format("{0}", Employee.attributes.dexterity);
			}

			if (_addToPat > 0) {
				_statLabelPatience.text = string.Format("{0} + {1}", Employee.attributes.patience, _addToPat);
			} else {
				_statLabelPatience.text = string.Format("{0}", Employee.attributes.patience);
			}

			if (_addToIng > 0) {
				_statLabelIngenuity.text = string.Format("{0} + {1}", Employee.attributes.ingenuity, _addToIng);
			} else {
				_statLabelIngenuity.text = string.Format("{0}", Employee.attributes.ingenuity);
			}

			// salary
			_salaryLabel.text = string.Format("Monthly Salary:\n`{0} => `{1}", Employee.GetCurrentSalary(), MetaEmployeeManager.GetSalary(Employee.monthlySalaryBase, Employee.salaryLevel + 
				_addToDex + _addToIng + _addToInt + _addToPat));
		}
	}
}
