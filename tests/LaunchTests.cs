using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BririNix.Screens;
using Xunit;

namespace BririNix.Tests
{
    public class LaunchTests
    {
        [Fact]
        public async Task TheLauncherShowsTheLogoThenTheMenu()
        {
            Play.NewSaveFolder();
            MainGame.screenManager = null;
            var main = typeof(Android.App.Activity).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var host = Play.OnGameThread(() => main.Invoke(null, null));

            var clock = Stopwatch.StartNew();
            while (MainGame.screenManager?.GetCurrentScreen() == null && clock.Elapsed.TotalSeconds < 30)
                Thread.Sleep(10);
            var started = clock.Elapsed;
            Assert.IsType<LogoScreen>(MainGame.screenManager.GetCurrentScreen());

            while (!(MainGame.screenManager.GetCurrentScreen() is MenuScreen) && clock.Elapsed.TotalSeconds < 30)
                Thread.Sleep(10);
            Assert.IsType<MenuScreen>(MainGame.screenManager.GetCurrentScreen());
            Assert.InRange((clock.Elapsed - started).TotalSeconds, 4.5, 8);

            Play.Games.Add(MainGame.instance);
            MainGame.instance.Exit();
            await host.WaitAsync(TimeSpan.FromSeconds(30));
        }
    }
}
