/*
 * Pooled settings row holding a label, a background, and either a slider or a checkbox bound to
 * getter and setter delegates. User edits push values out through the setters right away.
 * UpdateValue pulls in the current values and snapshots them, so Changed can tell whether the user
 * altered anything since. Init claims the row; Release clears the bindings, disables both
 * controls, and detaches and hides the object.
 */
using System;
using Talbedex;
using MetaFiz;
using UnityEngine;

public class OptionsLineItem : IPoolable
{
	private GameObject _go;
	private UILabel _nameLabel;
	private UISprite _bg;
	private UICheckbox _checkbox;
	private UISlider _slider;

	private bool _inUse;

	private bool _sliderEnabled;
	private float _sliderStartValue;
	private Func<float> _sliderGetValue;
	private Action<float> _sliderSetValue;

	private bool _checkboxEnabled;
	private bool _checkboxStartValue;
	private Func<bool> _checkboxGetValue;
	private Action<bool> _checkboxSetValue;

	public OptionsLineItem()
	{
		_go = Utils.InstantiateGameObject("Prefabs/Components/OptionsLineItem");

		_nameLabel = _go.transform.Find("NameLabel").GetComponent<UILabel>();
		_bg = _go.transform.Find("bg").GetComponent<UISprite>();
		_checkbox = _go.transform.Find("Checkbox").GetComponent<UICheckbox>();
		_slider = _go.transform.Find("Slider").GetComponent<UISlider>();

		// The handlers are wired once for the object's lifetime while the delegates behind them
		// are swapped per use; with a null setter, a change does nothing but play the sound.
		_checkbox.onStateChange += OnCheckboxStateChange;
		_slider.onChange += OnSliderChange;
		UIEventListener.Get(_slider.thumb.gameObject).onPress += OnSliderThumbPress;

		// Both controls start disabled; UseSlider or UseCheckbox enables the one a row needs.
		SliderEnabled = false;
		CheckboxEnabled = false;
	}

	public GameObject Go
	{
		get { return _go; }
	}

	public string NameLabelText
	{
		get { return _nameLabel.text; }
	}

	private void OnSliderThumbPress(GameObject go, bool isPressed)
	{
		// Ticks only when the thumb is released, not on every drag step.
		if (isPressed == false)
		{
			Audio.Instance.PlaySfx("tick");
		}
	}

	private void OnSliderChange(UISlider slider)
	{
		if (_sliderSetValue != null)
		{
			_sliderSetValue(slider.sliderValue);
		}
	}

	private void OnCheckboxStateChange(UICheckbox cb)
	{
		if (_checkboxSetValue != null)
		{
			_checkboxSetValue(cb.isChecked);
		}
		
		Audio.Instance.PlaySfx("tick", cb.isChecked ? -0.5f : -0.75f);
	}

	public void UseSlider(Func<float> getValue, Action<float> setValue)
	{
		SliderEnabled = true;
		_sliderGetValue = getValue;
		_sliderSetValue = setValue;
	}

	public void UseCheckbox(Func<bool> getValue, Action<bool> setValue)
	{
		CheckboxEnabled = true;
		_checkboxGetValue = getValue;
		_checkboxSetValue = setValue;
	}

	bool SliderEnabled
	{
		set
		{
			_sliderEnabled = value;
			// Disables every Behaviour under the slider, inactive children included, plus its
			// collider, so both its widgets and its input are turned off.
			foreach (Behaviour slider in _slider.gameObject.GetComponentsInChildren<Behaviour>(true))
			{
				slider.enabled = value;
			}
			_slider.collider.enabled = value;
		}
	}

	bool CheckboxEnabled
	{
		set
		{
			_checkboxEnabled = value;
			foreach (Behaviour cb in _checkbox.gameObject.GetComponentsInChildren<Behaviour>(true))
			{
				cb.enabled = value;
			}
			_checkbox.collider.enabled = value;
		}
	}

	public void Init(Transform parent, string name, Color bgColor)
	{
		if (_go != null)
		{
			_go.transform.parent = parent;
		}
		_nameLabel.text = name;
		_bg.color = bgColor;
		_inUse = true;
	}

	public void UpdateValue()
	{
		if (_sliderEnabled && _sliderGetValue != null)
		{
			_slider.sliderValue = _sliderGetValue();
		}
		if (_checkboxEnabled && _checkboxGetValue != null)
		{
			_checkbox.isChecked = _checkboxGetValue();
		}
		// Snapshots are taken even for a disabled control, but Changed reads only the enabled one.
		_checkboxStartValue = _checkbox.isChecked;
		_sliderStartValue = _slider.sliderValue;
	}

	public bool Changed
	{
		get
		{
			// Approximately absorbs float noise, so a slider moved back to its start value counts
			// as unchanged.
			if (_sliderEnabled && !Mathf.Approximately(_sliderStartValue, _slider.sliderValue)) return true;
			if (_checkboxEnabled && _checkbox.isChecked != _checkboxStartValue) return true;
			return false;
		}
	}

	public string AnalyticsLabel
	{
		get
		{
			if (_sliderEnabled)
			{
				// Slider values are reported in tenths, so 0.74 becomes "7".
				return Mathf.RoundToInt(_slider.sliderValue * 10.0f).ToString();
			}
			if (_checkbox.isChecked)
			{
				return "True";
			}
			return "False";
		}
	}

	public void Release()
	{
		_inUse = false;
		
		_sliderGetValue = null;
		_sliderSetValue = null;
		SliderEnabled = false;
		
		_checkboxGetValue = null;
		_checkboxSetValue = null;
		CheckboxEnabled = false;


		_go.transform.parent = null;
		NGUITools.SetActive(_go, false);
	}

	public bool Available
	{
		get { return !_inUse; }
	}
}
