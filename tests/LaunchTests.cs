using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BririNix.Managers.Screen;
using Xunit;

namespace BririNix.Tests
{
    public class LaunchTests
    {
        /// <summary>
        /// Stands in the menu's place and notes the thread that opens it.
        /// </summary>
        private class MenuScreen : BririNix.Screens.MenuScreen
        {
            public int thread;

            public override void Initialize()
            {
                thread = Environment.CurrentManagedThreadId;
                base.Initialize();
            }
        }

        [Fact]
        public async Task TheLauncherShowsTheLogoThenTheMenu()
        {
            Play.NewSaveFolder();
            // Cleared, so the first wait loop sees only the manager created by this launch.
            MainGame.screenManager = null;
            var main = typeof(Android.App.Activity).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            int gameThread = 0;
            var host = Play.OnGameThread(() => { gameThread = Environment.CurrentManagedThreadId; main.Invoke(null, null); });

            var clock = Stopwatch.StartNew();
            while (MainGame.screenManager?.GetCurrentScreen() == null && clock.Elapsed.TotalSeconds < 30)
                Thread.Sleep(10);
            var started = clock.Elapsed;
            Assert.IsType<BririNix.Screens.LogoScreen>(MainGame.screenManager.GetCurrentScreen());
            var screens = Play.Field<List<Screen>>(MainGame.screenManager, "screens");
            var menu = new MenuScreen();
            // The manager finds screens by Name, so this entry must be replaced while the logo
            // still shows.
            screens[screens.FindIndex(screen => screen.Name == menu.Name)] = menu;

            while (!(MainGame.screenManager.GetCurrentScreen() is MenuScreen) && clock.Elapsed.TotalSeconds < 30)
                Thread.Sleep(10);
            Assert.IsType<MenuScreen>(MainGame.screenManager.GetCurrentScreen());
            // The logo stays up between 4.5 and 8 seconds before the menu opens.
            Assert.InRange((clock.Elapsed - started).TotalSeconds, 4.5, 8);
            // The menu is initialised on the thread that ran Main.
            Assert.Equal(gameThread, menu.thread);

            // Kept referenced, as every game of the run is.
            Play.Games.Add(MainGame.instance);
            MainGame.instance.Exit();
            // WaitAsync throws a TimeoutException if Main has not returned within 30 seconds.
            await host.WaitAsync(TimeSpan.FromSeconds(30));
        }
    }
}
