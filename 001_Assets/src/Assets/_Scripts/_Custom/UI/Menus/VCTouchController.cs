using UnityEngine;
using System;
using System.Collections.Generic;

namespace Talbedex
{
	/// <summary>
	/// Swipe handlers for the touch controls: menus add theirs while shown and clear them when hidden.
	/// </summary>
	public class VCTouchController : MonoBehaviour
	{
		/// <summary>
		/// A list of handlers that `+=` adds to.
		/// </summary>
		public class SwipeHandlers
		{
			private List<Action> _handlers = new List<Action>();

			public static SwipeHandlers operator +(SwipeHandlers handlers, Action handler)
			{
				handlers._handlers.Add(handler);
				return handlers;
			}

			public void Clear()
			{
				_handlers.Clear();
			}

			public void Invoke()
			{
				foreach (Action handler in _handlers.ToArray())
				{
					handler();
				}
			}
		}

		public static VCTouchController Instance { get; private set; }

		public SwipeHandlers OnLeftSwipe = new SwipeHandlers();
		public SwipeHandlers OnRightSwipe = new SwipeHandlers();

		void Awake()
		{
			Instance = this;
		}
	}
}
