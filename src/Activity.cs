/*
 * Hosts the game as an Android activity. OnCreate builds MainGame, makes the game's view the
 * screen content and starts the game loop. Interstitial ads live in a static field, so game code
 * can call DisplayInterstitial without holding the activity. LoadNewAd asks for the next
 * interstitial. createAds can instead wrap the game view in a frame layout with a banner along the
 * bottom.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Android.Gms.Ads;
using BririNix.Helper;

namespace BririNix
{
    /// <summary>
    /// The listed configuration changes are handled by the running activity instead of restarting
    /// it, so the game is not rebuilt when the keyboard or screen size changes.
    /// </summary>
    [Activity(Label = "BririNix"
    , MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", AlwaysRetainTaskState = true,
    LaunchMode = LaunchMode.SingleInstance, ScreenOrientation = ScreenOrientation.Portrait,
    ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Activity : AndroidGameActivity
    {
        #region Constants
        public const bool isFree = false;
        private const string AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000"; 
        #endregion

        #region Variables
        public static InterstitialAd interstitial;
        private AdView adView; 
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            MainGame g = new MainGame();

            // The view comes from the game's service container; the cast assumes a View service is
            // registered there.
            SetContentView((View)g.Services.GetService(typeof(View)));

            g.Run();
        }

        void adListener_AdClosed()
        {
            LoadNewAd();
        }

        static void LoadNewAd()
        {
            try
            {
                // Any exception from the request is swallowed, so a failed load never reaches the
                // ad-closed handler.
                interstitial.LoadAd(new AdRequest.Builder().Build());
            }
            catch
            {
            }
        }

        public static void DisplayInterstitial()
        {
            // Nothing is shown while interstitial is null or still loading, so early calls are
            // harmless no-ops.
            if (interstitial != null)
            {
                if (interstitial.IsLoaded)
                {
                    interstitial.Show();
                }
            }
        }

        private void createAds(MainGame g)
        {
            //Create a main layout
            FrameLayout mainLayout = new FrameLayout(this);

            //Create a linear layout for banner
            LinearLayout linearLayout = new LinearLayout(this);
            linearLayout.Orientation = Android.Widget.Orientation.Horizontal;
            // The row sits on top of the game view, and its gravity puts the banner at the bottom
            // centre.
            linearLayout.SetGravity(GravityFlags.CenterHorizontal | GravityFlags.Bottom);

            //Add gameview
            mainLayout.AddView((View)g.Services.GetService(typeof(View)));

            //Create the adView
            adView = new AdView(this);
            adView.AdUnitId = AD_UNIT_ID;
            adView.AdSize = AdSize.Banner;

            //AddBanner to layout
            linearLayout.AddView(adView);

            //LinearLayout to MainLayout
            mainLayout.AddView(linearLayout);

            //set layout as content
            SetContentView(mainLayout);

            try
            {
                // The emulator is marked as a test device for this request.
                AdRequest adRequest = new AdRequest.Builder()
                    .AddTestDevice(AdRequest.DeviceIdEmulator)
                          .Build();

                adView.LoadAd(adRequest);
            }
            catch (Exception)
            {
            }
        }
    }
}
