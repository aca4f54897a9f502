// Stand-in for the Android parts of MonoGame (MonoGame.Framework.Android), which no registry here
// serves: the activity base class and the static Game.Activity that it sets.
using Android.OS;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Game.Activity = this;
        }
    }

    public static class AndroidGameExtensions
    {
        private static AndroidGameActivity activity;

        extension(Game)
        {
            /// <summary>
            /// The activity that hosts the game, as MonoGame's Android build gives it.
            /// </summary>
            public static AndroidGameActivity Activity
            {
                get { return activity; }
                set { activity = value; }
            }
        }
    }
}
