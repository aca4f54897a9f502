/*
 * Drives the game through scripted play and checks the rules for shooting, clearing and levelling.
 * Each test hands Run a local iterator, so the script's lines run only as Run advances it. Each
 * yielded value (ToGame, ToLevel2, Click, Until, Key or a plain count) goes back to Run before the
 * next line executes, and the asserts in between see Playing, World and MainGame as they stand at
 * that step. Board lays out a known board and Load puts a chosen rune in a collector, so every
 * shot has a known outcome. Collector keys lie just outside the board: x -1 on the left, 7 on the
 * right, y -1 above and 9 below.
 */
using System.Collections.Generic;
using System.Linq;
using BririNix.Classes.World;
using Microsoft.Xna.Framework;
using Xunit;
using static BririNix.Tests.Play;

namespace BririNix.Tests
{
    public class PlayTests
    {
        [Fact]
        public void TheTutorialPointerLeadsFiveShotsThatClearTheBoard()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToGame();
                // Level 1 is the level the tutorial pointer leads.
                Assert.Equal(1, Playing.Level);

                // While the tutorial leads, a strip it does not point at does not fire.
                var elsewhere = Playing.collectors[new Vector2(-1, 5)].cells[0];
                yield return Click(Strip(-1, 5));
                // The same cell still at the front shows that nothing left the collector, because
                // a shot that fires takes its front rune away, as the later tests show.
                Assert.Same(elsewhere, Playing.collectors[new Vector2(-1, 5)].cells[0]);

                // These are the tutorial's five strips in order, with the top strip at column 2
                // used twice. Each pass waits for the help pointer to reach that collector before
                // clicking, since a click on any other strip is ignored.
                foreach (var (x, y) in new[] { (-1, 3), (2, -1), (7, 4), (3, 9), (2, -1) })
                {
                    var collector = Playing.collectors[new Vector2(x, y)];
                    yield return Until(() => MainGame.help.pointer.Position == collector.position);
                    yield return Click(Strip(x, y), 60);
                }

