/*
 * Reaches level 2 and lays a board on which no shot can take a rune, with the score at 30. It then
 * waits for the game-over message and clicks it. The click must store the result, show the scores,
 * and restart the same level with the score cleared. The save file is read after the game has
 * ended.
 */
using System.Collections.Generic;
using System.IO;
using BririNix.Classes.Message;
using BririNix.Classes.World;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class GameOverTests
    {
        [Fact]
        public void WithNoShotLeftAClickEntersTheResultAndRestartsTheLevel()
        {
            Run(Script);
            var save = File.ReadAllText(SaveFile);
            Assert.Contains("<Level>2</Level>", save);
            Assert.Contains("<Score>30</Score>", save);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // Every row and column is either empty or closed at both ends.
                Board((0, 0, CellColors.Blue), (6, 0, CellColors.Silver), (0, 8, CellColors.Green), (6, 8, CellColors.Orange));
                Playing.score = 30;

                yield return Until(() => MainGame.message.isVisible);
                // Game over uses the Black message type.
                Assert.Equal(MessageType.Black, Field<MessageType>(MainGame.message, "currentMsgType"));
                // It waits for the click.
                yield return 120;
                Assert.True(MainGame.message.isVisible);
                Assert.IsType<GameScreen>(Screen);

                yield return Click(384, 512);
                Assert.IsType<ScoresScreen>(Screen);
                var players = MainGame.gameStatusStorage.gameStatus.Players;
                // The result goes to the first player's entry, which holds level 2 and score 30.
                Assert.Equal(0, ScoresScreen.currentResult);
                Assert.Equal(2, players[0].Level);
                Assert.Equal(30, players[0].Score);
                Assert.Equal(2, Playing.Level);
                // The level stays at 2 while the score goes back to 0, so the same level starts
                // again.
                Assert.Equal(0, Playing.score);
            }
        }
    }
}
