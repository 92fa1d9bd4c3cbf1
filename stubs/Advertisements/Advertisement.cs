// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here, so no ad is ever ready.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() => false;

		public static void Show() => Engine.Print("Unity Ads: ad on screen");
	}
}
