// Stand-in for the Vungle ad SDK. Nothing here reaches the network: ready is false unless the host
// or a test sets it, and shown counts the ads played.
public static class Vungle
{
	public static bool ready;
	public static int shown;

	public static bool isAdvertAvailable(string placement) { return ready; }
	public static void playAd(string placement) { shown++; }
	public static void loadAd(string placement) { }
}
