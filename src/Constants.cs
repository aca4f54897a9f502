/*
 * Holds shared static settings: the 768×1024 native playfield size that MainGame scales to the
 * screen, the clear and shadow colors, and link strings for outside pages.
 */
using Microsoft.Xna.Framework;

public static class Constants
{
    public static Vector2 NATIVE_RESOLUTION = new Vector2(768, 1024);

    public static Color BACKGROUND_COLOR = new Color(35, 37, 51);
    /// <summary>
    /// Black at 30% alpha; DrawShadow uses it when no shadow color is passed.
    /// </summary>
    public static Color SHADOW_COLOR = Color.Black * 0.3f;

    public static string URL_MAYZUSGAMES = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public static string URL_OKPAY = "https://www.okpay.com";
    public static string URL_MONEYPOLO = "https://www.okpay.com";

    public static string URL_YOUTUBE = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";
    public static string URL_FACEBOOK = "https://www.facebook.com/example-studio/timeline/";
    public static string URL_TWITER = "https://twitter.com/ExampleStudio";
    public static string URL_BLOG = "http://blog.studio.example";
}
