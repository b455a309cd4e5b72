// Stand-in for the AdMob plug-in (namespace admob). Nothing here reaches the network: it keeps the
// banner now showing, and counts the interstitials shown; ready is false unless the host or a test sets it.
namespace admob
{
	public static class AdSize { public const string Banner = "Banner", MediumRectangle = "MediumRectangle"; }
	public static class AdPosition { public const string TOP_LEFT = "TOP_LEFT", MIDDLE_LEFT = "MIDDLE_LEFT"; }

	public class Admob
	{
		static readonly Admob instance = new Admob();
		public static bool ready;
		public static int shown;
		/// <summary>The banner now showing, as "size position", or null.</summary>
		public static string banner;

		public static Admob Instance() { return instance; }
		public void removeBanner(string key) { banner = null; }
		public void showBannerRelative(string size, string position, int marginY, string key) { banner = size + " " + position; }
		public bool isInterstitialReady() { return ready; }
		public void showInterstitial() { shown++; }
		public void loadInterstitial() { }
	}
}
