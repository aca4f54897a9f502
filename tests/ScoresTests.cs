/*
 * Checks the stored high-score list. The scores screen shows saved players highest first.
 * GameStatus.Add keeps ten players in falling order and returns the place where a new result
 * lands.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BririNix.Classes.Storage;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class ScoresTests
    {
        [Fact]
        public void TheScoresScreenListsTheSavedResultsHighestFirst()
        {
            // The players are saved out of order, 15, 90 and 40, so the screen's listing shows the
            // sorting.
            NewSaveFolder("<GameStatus><Players>"
                + "<Player><Level>2</Level><Score>15</Score></Player>"
                + "<Player><Level>5</Level><Score>90</Score></Player>"
                + "<Player><Level>3</Level><Score>40</Score></Player>"
                + "</Players></GameStatus>");
            Run(Script, newSaveFolder: false);

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                yield return Click(384, 740);
                Assert.IsType<ScoresScreen>(Screen);
                Assert.Equal(new[] { 90, 40, 15 }, MainGame.gameStatusStorage.gameStatus.Players.Select(p => p.Score));
                Assert.Equal(-1, ScoresScreen.currentResult);
                yield return Click(384, 880);
                Assert.IsType<MenuScreen>(Screen);
            }
        }

        [Fact]
        public void TheTopTenKeepsTheHighestScoresAndTellsWhereANewOneStands()
        {
            var status = new GameStatus();
            for (int i = 1; i <= 10; i++)
                status.Add(new Player { Level = 1, Score = i * 10 });

            var third = new Player { Level = 4, Score = 85 };
            // 85 lands below 100 and 90, at index 2 counting from 0. The lowest score, 10, drops
            // out so the list stays at ten.
            Assert.Equal(2, status.Add(third));
            Assert.Equal(10, status.Players.Count);
            Assert.Equal(new[] { 100, 90, 85, 80, 70, 60, 50, 40, 30, 20 }, status.Players.Select(p => p.Score));

            // 5 is below the lowest score kept, 20, so it is not placed and Add returns -1.
            Assert.Equal(-1, status.Add(new Player { Level = 9, Score = 5 }));
            Assert.Equal(10, status.Players.Count);
        }
    }
}