                // Clearing the board is what moves play to level 2, and the five shots together
                // must have scored 27.
                yield return Until(() => Playing.Level == 2);
                Assert.Equal(27, Playing.score);
            }
        }

        [Fact]
        public void AShotNeedsAFreeFirstCellAndSomethingFurtherOnAndTravelsUntilBlocked()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // Level 2 is past the tutorial. Only the red runes at (0,3) and (5,4) are on the
                // board.
                var area = Board((0, 3, CellColors.Red), (5, 4, CellColors.Red));

                // Row 2 is empty, so a shot there has nothing further on to stop against and does
                // not fire.
                var empty = Playing.collectors[new Vector2(-1, 2)].cells[0];
                yield return Click(Strip(-1, 2));
                Assert.Same(empty, Playing.collectors[new Vector2(-1, 2)].cells[0]);

                // The first cell of row 3, (0,3), is taken, so this shot is blocked before it can
                // start.
                var blocked = Playing.collectors[new Vector2(-1, 3)].cells[0];
                yield return Click(Strip(-1, 3));
                Assert.Same(blocked, Playing.collectors[new Vector2(-1, 3)].cells[0]);

                // The first cell of row 4 is free and the red at (5,4) lies further on. The rune
                // passes (0,4) and stops at (4,4), right beside the red, still facing Right.
                var rune = Playing.collectors[new Vector2(-1, 4)].cells[0];
                yield return Click(Strip(-1, 4));
                Assert.Same(rune, area[4, 4]);
                Assert.Equal(CellDirections.Right, rune.direction);
                Assert.Null(area[0, 4]);
                Assert.Equal(2, Playing.collectors[new Vector2(-1, 4)].cells.Count);
            }
        }

        [Fact]
        public void ARuneThatLeavesTheBoardJoinsTheCollectorOnThatSide()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // With only (6,8) on the board, nothing in row 4 can stop a rune set at (3,4) and
                // moving right.
                var area = Board((6, 8, CellColors.Red));
                var rune = area[3, 4] = Rune(3, 4, CellColors.Green);
                rune.direction = CellDirections.Right;
                rune.speed = new Vector2(1, 0);

                // 10 is yielded to Run before the checks that follow.
                yield return 10;
                // The rune crossed the last column, (6,4), and now sits at the front of the
                // right-hand collector at (7,4). Its direction is Collector and its speed (-1,0)
                // points back onto the board.
                var collector = Playing.collectors[new Vector2(7, 4)];
                Assert.Same(rune, collector.cells[0]);
                Assert.Equal(2, collector.cells.Count);
                Assert.Equal(CellDirections.Collector, rune.direction);
                Assert.Equal(new Vector2(-1, 0), rune.speed);
                Assert.Null(area[3, 4]);
                Assert.Null(area[6, 4]);
            }
        }

        [Fact]
        public void GroupsOfThreeOrMoreClearForTheSquareOfTheirSize()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // The red at (6,8) keeps the board from clearing between shots. Each blue shot
                // from the left stops against the first blue in its row. Row 1 gives (2..4,1), a
                // group of 3. Row 4 gives (1..6,4), a group of 6. Row 6 gives (0..6,6) joined with
                // (1..3,7), a group of 10.
                var area = Board((6, 8, CellColors.Red),
                    (3, 1, CellColors.Blue), (4, 1, CellColors.Blue),
                    (2, 4, CellColors.Blue), (3, 4, CellColors.Blue), (4, 4, CellColors.Blue), (5, 4, CellColors.Blue), (6, 4, CellColors.Blue),
                    (1, 6, CellColors.Blue), (2, 6, CellColors.Blue), (3, 6, CellColors.Blue), (4, 6, CellColors.Blue), (5, 6, CellColors.Blue), (6, 6, CellColors.Blue),
                    (1, 7, CellColors.Blue), (2, 7, CellColors.Blue), (3, 7, CellColors.Blue));

                // Three: 9 points and a floating +9, no message.
                Load(-1, 1, CellColors.Blue);
                yield return Click(Strip(-1, 1));
                yield return Until(() => Playing.score > 0);
                Assert.Equal(9, Playing.score);
                Assert.Contains(World.scores.scores, s => s.score == 9);
                Assert.False(MainGame.message.isVisible);
                // The script waits for the three to be removed so that the next shot meets a
                // settled board.
                yield return Until(() => area[2, 1] == null && area[3, 1] == null && area[4, 1] == null);

                // Six: 36 points and SUPER.
                Load(-1, 4, CellColors.Blue);
                yield return Click(Strip(-1, 4));
                yield return Until(() => Playing.score > 9);
                // Six runes give 6 squared, 36, so the total becomes 45.
                Assert.Equal(9 + 36, Playing.score);
                Assert.True(MainGame.message.isVisible);
                Assert.Equal("SUPER", Field<string>(MainGame.message, "scores"));
                Assert.Equal("+36", Field<string>(MainGame.message, "text"));
                // The script waits for the message to hide, so the next check reads the next
                // message.
                yield return Until(() => !MainGame.message.isVisible);

                // Ten: 100 points and AWESOME.
                Load(-1, 6, CellColors.Blue);
                yield return Click(Strip(-1, 6));
                yield return Until(() => Playing.score > 45);
                // Ten runes give 10 squared, 100, so the total becomes 145.
                Assert.Equal(9 + 36 + 100, Playing.score);
                Assert.Equal("AWESOME", Field<string>(MainGame.message, "scores"));
                Assert.Equal("+100", Field<string>(MainGame.message, "text"));
            }
        }

        [Fact]
        public void IcedRunesNeedTwoMatchesStonesStayAndAClearedBoardGoesUpALevel()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // Two blue runes at Level 2 sit beside a violet stone at (5,4). A blue fired from
                // the left stops at (2,4) and makes a group of three.
                var area = Board((3, 4, CellColors.Blue), (4, 4, CellColors.Blue));
                area[3, 4].Level = 2;
                area[4, 4].Level = 2;
                area[5, 4] = new Cell(CellColors.Violet) { isStoun = true, position = Cell(5, 4), newposition = Cell(5, 4) };

                Load(-1, 4, CellColors.Blue);
                yield return Click(Strip(-1, 4));
                yield return Until(() => Playing.score > 0);
                yield return Until(() => area[2, 4] == null);
                // The first match scores 9 but only takes each iced rune down to Level 1 and does
                // not mark it for removal. Only the fired rune at (2,4) goes.
                Assert.Equal(9, Playing.score);
                Assert.Equal(1, area[3, 4].Level);
                Assert.Equal(1, area[4, 4].Level);
                Assert.False(area[3, 4].makeRemove);

                // The second match clears the two runes. The stone is still there, yet the board
                // counts as cleared, so play moves to level 3 with a total of 18 and a "Level 3"
                // message.
                Load(-1, 4, CellColors.Blue);
                yield return Click(Strip(-1, 4));
                yield return Until(() => Playing.Level == 3);
                Assert.Equal(18, Playing.score);
                Assert.True(MainGame.message.isVisible);
                Assert.Equal("Level 3", Field<string>(MainGame.message, "text"));
            }
        }

        [Fact]
        public void NSkipsALevelAndTheNewLevelIsSaved()
        {
            Run(Script);

            IEnumerable<object> Script()
            {
                yield return ToLevel2();
                // The old board is kept so the test can show that a new one was made.
                var before = World.area;
                yield return Key("n");
                Assert.Equal(3, Playing.Level);
                Assert.NotSame(before, World.area);
                // The new level is already in the save file without the game being left.
                Assert.Contains("<level>3</level>", System.IO.File.ReadAllText(SaveFile));
            }
        }
    }
}
