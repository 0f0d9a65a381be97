// Stand-in for the SocialConnector plug-in (the platform's share sheet): prints what would be shared.
public static class SocialConnector
{
	public static void Share(string text, string url)
	{
		System.Console.WriteLine("Share: " + text + url);
	}
}
