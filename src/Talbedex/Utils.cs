/*
 * Static helpers shared across the game: prefab instantiation from Resources, a frame-driven queue
 * of delayed calls, random picks, clamping, in-game month formatting and shrinking labels to fit.
 * The delayed calls live in one static list that only advances when something calls Utils.Update
 * once per frame; nothing in this class calls it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MetaFiz;

namespace Talbedex {
	public static class Utils {
		#region prefabs
		public static GameObject InstantiateGameObject(string resourcePath) {
			return InstantiateGameObject(resourcePath, null);
		}

		public static GameObject InstantiateGameObject(string resourcePath, Transform parent) {
			// The path is relative to a Resources folder and has no file extension; a missing
			// prefab is logged and null is returned.
			GameObject prefab = Resources.Load(resourcePath) as GameObject;
			if (prefab == null) {
				Log.Error("Cannot load prefab " + resourcePath);
				return null;
			}

			GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
			// Instantiate appends "(Clone)" to the name, so the prefab's name is restored.
			go.name = prefab.name;
			if (parent != null) {
				// Setting parent keeps the world pose, so the prefab's local position, rotation
				// and scale are copied again under the new parent.
				go.transform.parent = parent;
				go.transform.localPosition = prefab.transform.localPosition;
				go.transform.localRotation = prefab.transform.localRotation;
				go.transform.localScale = prefab.transform.localScale;
			}
			return go;
		}
		#endregion

		#region delayed calls
		private class DelayedCall {
			public Action action;
			public float secondsLeft;
		}

		private static List<DelayedCall> _delayedCalls = new List<DelayedCall>();

		public static void CallLater(Action action) {
			// A delay of zero runs the action on the next Utils.Update.
			CallLater(action, 0);
		}

		public static void CallLater(Action action, float delaySeconds) {
			_delayedCalls.Add(new DelayedCall { action = action, secondsLeft = delaySeconds });
		}

		public static void Update() {
			if (_delayedCalls.Count == 0) {
				return;
			}

			// Iterates over a snapshot, so an action that calls CallLater adds its call to the
			// list without breaking the loop, and that call starts counting down on the next
			// Update.
			foreach (DelayedCall call in _delayedCalls.ToArray()) {
				// Example: a 0.5 s call with 0.2 s frames has 0.3, then 0.1, then -0.1 left and
				// runs on the third Update.
				call.secondsLeft -= Time.deltaTime;
				if (call.secondsLeft <= 0) {
					_delayedCalls.Remove(call);
					call.action();
				}
			}
		}
		#endregion

		#region random
		// max included
		public static int RandomRange(int min, int max) {
			// Unity's int Random.Range excludes its max, so 1 is added: RandomRange(1, 3) returns
			// 1, 2 or 3.
			return UnityEngine.Random.Range(min, max + 1);
		}

		public static float RandomRange(float min, float max) {
			return UnityEngine.Random.Range(min, max);
		}

		public static float RandomValue {
			get { return UnityEngine.Random.value; }
		}

		/// <summary>
		/// Returns null for a null list or when no item has a positive quantity; otherwise picks an
		/// item with chance proportional to its quantity.
		/// </summary>
		public static T SelectWeightedItem<T>(IEnumerable<MetaQuantityPair<T>> weightedItems) where T : Meta {
			if (weightedItems == null) {
				return null;
			}

			MetaQuantityPair<T>[] pairs = weightedItems.Where(x => x.quantity > 0).ToArray();
			float total = pairs.Sum(x => x.quantity);
			if (total <= 0) {
				return null;
			}

			// Example: quantities 1 and 3 give total 4; a random value of 0.5 makes pick 2, which
			// is 1 after the first item and -2 after the second, so the second is chosen.
			float pick = RandomValue * total;
			foreach (MetaQuantityPair<T> pair in pairs) {
				pick -= pair.quantity;
				if (pick <= 0) {
					return pair.GetMetaItem();
				}
			}
			// Reached only if rounding leaves pick above zero after the last item.
			return pairs[pairs.Length - 1].GetMetaItem();
		}
		#endregion

		#region math
		public static bool Approx(float a, float b) {
			return Mathf.Approximately(a, b);
		}

		public static int Clamp(int value, int min, int max) {
			return Mathf.Clamp(value, min, max);
		}

		public static float Clamp(float value, float min, float max) {
			return Mathf.Clamp(value, min, max);
		}
		#endregion

		#region dates
		public static string GetPrettyDateString(float months) {
			int wholeMonths = Mathf.FloorToInt(months);
			// Months count from zero: 14.7 floors to 14, giving "Y2 M3".
			return string.Format("Y{0} M{1}", wholeMonths / 12 + 1, wholeMonths % 12 + 1);
		}

		/// <summary>
		/// The range includes openMonth and excludes closeMonth; equal bounds match nothing.
		/// </summary>
		public static bool MonthsIsWithinMonthsRange(float months, float openMonth, float closeMonth) {
			if (openMonth <= closeMonth) {
				return months >= openMonth && months < closeMonth;
			}
			// When openMonth is larger the range wraps: open 10 and close 2 match 11 and 1 but not
			// 5.
			return months >= openMonth || months < closeMonth;
		}
		#endregion

		#region labels
		public static void ShrinkLabelToFit(this UILabel label, int maxLines = 1) {
			// A zero originalScale means none has been recorded, so the label's current scale
			// becomes the reference.
			if (label.originalScale == Vector3.zero) {
				label.originalScale = label.cachedTransform.localScale;
			}

			// Scaling always starts from the recorded scale, so repeated calls do not shrink the
			// label further each time.
			Vector3 scale = label.originalScale;
			float width = label.font.CalculatePrintedSize(label.text, label.supportEncoding, label.symbolStyle).x * scale.x;
			float maxWidth = label.lineWidth * maxLines;
			// Example: printed width 500 with lineWidth 300 and maxLines 1 gives factor 0.6; a
			// lineWidth of zero leaves the scale as recorded.
			float factor = (label.lineWidth > 0 && width > maxWidth) ? maxWidth / width : 1f;
			label.cachedTransform.localScale = new Vector3(scale.x * factor, scale.y * factor, scale.z);
		}
		#endregion
	}
}
