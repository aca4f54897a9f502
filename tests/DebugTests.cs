/*
 * Opens the menu, presses F1, reads the overlay's private text by reflection, and checks it; a
 * second F1 hides the overlay.
 */
using System.Collections.Generic;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class DebugTests
    {
        [Fact]
        public void F1ShowsAndHidesTheOverlay()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                yield return Key("F1");
                Assert.True(Debug.Instance.visible);
                var text = Field<string>(Debug.Instance, "debugText");
                Assert.Contains("CurrentScreen: MenuScreen", text);
                // ToMenu reaches the menu from the logo, so the logo is the previous screen.
                Assert.Contains("PrevScreen: LogoScreen", text);
                Assert.Contains("FPS: ", text);

                yield return Key("F1");
                Assert.False(Debug.Instance.visible);
            }
        }
    }
}
