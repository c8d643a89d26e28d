// Stand-in for NGUI 2.x controls (UIEventListener, UICheckbox, UISlider, UIInput, UIButtonColor), with this game's local edits: they hold their state and raise their events.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null) onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UICheckbox : MonoBehaviour
{
	/// <summary>Local edit: the handler gets the checkbox, not the state.</summary>
	public delegate void OnStateChange(UICheckbox checkbox);

	public OnStateChange onStateChange;
	/// <summary>Radio group: checking this box unchecks the others under the root that share it; a tap doesn't uncheck it.</summary>
	public Transform radioButtonRoot;

	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value) Set(value); }
	}

	/// <summary>Local edit: the public face of Set.</summary>
	public void PublicSet(bool state)
	{
		Set(state);
	}

	protected void Set(bool state)
	{
		if (mChecked == state)
		{
			return;
		}
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
			{
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			}
		}
		mChecked = state;
		if (onStateChange != null) onStateChange(this);
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

public class UISlider : MonoBehaviour
{
	/// <summary>Local edit: the handler gets the slider.</summary>
	public delegate void OnValueChange(UISlider slider);

	public OnValueChange onChange;
	public Vector2 fullSize = Vector2.zero;

	Transform mThumb;
	float mValue = 1f;

	/// <summary>The draggable thumb; on a blank placeholder prefab it is the child named "Thumb".</summary>
	public Transform thumb
	{
		get
		{
			if (mThumb == null && gameObject.isPlaceholder) mThumb = transform.Find("Thumb");
			return mThumb;
		}
		set { mThumb = value; }
	}

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (val < 0.001f) val = 0f;
			if (mValue == val)
			{
				return;
			}
			mValue = val;
			if (onChange != null) onChange(this);
		}
	}

	/// <summary>The arrow keys move a selected slider by an eighth.</summary>
	void OnKey(KeyCode key)
	{
		if (key == KeyCode.LeftArrow) sliderValue = mValue - 0.125f;
		else if (key == KeyCode.RightArrow) sliderValue = mValue + 0.125f;
	}
}

public class UIInput : MonoBehaviour
{
	public delegate char Validator(string currentText, char nextChar);
	public delegate void OnSubmit(string inputString);

	const string kCaret = "|";

	public Validator validator;
	public OnSubmit onSubmit;

	UILabel mLabel;
	string mText = "";
	string mDefaultText = "";
	bool mDoInit = true;

	void Init()
	{
		if (mDoInit)
		{
			mDoInit = false;
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			if (mLabel != null) mDefaultText = mLabel.text;
		}
	}

	/// <summary>The label showing the text (the first one below the input unless set).</summary>
	public UILabel label
	{
		get
		{
			Init();
			return mLabel;
		}
		set { mLabel = value; }
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (!value && UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
			else if (value) UICamera.selectedObject = gameObject;
		}
	}

	public string text
	{
		get
		{
			Init();
			return mText;
		}
		set
		{
			Init();
			mText = value ?? "";
			UpdateLabel();
		}
	}

	void UpdateLabel()
	{
		if (label != null)
		{
			string shown = string.IsNullOrEmpty(mText) && !selected ? mDefaultText : mText;
			label.text = selected ? shown + kCaret : shown;
		}
	}

	/// <summary>Selection (UICamera.selectedObject) starts and ends the editing.</summary>
	protected virtual void OnSelect(bool isSelected)
	{
		Init();
		if (label != null && enabled && gameObject.activeInHierarchy)
		{
			if (isSelected)
			{
				mText = label.text == mDefaultText ? "" : label.text;
			}
			UpdateLabel();
		}
	}

	/// <summary>Typed characters, as the keyboard delivers them: '\b' deletes, '\n' or '\r' submits, the rest go through the validator.</summary>
	internal void Append(string input)
	{
		foreach (char ch in input)
		{
			char c = ch;
			if (c == '\b')
			{
				if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
			}
			else if (c == '\r' || c == '\n')
			{
				UpdateLabel();
				if (onSubmit != null) onSubmit(mText);
				selected = false;
				return;
			}
			else if (c >= ' ')
			{
				if (validator != null) c = validator(mText, c);
				if (c == 0) continue;
				mText += c;
			}
		}
		UpdateLabel();
	}
}

public class UIButtonColor : MonoBehaviour
{
	Color mColor = Color.white;

	public Color defaultColor
	{
		get { return mColor; }
		set { mColor = value; }
	}
}
