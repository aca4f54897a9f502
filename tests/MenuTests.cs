using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class MenuTests
    {
        [Fact]
        public void PlayScoresAndCreditsOpenTheirScreens()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                // Forty frames after release, so the game screen has opened before it is checked.
                yield return Click(384, 640, 40);
                Assert.IsType<GameScreen>(Screen);
                Assert.NotNull(Playing);

                // Settings' Exit leads back to the menu.
                yield return Click(708, 60);
                // Exit in Settings sits at the same point as the Back buttons of Scores and
                // Credits.
                yield return Click(384, 880);
                Assert.IsType<MenuScreen>(Screen);

                yield return Click(384, 740);
                Assert.IsType<ScoresScreen>(Screen);
                yield return Click(384, 880);
                Assert.IsType<MenuScreen>(Screen);

                yield return Click(384, 820);
                Assert.IsType<CreditsScreen>(Screen);
                yield return Click(384, 880);
                Assert.IsType<MenuScreen>(Screen);
            }
        }

        [Fact]
        public void ExitSavesAndEndsTheGame()
        {
            bool exited = true;
            Run(Script);
            Assert.True(exited);
            // The save is only written when the game exits, because none existed at the menu.
            Assert.Contains("<GameStatus", File.ReadAllText(SaveFile));

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                Assert.False(File.Exists(SaveFile));
                yield return Click(384, 900);
                // Reached only if the game kept running after the click.
                exited = false;
            }
        }

        [Fact]
        public void EachLinkOpensItsUrlAsAViewIntent()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // StartActivity writes one line per intent to the console, so that output goes into a
            // buffer until the run ends.
            Console.SetOut(output);
            try
            {
                Run(Script);
            }
            finally
            {
                Console.SetOut(console);
            }
            // TrimEntries strips any carriage return left by splitting on '\n'. The expected order
            // is the order of the clicks from top to bottom.
            Assert.Equal(new[] { Constants.URL_BLOG, Constants.URL_FACEBOOK, Constants.URL_TWITER, Constants.URL_YOUTUBE, Constants.URL_OKPAY, Constants.URL_MONEYPOLO, Constants.URL_MAYZUSGAMES }
                .Select(url => "android.intent.action.VIEW " + url),
                output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                // The link buttons run down a column at x = 724.
                foreach (var y in new[] { 240, 312, 384, 456, 568, 640, 720 })
                    yield return Click(724, y);
            }
        }
    }
}
