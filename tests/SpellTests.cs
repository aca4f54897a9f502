/*
 * Checks the creatures and spells. A match fills the creature of its colour, the first gain
 * unlocks that colour's spell, and a full creature adds a charge. Each spell is cast by clicking
 * its button, then for some a board cell, and then Ok or Cancel when the message box asks. The
 * Vector2 constants are the screen points of the four spell buttons and of the message box's Ok
 * and Cancel. A rune set up by Fired can be picked by a spell; one placed only by Board cannot.
 */
using System.Collections.Generic;
using System.Linq;
using BririNix.Classes.Message;
using BririNix.Classes.World;
using Microsoft.Xna.Framework;
using Xunit;
using static BririNix.Tests.Play;
using Runes = BririNix.Classes.World.World;

namespace BririNix.Tests
{
    public class SpellTests
    {
        static readonly Vector2 SilverSpell = new Vector2(70, 190), GreenSpell = new Vector2(700, 190), OrangeSpell = new Vector2(70, 960), VioletSpell = new Vector2(700, 960);
        static readonly Vector2 Ok = new Vector2(264, 742), Cancel = new Vector2(504, 742);

        /// <summary>
        /// A rune that was fired and has come to rest against another.
        /// </summary>
        static Cell Fired(Cell[,] area, int x, int y, CellColors color)
        {
            var rune = area[x, y] = Rune(x, y, color);
            rune.direction = CellDirections.Right;
            return rune;
        }

        [Fact]
        public void MatchingFillsItsCreatureAndTheFirstGainUnlocksItsSpell()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                Board((6, 8, CellColors.Red), (3, 4, CellColors.Green), (4, 4, CellColors.Green));
                Assert.False(Runes.spells.greenSpell.isEnabled);

