// Stand-in for the StartApp ad SDK: prints what a player would see. An ad shows only once the SDK is
// set up and an ad is loaded; the splash shows once; back closes an ad that is on screen.
using UnityEngine;

namespace StartApp {
	public static class StartAppWrapper {
		static bool ready, loaded, splashShown, adOnScreen, banner;

		public static void init() => ready = true;

		public static void loadAd() => loaded = ready;

		public static void showAd() {
			if (loaded) {
				loaded = false;
				Show("ad");
			}
		}

		public static void showSplash() {
			if (ready && !splashShown) {
				splashShown = true;
				Show("splash ad");
			}
		}

		/// <summary>True when an ad was on screen and is now closed.</summary>
		public static bool onBackPressed(string gameObjectName) {
			if (!adOnScreen)
				return false;
			adOnScreen = false;
			Engine.Print("StartApp: ad closed");
			return true;
		}

		public static void showBanner() => Banner(true);

		public static void hideBanner() => Banner(false);

		static void Banner(bool shown) {
			if (banner != shown)
				Engine.Print("StartApp: banner " + (shown ? "shown" : "hidden"));
			banner = shown;
		}

		static void Show(string what) {
			adOnScreen = true;
			Engine.Print("StartApp: " + what + " on screen");
		}

		internal static void Reset() => ready = loaded = splashShown = adOnScreen = banner = false;
	}
}
