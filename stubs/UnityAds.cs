// Stand-in for Unity Ads (UnityEngine.Advertisements). Nothing here reaches the network: ready is
// false unless the host or a test sets it, and shown counts the ads shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready;
		public static int shown;

		public static bool IsReady() { return ready; }
		public static void Show() { shown++; }
	}
}
