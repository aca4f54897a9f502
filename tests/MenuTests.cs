using System.Collections.Generic;
using System.IO;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class MenuTests
    {
        [Fact]
        public void PlayOpensTheGame()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToGame();
                Assert.Equal(1, World.Level);
            }
        }
    }
}
