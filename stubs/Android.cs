// Stand-in for the Android host (Mono for Android's Android.* namespaces): this desktop build has
// no Android, so these types carry only what the game's launcher and link helper call. The host's
// Main is here too: it does what Android does for the MainLauncher activity.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        /// <summary>
        /// Android creates the MainLauncher activity and calls its OnCreate. On a phone the game
        /// fills the screen; here it runs in a portrait desktop window with the pointer shown.
        /// </summary>
        static void Main()
        {
            BririNix.MainGame.fullScreen = false;
            BririNix.MainGame.mouseVisible = true;
            Activity activity = new BririNix.Activity();
            activity.OnCreate(null);
        }

        protected virtual void OnCreate(Android.OS.Bundle bundle)
        {
        }

        /// <summary>
        /// The desktop MonoGame registers no View service, so the game hands in null.
        /// </summary>
        public void SetContentView(Android.Views.View view)
        {
        }

        /// <summary>
        /// The activity ends when the game loop in OnCreate returns; there is nothing else to close.
        /// </summary>
        public void Finish()
        {
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// There is no other app to hand the intent to: it is written to standard output.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Console.WriteLine("{0} {1}", intent.Action, intent.Data);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }

    public enum ScreenOrientation { Unspecified, Landscape, Portrait }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Graphics
{
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Android.Content.Context context)
        {
        }
    }

    [Flags]
    public enum GravityFlags { CenterHorizontal = 0x01, Bottom = 0x50 }
}

namespace Android.Widget
{
    using System.Collections.Generic;
    using Android.Views;

    public enum Orientation { Horizontal, Vertical }

    public class FrameLayout : View
    {
        protected readonly List<View> children = new List<View>();

        public FrameLayout(Android.Content.Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            children.Add(child);
        }
    }

    public class LinearLayout : FrameLayout
    {
        private GravityFlags gravity;

        public Orientation Orientation { get; set; }

        public LinearLayout(Android.Content.Context context) : base(context)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
            this.gravity = gravity;
        }
    }
}
