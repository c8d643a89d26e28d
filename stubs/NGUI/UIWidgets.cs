// Stand-in for NGUI 2.x widgets (UIWidget, UISprite and its sliced/tiled/filled kinds, UILabel) and the font/atlas assets: they hold their state; sizes are NGUI's relative sizes (scaled by the transform).
using System.Text;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>Size in the widget's local units (the transform's scale turns it into pixels).</summary>
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}

	/// <summary>Where the widget's top-left corner sits relative to its pivot, in relative-size units.</summary>
	public Vector2 pivotOffset
	{
		get
		{
			Vector2 v = Vector2.zero;
			if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = -0.5f;
			else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = -1f;
			if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
			else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
			return v;
		}
	}
}

public class UISprite : UIWidget
{
	string mSpriteName = "";
	UIAtlas.Sprite mSprite;

	/// <summary>Local edit: SpriteDepthUpdater leaves this sprite's depth alone.</summary>
	public bool doNotModifyBaseDepth;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	/// <summary>The atlas entry for spriteName (blank art: only its name is known).</summary>
	public UIAtlas.Sprite sprite
	{
		get
		{
			if (mSprite == null || mSprite.name != mSpriteName)
			{
				mSprite = new UIAtlas.Sprite { name = mSpriteName };
			}
			return mSprite;
		}
		set
		{
			mSprite = value;
			mSpriteName = value != null ? value.name : "";
		}
	}
}

public class UISlicedSprite : UISprite
{
}

public class UITiledSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	/// <summary>Local edit: ShrinkToFit scales the label down from originalScale so one line fits lineWidth.</summary>
	public enum Truncation
	{
		None,
		ShrinkToFit,
	}

	string mText = "";
	UIFont mFont;

	public int lineWidth;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Truncation truncationType = Truncation.None;
	public Vector3 originalScale;

	/// <summary>The label's font; a label of a blank placeholder prefab gets a blank font.</summary>
	public UIFont font
	{
		get { return mFont ?? (mFont = new UIFont()); }
		set { mFont = value; }
	}

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (truncationType == Truncation.ShrinkToFit && lineWidth > 0 && originalScale != Vector3.zero)
			{
				float width = font.CalculatePrintedSize(mText, supportEncoding, symbolStyle).x * originalScale.x;
				float f = width > lineWidth ? lineWidth / width : 1f;
				transform.localScale = new Vector3(originalScale.x * f, originalScale.y * f, originalScale.z);
			}
		}
	}

	/// <summary>The printed size of the text in font-size units, wrapped at lineWidth.</summary>
	public override Vector2 relativeSize
	{
		get
		{
			Vector2 size = font.CalculatePrintedSize(mText, supportEncoding, symbolStyle);
			float scale = transform.localScale.x;
			if (lineWidth > 0 && scale > 0f && truncationType != Truncation.ShrinkToFit)
			{
				float maxWidth = lineWidth / scale;
				if (size.x > maxWidth)
				{
					size.y = Mathf.Ceil(size.x / maxWidth) * size.y;
					size.x = maxWidth;
				}
			}
			size.x = Mathf.Max(size.x, 1f);
			size.y = Mathf.Max(size.y, 1f);
			return size;
		}
	}
}

/// <summary>A bitmap font asset. Printed sizes are estimated: half the font size per character, one font size per line.</summary>
public class UIFont : Object
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	const float kCharWidth = 0.5f;

	/// <summary>The size of the text in font-size units (NGUI's relative size), colour codes left out when encoding is on.</summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text))
		{
			return Vector2.zero;
		}
		if (encoding)
		{
			text = StripEncoding(text);
		}
		string[] lines = text.Split('\n');
		int longest = 0;
		foreach (string line in lines)
		{
			longest = Mathf.Max(longest, line.Length);
		}
		return new Vector2(longest * kCharWidth, lines.Length);
	}

	/// <summary>Drops NGUI colour codes: [rrggbb] and [-].</summary>
	static string StripEncoding(string text)
	{
		var sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '[')
			{
				if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']')
				{
					i += 2;
					continue;
				}
				if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text, i + 1, 6))
				{
					i += 7;
					continue;
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	static bool IsHex(string s, int start, int count)
	{
		for (int i = start; i < start + count; i++)
		{
			if (!System.Uri.IsHexDigit(s[i]))
			{
				return false;
			}
		}
		return true;
	}
}

public class UIAtlas : MonoBehaviour
{
	/// <summary>An atlas entry; the art is missing, so only its name and a blank 1x1 size are kept.</summary>
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
	}
}
