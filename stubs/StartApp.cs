// Stand-in for the StartApp ad SDK, the game's last fallback. Nothing here reaches the network:
// shown counts the ads the game asked for.
namespace StartApp
{
	public static class StartAppWrapper
	{
		public static int shown;

		public static void showAd() { shown++; }
		public static void loadAd() { }
	}
}
