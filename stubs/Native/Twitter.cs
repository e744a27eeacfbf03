// Stand-in for the native share plugin's Twitter class: posts nothing; keeps the last post so a host can see it.
public static class Twitter
{
	public static string LastText, LastUrl, LastImagePath;

	public static void Post(string text, string url, string imagePath)
	{
		LastText = text;
		LastUrl = url;
		LastImagePath = imagePath;
	}
}