                Load(-1, 4, CellColors.Green);
                yield return Click(Strip(-1, 4));
                yield return Until(() => Playing.score > 0);
                // 9 points at a rate of 0.2 fill 1.8 percent, compared to 3 decimal places. The
                // first gain enables both the green creature and the green spell, while silver
                // stays off.
                Assert.Equal(9 * 0.2f, Runes.animals.greenAnimal.Percent, 3);
                Assert.True(Runes.animals.greenAnimal.isEnabled);
                Assert.True(Runes.spells.greenSpell.isEnabled);
                Assert.Equal(MessageType.EvoGreen, Field<MessageType>(MainGame.message, "currentMsgType"));
                Assert.False(Runes.animals.silverAnimal.isEnabled);
                Assert.False(Runes.spells.silverSpell.isEnabled);
            }
        }

        [Fact]
        public void AFullCreatureAddsACharge()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // Four orange runes plus the fired one, which stops at (1,4), make a group of five
                // worth 25 points. At the 0.2 rate that adds 5 to 95, reaching 100. That gives one
                // charge and resets the creature to 0.
                var area = Board((6, 8, CellColors.Red), (2, 4, CellColors.Orange), (3, 4, CellColors.Orange), (4, 4, CellColors.Orange), (5, 4, CellColors.Orange));
                Runes.animals.orangeAnimal.Percent = 95;
                yield return Until(() => !MainGame.message.isVisible);

                Load(-1, 4, CellColors.Orange);
                yield return Click(Strip(-1, 4));
                yield return Until(() => Runes.spells.orangeSpell.Count > 0);
                Assert.Equal(25, Playing.score);
                Assert.Equal(1, Runes.spells.orangeSpell.Count);
                Assert.Equal(0, Runes.animals.orangeAnimal.Percent);
                Assert.Equal(MessageType.OrangePlus, Field<MessageType>(MainGame.message, "currentMsgType"));
            }
        }

        [Fact]
        public void SilverShufflesTheCollectorsOnlyWhenConfirmed()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                Board((6, 8, CellColors.Red));
                Runes.spells.silverSpell.Count = 1;
                // All collector cells are snapshotted in key order so they can be compared after
                // the spell.
                var before = Playing.collectors.Values.SelectMany(c => c.cells).ToList();

                yield return Click(SilverSpell);
                Assert.True(MainGame.messageBox.visible);
                // Cancel uses no charge and leaves every collector as it was.
                yield return Click(Cancel);
                Assert.False(MainGame.messageBox.visible);
                Assert.Equal(1, Runes.spells.silverSpell.Count);
                Assert.Equal(before, Playing.collectors.Values.SelectMany(c => c.cells));

                yield return Click(SilverSpell);
                yield return Click(Ok);
                Assert.False(MainGame.messageBox.visible);
                Assert.Equal(0, Runes.spells.silverSpell.Count);
                var after = Playing.collectors.Values.SelectMany(c => c.cells).ToList();
                Assert.NotEqual(before, after);
                // Sorting both lists by hash code makes order not matter, so the check shows the
                // shuffle kept the same cells and only moved them.
                Assert.Equal(before.OrderBy(c => c.GetHashCode()), after.OrderBy(c => c.GetHashCode()));
                foreach (var collector in Playing.collectors.Values)
                    Assert.All(collector.cells, c => Assert.Equal(collector.direction, c.speed));
            }
        }

        [Fact]
        public void GreenRecoloursTheBlockAroundAFiredRune()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // With confirmation off, clicking a cell casts the spell with no message box.
                MainGame.gameStatusStorage.gameStatus.SpellConfirmation = false;
                // Around the fired blue at (3,4), the block x 2..4, y 3..5 holds runes of several
                // colours, a gap at (2,4) and a stone at (4,5). (6,8) lies outside that block.
                var area = Board((6, 8, CellColors.Red), (2, 3, CellColors.Red), (3, 3, CellColors.Silver), (4, 3, CellColors.Green),
                    (2, 5, CellColors.Orange), (3, 5, CellColors.Red), (4, 4, CellColors.Silver));
                area[4, 5] = new Cell(CellColors.Violet) { isStoun = true, position = Cell(4, 5), newposition = Cell(4, 5) };
                Fired(area, 3, 4, CellColors.Blue);
                Runes.spells.greenSpell.Count = 1;

                yield return Click(GreenSpell);
                Assert.True(Runes.spells.greenSpell.isActive);
                yield return Click(Cell(3, 4));
                Assert.Equal(0, Runes.spells.greenSpell.Count);
                Assert.False(Runes.spells.greenSpell.isActive);
                // Every rune in the block, the fired one included, turns blue and stops with
                // direction None. The gap stays empty and the stone keeps its colour.
                foreach (var (x, y) in new[] { (2, 3), (3, 3), (4, 3), (3, 4), (4, 4), (2, 5), (3, 5) })
                {
                    Assert.Equal(CellColors.Blue, area[x, y].color);
                    Assert.Equal(CellDirections.None, area[x, y].direction);
                }
                Assert.Null(area[2, 4]);
                Assert.Equal(CellColors.Violet, area[4, 5].color);
                Assert.Equal(CellColors.Red, area[6, 8].color);
            }
        }

        [Fact]
        public void OrangeFillsTheEmptyCellsAroundAFiredRuneWithItsColour()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                MainGame.gameStatusStorage.gameStatus.SpellConfirmation = false;
                // (2,3) is already filled, so only the other seven cells around the fired silver
                // at (3,4) are empty.
                var area = Board((6, 8, CellColors.Red), (2, 3, CellColors.Blue));
                var picked = Fired(area, 3, 4, CellColors.Silver);
                Runes.spells.orangeSpell.Count = 1;

                yield return Click(OrangeSpell);
                yield return Click(Cell(3, 4));
                Assert.Equal(0, Runes.spells.orangeSpell.Count);
                Assert.Equal(CellColors.Blue, area[2, 3].color);
                Assert.Equal(CellDirections.None, picked.direction);
                // The seven empty neighbours take the fired rune's colour.
                foreach (var (x, y) in new[] { (3, 3), (4, 3), (2, 4), (4, 4), (2, 5), (3, 5), (4, 5) })
                    Assert.Equal(CellColors.Silver, area[x, y].color);
            }
        }

        [Fact]
        public void VioletRemovesAPickedFiredRuneUnderALightningBolt()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                var area = Board((6, 8, CellColors.Red), (5, 4, CellColors.Green));
                var picked = Fired(area, 3, 4, CellColors.Green);
                Runes.spells.violetSpell.Count = 1;

                yield return Click(VioletSpell);
                Assert.True(Runes.spells.violetSpell.isActive);
                // A rune that was never fired cannot be picked: the click puts the spell away.
                yield return Click(Cell(5, 4));
                Assert.False(MainGame.messageBox.visible);
                Assert.False(Runes.spells.violetSpell.isActive);

                yield return Click(VioletSpell);
                // Confirmation is on by default, so picking the fired rune opens the message box
                // and nothing is marked until Ok.
                yield return Click(Cell(3, 4));
                Assert.True(MainGame.messageBox.visible);
                Assert.False(picked.makeRemove);
                yield return Click(Ok, 0);
                yield return Until(() => picked.makeRemove);
                // Once the picked rune is marked, IsShotPossible reports false, and the charge has
                // been used.
                Assert.False(Runes.lighting.IsShotPossible());
                Assert.Equal(0, Runes.spells.violetSpell.Count);
                yield return Until(() => area[3, 4] == null);
                // Only the picked rune is removed; the green at (5,4) stays.
                Assert.NotNull(area[5, 4]);
            }
        }
    }
}
