/*
 * Detects horizontal swipes from NGUI's UICamera touch state and calls the handlers registered for
 * left or right swipes. Instance is set in Awake, so the last controller to wake is the one
 * callers reach. Each touch is measured from where it started and fires at most one swipe.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Talbedex
{
	public class VCTouchController : MonoBehaviour
	{
		// Each handler once: the batch details add theirs again on each page.
		public class SwipeHandlers
		{
			private List<Action> _handlers = new List<Action>();

			/// <summary>
			/// Adds the handler in place and returns the same instance, so `OnLeftSwipe += h` keeps
			/// the shared list; an equal delegate already in it is skipped.
			/// </summary>
			public static SwipeHandlers operator +(SwipeHandlers handlers, Action handler)
			{
				if (!handlers._handlers.Contains(handler))
				{
					handlers._handlers.Add(handler);
				}
				return handlers;
			}

			public void Clear()
			{
				_handlers.Clear();
			}

			public void Invoke()
			{
				// Iterates over a snapshot, so a handler may Clear or add handlers while the swipe
				// is being delivered.
				foreach (Action handler in _handlers.ToArray())
				{
					handler();
				}
			}
		}

		public static VCTouchController Instance { get; private set; }

		public SwipeHandlers OnLeftSwipe = new SwipeHandlers();
		public SwipeHandlers OnRightSwipe = new SwipeHandlers();

		/// <summary>
		/// Measured in the same units as UICamera.lastTouchPosition.
		/// </summary>
		private const float SwipeDistance = 100f;

		private Vector2? _touchOrigin;
		private bool _swiped;

		void Awake()
		{
			Instance = this;
		}

		// Runs only while enabled: a modal disables it. One swipe a touch.
		void Update()
		{
			if (!UICamera.isTouching)
			{
				// Releasing the touch forgets the origin, so the next touch starts a new
				// measurement.
				_touchOrigin = null;
				return;
			}
			if (_touchOrigin == null)
			{
				_touchOrigin = UICamera.lastTouchPosition;
				_swiped = false;
			}
			// Example: origin (200, 300) and current (80, 320) give x -120; it passes 100 and
			// outweighs the y of 20, so OnLeftSwipe fires.
			Vector2 swipe = UICamera.lastTouchPosition - _touchOrigin.Value;
			if (!_swiped && Mathf.Abs(swipe.x) > SwipeDistance && Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
			{
				_swiped = true;
				(swipe.x < 0f ? OnLeftSwipe : OnRightSwipe).Invoke();
			}
		}
	}
}
