/*
 * Forwards screen views and events to GoogleAnalytics, dropping every call while the player has
 * analytics switched off in OptionsManager. The flag is read on each call, so changing the option
 * takes effect at once.
 */
namespace Talbedex {
	public static class Analytics {
		private static bool Enabled {
			get { return OptionsManager.Instance.analyticsEnabled; }
		}

		public static void TrackView(string screen) {
			if (!Enabled) return;
			GoogleAnalytics.SendView(screen);
		}

		public static void TrackEvent(string category, string action) {
			TrackEvent(category, action, string.Empty);
		}

		public static void TrackEvent(string category, string action, string label) {
			if (!Enabled) return;
			GoogleAnalytics.SendEvent(category, action, label);
		}

		// the plugin has no non-interactive flag, so such events go out like the others
		public static void TrackEvent(string category, string action, string label, int value, bool nonInteractive) {
			if (!Enabled) return;
			GoogleAnalytics.SendEventValue(category, action, label, value);
		}
	}
}
