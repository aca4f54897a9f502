/*
 * Exercises the settings screen: its checkboxes for music, sound and spell confirmation, and its
 * resume and restart buttons. Clicks are screen points. (708,60) opens settings from the menu or
 * the game, and (384,880) goes back to the menu. Whether a checkbox is ticked is read by comparing
 * the button's Texture with the cbChecked texture, both reached by name through Field.
 */
using System.Collections.Generic;
using System.IO;
using BririNix.Classes;
using BririNix.Screens;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChoicesToggleTheirCheckboxesAndAreSaved()
        {
            Run(Script);
            // The file is read after Run returns, so it holds the final choices: music back on,
            // sound off and confirmation off.
            var save = File.ReadAllText(SaveFile);
            Assert.Contains("<MusicVolume>1</MusicVolume>", save);
            Assert.Contains("<SoundVolume>0</SoundVolume>", save);
            Assert.Contains("<SpellConfirmation>false</SpellConfirmation>", save);

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                yield return Click(708, 60);
                var settings = Assert.IsType<SettingsScreen>(Screen);
                var checkedBox = Field<Texture2D>(settings, "cbChecked");

                // On the music row (y 200), x 434 turns music off and x 284 turns it back on. Rows
                // 300 and 400 are sound and spell confirmation.
                yield return Click(434, 200);
                Assert.Equal(0, MainGame.audioManager.GetMusicVolume());
                Assert.NotSame(checkedBox, Field<Button>(settings, "btnCbMusic").Texture);
                yield return Click(284, 200);
                Assert.Equal(1, MainGame.audioManager.GetMusicVolume());
                Assert.Same(checkedBox, Field<Button>(settings, "btnCbMusic").Texture);

                yield return Click(434, 300);
                Assert.Equal(0, MainGame.audioManager.GetSoundVolume());
                Assert.NotSame(checkedBox, Field<Button>(settings, "btnCbSound").Texture);

                yield return Click(434, 400);
                Assert.False(MainGame.gameStatusStorage.gameStatus.SpellConfirmation);
                Assert.NotSame(checkedBox, Field<Button>(settings, "btnCbSpellConfirmation").Texture);

                yield return Click(384, 880);
                Assert.IsType<MenuScreen>(Screen);
                yield return Click(384, 900);
            }
        }

        [Fact]
        public void FromTheGameResumeReturnsToItAndRestartStartsOver()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // The score is set so that resume can show it was kept.
                Playing.score = 40;

                yield return Click(708, 60);
                Assert.IsType<SettingsScreen>(Screen);
                // (384,580) is resume, which returns to the same game with level and score
                // unchanged.
                yield return Click(384, 580);
                Assert.IsType<GameScreen>(Screen);
                Assert.Equal(2, Playing.Level);
                Assert.Equal(40, Playing.score);

                yield return Click(708, 60);
                // (384,680) is restart, which starts over at level 1 with a score of 0.
                yield return Click(384, 680);
                Assert.IsType<GameScreen>(Screen);
                Assert.Equal(1, Playing.Level);
                Assert.Equal(0, Playing.score);
            }
        }

        [Fact]
        public void RestartAndResumeDoNothingUnlessOpenedFromTheGame()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToMenu();
                yield return Click(708, 60);
                // With no game running, resume and restart leave the settings screen open, and
                // Playing stays null.
                yield return Click(384, 580);
                yield return Click(384, 680);
                Assert.IsType<SettingsScreen>(Screen);
                Assert.Null(Playing);
            }
        }
    }
}
