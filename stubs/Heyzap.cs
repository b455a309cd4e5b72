// Stand-in for the Heyzap ad SDK. Nothing here reaches the network: ready is false unless the host
// or a test sets it, and shown counts the interstitials shown.
namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public static bool ready;
		public static int shown;

		public static bool IsAvailable() { return ready; }
		public static void Show() { shown++; }
		public static void Fetch() { }
	}
}
