/*
 * Opens Help from Settings and clicks through its pictures until they wrap round, then goes back
 * to Settings with the button at the bottom.
 */
using System.Collections.Generic;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class HelpTests
    {
        [Fact]
        public void EachClickShowsTheNextPictureAndBackReturnsToSettings()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                // The settings button at the top right, then Help within Settings.
                yield return Click(708, 60);
                yield return Click(384, 780);
                var help = Assert.IsType<HelpScreen>(Screen);
                Assert.Equal(0, Field<int>(help, "currentHelp"));

                for (int page = 1; page <= 7; page++)
                {
                    yield return Click(384, 500, 3);
                    // There are seven pictures, so the seventh click wraps back to the first (7 %
                    // 7 = 0).
                    Assert.Equal(page % 7, Field<int>(help, "currentHelp"));
                }

                yield return Click(384, 900);
                Assert.IsType<SettingsScreen>(Screen);
            }
        }
    }
}
