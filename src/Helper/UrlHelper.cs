/*
 * Opens a URL through an Android view intent started from the game's activity; any failure, such
 * as an unparsable URL, is silently ignored.
 */
using Android.Content;
using Android.Net;
using Microsoft.Xna.Framework;

namespace BririNix.Helper
{
    public static class UrlHelper
    {
        public static void OpenUrl(string url)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView, Uri.Parse(url));
                Game.Activity.StartActivity(intent);
            }
            catch
            {
            }
        }
    }
}
