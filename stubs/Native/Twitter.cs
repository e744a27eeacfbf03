// Stand-in for the native share plugin's Twitter class: posts nothing.
public static class Twitter
{
	public static void Post(string text, string url, string imagePath)
	{
	}
}
