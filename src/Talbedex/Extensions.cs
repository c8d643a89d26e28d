/*
 * Extension methods that set one axis of a Transform's local position or scale, show or hide a
 * GameObject through NGUITools, scale an NGUI sprite to a multiple of its atlas size, and clamp a
 * float.
 */
using UnityEngine;

namespace Talbedex {
	public static class Extensions {
		#region Transform
		public static void SetLocalPositionX(this Transform t, float x) {
			// localPosition returns a copy of the struct, so the axis is changed on a local and
			// the whole vector is written back; the same holds for each setter below.
			Vector3 p = t.localPosition;
			p.x = x;
			t.localPosition = p;
		}

		public static void SetLocalPositionY(this Transform t, float y) {
			Vector3 p = t.localPosition;
			p.y = y;
			t.localPosition = p;
		}

		public static void SetLocalPositionZ(this Transform t, float z) {
			Vector3 p = t.localPosition;
			p.z = z;
			t.localPosition = p;
		}

		public static void SetLocalScaleX(this Transform t, float x) {
			Vector3 s = t.localScale;
			s.x = x;
			t.localScale = s;
		}

		public static void SetLocalScaleY(this Transform t, float y) {
			Vector3 s = t.localScale;
			s.y = y;
			t.localScale = s;
		}
		#endregion

		#region GameObject
		public static void SetVisible(this GameObject go, bool visible) {
			NGUITools.SetActive(go, visible);
		}
		#endregion

		#region UISprite
		/// <summary>
		/// Scales the sprite's atlas rectangle by scale and returns the unscaled atlas height, so a
		/// caller can work out the height that was applied.
		/// </summary>
		public static float ScaleAbsolute(this UISprite sprite, float scale, bool adjustForPointFiltering = false, float maximumHeightPercentage = -1) {
			Rect outer = sprite.sprite.outer;
			// A non-positive maximumHeightPercentage turns the cap off; otherwise it is a fraction
			// of the UI root's manualHeight.
			if (maximumHeightPercentage > 0) {
				float maxHeight = FizMain.Instance.uiRoot.manualHeight * maximumHeightPercentage;
				// Example: outer height 100, manualHeight 720 and percentage 0.5 give maxHeight
				// 360; scale 4 would make 400, so scale drops to 3.6, and with point filtering it
				// is then floored to 3.
				if (outer.height * scale > maxHeight) {
					scale = maxHeight / outer.height;
				}
			}

			// with point filtering only a whole scale keeps the pixels square
			if (adjustForPointFiltering && scale > 1) {
				scale = Mathf.Floor(scale);
			}

			// The transform's scale carries the sprite's pixel size, so width and height are both
			// multiplied out; z stays 1.
			sprite.cachedTransform.localScale = new Vector3(outer.width * scale, outer.height * scale, 1);
			return outer.height;
		}
		#endregion

		#region numbers
		public static float Clamp(this float value, float min, float max) {
			return Mathf.Clamp(value, min, max);
		}
		#endregion
	}
}
