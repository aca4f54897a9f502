/*
 * Checks that the game state is written to the save file when the player leaves, and that it is
 * read back on the next start. The first test runs two sessions. Play reaches level 3, sets the
 * score, a spell count and a creature percent, then leaves. The file is checked between the two
 * runs, and Resume starts again in the same folder (newSaveFolder: false). A save that fails to
 * parse must leave every default in place.
 */
using System.Collections.Generic;
using System.IO;
using BririNix.Screens;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ExitWritesTheGameAndTheNextStartResumesIt()
        {
            Run(Play);
            var save = File.ReadAllText(SaveFile);
            Assert.Contains("<level>3</level>", save);
            Assert.Contains("<scores>40</scores>", save);
            Assert.Contains("<greenAnimalPercent>12</greenAnimalPercent>", save);
            Assert.Contains("<greenAnimalisActive>true</greenAnimalisActive>", save);
            Assert.Contains("<greenSpellisActive>true</greenSpellisActive>", save);
            Assert.Contains("<violetSpellCount>2</violetSpellCount>", save);

            Run(Resume, newSaveFolder: false);

            IEnumerable<object> Play()
            {
                yield return ToLevel2();
                // N skips to level 3, and the values set afterwards are the ones the file must
                // hold.
                yield return Key("n", 30);
                Playing.score = 40;
                BririNix.Classes.World.World.spells.violetSpell.Count = 2;
                BririNix.Classes.World.World.animals.greenAnimal.Percent = 12;
                yield return Until(() => !MainGame.message.isVisible);

                // The settings button is clicked, then the settings screen's return to the menu,
                // then the menu click after which the save is checked.
                yield return Click(708, 60);
                yield return Click(384, 880);
                yield return Click(384, 900);
            }

            IEnumerable<object> Resume()
            {
                yield return ToGame();
                Assert.Equal(3, Playing.Level);
                Assert.Equal(40, Playing.score);
                Assert.Equal(12, BririNix.Classes.World.World.animals.greenAnimal.percent);
                Assert.True(BririNix.Classes.World.World.animals.greenAnimal.isEnabled);
                Assert.True(BririNix.Classes.World.World.spells.greenSpell.isEnabled);
                Assert.Equal(2, BririNix.Classes.World.World.spells.violetSpell.Count);
                // Silver had no part in the first session and is still disabled after loading.
                Assert.False(BririNix.Classes.World.World.animals.silverAnimal.isEnabled);
            }
        }

        [Fact]
        public void ASaveThatDoesNotParseLeavesTheDefaults()
        {
            // The XML stops after <scores>40 and does not parse, so its MusicVolume of 0 must not
            // be applied.
            NewSaveFolder("<GameStatus><MusicVolume>0</MusicVolume><WorldStatus><scores>40");
            Run(Script, newSaveFolder: false);

            IEnumerable<object> Script()
            {
                // These asserts run on the iterator's first step, before any game is entered.
                var status = MainGame.gameStatusStorage.gameStatus;
                Assert.Equal(1, status.MusicVolume);
                Assert.Equal(1, status.SoundVolume);
                Assert.True(status.SpellConfirmation);
                Assert.Null(status.WorldStatus);
                yield return ToGame();
                Assert.Equal(1, Playing.Level);
                Assert.Equal(0, Playing.score);
            }
        }
    }
}
