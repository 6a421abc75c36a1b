/*
 * Stand-in for the SocialConnector share plug-in: no share sheet exists here, so it prints what
 * it would share.
 */
namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl)
        {
            System.Console.WriteLine("[Share] " + text.Replace("\n", " ") + " | " + url.Replace("\n", " ") + " | " + textureUrl);
        }
    }
}
