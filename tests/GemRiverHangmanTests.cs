/*
 * Test the gem-matching, river pairs and hangman minigames through key presses. MoveCursor steps
 * the screen's selectedtilex and selectedtiley to a cell, SetBoard writes a known gem layout, and
 * FlipPair turns over two river tiles. The gem and river screens act on wall-clock time and
 * timers, so the tests use Stopwatch, DateTime and TestGame.WaitWhile besides stepping frames.
 * Each test ends on the flags that decide whether the minigame leaves the session.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RolePlaying.Tests
{
    public class GemRiverHangmanTests
    {
        /// <summary>
        /// Presses the arrows that bring the cursor, which wraps at the edges, to the cell.
        /// </summary>
        static void MoveCursor(TestGame test, GameScreen screen, int x, int y)
        {
            // Only Right and Down are pressed, so reaching a cell depends on the cursor wrapping.
            // x and y must name a real cell, or the loops never end.
            while (TestGame.Get<int>(screen, "selectedtilex") != x)
            {
                test.Press(Keys.Right);
            }
            while (TestGame.Get<int>(screen, "selectedtiley") != y)
            {
                test.Press(Keys.Down);
            }
        }

        /// <summary>
        /// Sets a board where no two neighbours are alike, but for the three gems of type 1 in each
        /// of the given rows: two at its left end and one below the third cell.
        /// </summary>
        static void SetBoard(GemTile[,] board, params int[] rows)
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    // The formula gives types 2 to 7. Horizontal neighbours differ by 1 mod 6 and
                    // vertical ones by 2 mod 6, so no two neighbours match: (0,0) = 2, (1,0) = 3,
                    // (0,1) = 4.
                    board[x, y].gemtype = 2 + (x + 2 * y) % 6;
                }
            }
            foreach (int row in rows)
            {
                // Swapping cell (2,row) with (2,row+1) completes a run of three type-1 gems in the
                // row. A row must be at most 6 so that row + 1 stays on the board.
                board[0, row].gemtype = 1;
                board[1, row].gemtype = 1;
                board[2, row + 1].gemtype = 1;
            }
        }

        [Fact]
        public void GemSwapLiningUpThreeScoresClearsThemAndTheBoardRefills()
        {
            using (TestGame test = new TestGame("Gem"))
            {
                // The Right press has to return within 3.5 s, which shows the start board is drawn
                // at once. The cursor stays at 0 because keys are ignored during the pause. The
                // test then waits out pauseEnd by the wall clock.
                Stopwatch watch = Stopwatch.StartNew();
                GemMinigameScreen screen = test.Open<GemMinigameScreen>();
                // The start board is drawn at once, and keys wait for its pause to end.
                test.Press(Keys.Right);
                Assert.True(watch.ElapsedMilliseconds < 3500);
                Assert.Equal(0, TestGame.Get<int>(screen, "selectedtilex"));
                TestGame.WaitWhile(() => DateTime.Now < TestGame.Get<DateTime>(screen, "pauseEnd"));

                GemTile[,] board = TestGame.Get<GemTile[,]>(screen, "board");
                // The test waits until the board is full so the screen's own refill does not
                // overwrite the layout SetBoard writes.
                TestGame.WaitWhile(screen.EmptySpace);
                SetBoard(board, 2);
                // The score is reset so only the coming swap is counted.
                TestGame.Set(screen, "score", 0);

                MoveCursor(test, screen, 2, 2);
                test.Press(Keys.Space);
                // The first Space only marks the gem as chosen and scores nothing.
                Assert.True(board[2, 2].chosen);
                Assert.Equal(0, TestGame.Get<int>(screen, "score"));
                test.Press(Keys.Down);
                TestGame.Hold(Keys.Space);
                test.Frames(1);
                Assert.Equal(3, TestGame.Get<int>(screen, "score"));
                // The swap scores 3 and sets the three matched cells to 0. Cell (2,3) holds the
                // gem from (2,2), which was 2 + (2 + 4) % 6 = 2.
                Assert.Equal(new[] { 0, 0, 0, 2 },
                    new[] { board[0, 2].gemtype, board[1, 2].gemtype, board[2, 2].gemtype, board[2, 3].gemtype });
                TestGame.Hold();

                TestGame.WaitWhile(screen.EmptySpace);
                // After the refill every cell holds a gem type from 1 to 7.
                Assert.All(board.Cast<GemTile>(), tile => Assert.InRange(tile.gemtype, 1, 7));
                // The gems above the cleared ones dropped one row.
                Assert.Equal(new[] { 2, 4, 4, 6 },
                    new[] { board[0, 1].gemtype, board[0, 2].gemtype, board[2, 1].gemtype, board[2, 2].gemtype });

                // A swap while gems still drop leaves the one drop under way to fill every gap.
                TestGame.WaitWhile(() => TestGame.Get<System.Timers.Timer>(screen, "timer") != null);
                // A DROPTIME of 60000 keeps the drop started by the first swap pending for the
                // rest of the test.
                TestGame.Set(screen, "DROPTIME", 60000);
                // Rows 2 and 5 are both set up, so two separate swaps can each clear a run.
                SetBoard(board, 2, 5);
                MoveCursor(test, screen, 2, 2);
                test.Press(Keys.Space);
                test.Press(Keys.Down);
                test.Press(Keys.Space);
                System.Timers.Timer drop = TestGame.Get<System.Timers.Timer>(screen, "timer");
                Assert.NotNull(drop);
                MoveCursor(test, screen, 2, 5);
                test.Press(Keys.Space);
                test.Press(Keys.Down);
                test.Press(Keys.Space);
                Assert.Equal(0, board[2, 5].gemtype);
                // The second clear must reuse the timer already running rather than start another
                // one.
                Assert.Same(drop, TestGame.Get<System.Timers.Timer>(screen, "timer"));
                // Stopping the timer keeps it from firing after the test's game is disposed.
                drop.Stop();
            }
        }

        /// <summary>
        /// Turns over the two tiles, then waits for the game's timer to take or turn back the
        /// pair.
        /// </summary>
        static void FlipPair(TestGame test, RiverMinigameScreen screen, int[] first, int[] second)
        {
            MoveCursor(test, screen, first[0], first[1]);
            test.Press(Keys.Space);
            MoveCursor(test, screen, second[0], second[1]);
            test.Press(Keys.Space);
            // Both tiles must be counted as turned over right away. The game's timer later resets
            // the count, and one more frame lets the screen act on the result.
            Assert.Equal(2, TestGame.Get<int>(screen, "numberFlipped"));
            TestGame.WaitWhile(() => TestGame.Get<int>(screen, "numberFlipped") == 2);
            test.Frames(1);
        }

        [Fact]
        public void RiverPairsAreMatchedOrTurnedBackAndAClearedGridIsWon()
        {
            using (TestGame test = new TestGame("River"))
            {
                RiverMinigameScreen screen = test.Open<RiverMinigameScreen>();
                TileObject[,] tiles = TestGame.Get<TileObject[,]>(screen, "tiles");
                // The grid has 36 cells, 6 by 6, and cell i is at x = i % 6, y = i / 6. For
                // example, i = 8 gives {2, 1}.
                int[][] cells = Enumerable.Range(0, 36).Select(i => new[] { i % 6, i / 6 }).ToArray();
                int[] first = cells[0];
                // Single requires exactly one other tile with the same id as (0,0). The != test
                // compares array references, which works because every cell comes from the same
                // cells array.
                int[] twin = cells.Single(c => c != first && tiles[c[0], c[1]].idNumber == tiles[0, 0].idNumber);
                int[] other = cells.First(c => tiles[c[0], c[1]].idNumber != tiles[0, 0].idNumber);

                // A mismatched pair must be turned back, with neither tile left flipped or
                // matched.
                FlipPair(test, screen, first, other);
                Assert.False(tiles[0, 0].flipped || tiles[0, 0].matched);
                Assert.False(tiles[other[0], other[1]].flipped || tiles[other[0], other[1]].matched);

                // A matching pair stays matched and scores 1, which is not yet a win.
                FlipPair(test, screen, first, twin);
                Assert.True(tiles[0, 0].matched && tiles[twin[0], twin[1]].matched);
                Assert.Equal(1, TestGame.Get<int>(screen, "score"));
                Assert.False(screen.success);

                int[] otherTwin = cells.Single(c => c != other && tiles[c[0], c[1]].idNumber == tiles[other[0], other[1]].idNumber);
                // Every tile but the remaining pair is marked matched, so flipping that pair
                // clears the grid.
                foreach (TileObject tile in tiles)
                {
                    tile.matched = tile != tiles[other[0], other[1]] && tile != tiles[otherTwin[0], otherTwin[1]];
                }
                FlipPair(test, screen, other, otherTwin);
                Assert.True(screen.success);
                Assert.True(Session.miniGameSuccess);
                Assert.False(TestGame.InSession("River"));
            }
        }

        [Fact]
        public void HangmanRevealsTypedLettersAndSixWrongLettersLoseItForGood()
        {
            using (TestGame test = new TestGame("Hangman"))
            {
                HangmanMinigameScreen screen = test.Open<HangmanMinigameScreen>();
                string word = TestGame.Get<string>(screen, "currentWord");
                // Keys.A to Keys.Z have the same values as the upper-case letter codes, so a cast
                // gives the key for a letter. The letter at word index 1 must show at index 2 of
                // underscoreWord, which points to a gap between the letter places.
                test.Press((Keys)char.ToUpperInvariant(word[1]));
                Assert.Equal(word[1], TestGame.Get<string>(screen, "underscoreWord")[2]);

                // The wrong letters come from a fixed list, minus any letter in the word, and the
                // word must leave at least six of them. Pressing wrong[0] twice and five more
                // letters then needs six distinct wrong letters to lose, so a repeated wrong
                // letter is not counted twice.
                Keys[] wrong = "BCFJKQWXZ".Where(letter => !word.ToUpperInvariant().Contains(letter)).Select(letter => (Keys)letter).ToArray();
                test.Press(wrong[0]);
                test.Press(wrong[0]);
                for (int i = 1; i < 6; i++)
                {
                    Assert.False(screen.gameLost());
                    test.Press(wrong[i]);
                }
                Assert.True(screen.gameLost());
                Assert.False(screen.gameWon());
                Assert.False(screen.success);

                // The word typed after the loss is revealed, but a lost game stays lost.
                foreach (char letter in word.ToUpperInvariant().Distinct())
                {
                    test.Press((Keys)letter);
                }
                // All letters are now shown, yet gameWon, success and the session flag must stay
                // false, and the Hangman entry stays in the session.
                Assert.DoesNotContain('_', TestGame.Get<string>(screen, "underscoreWord"));
                Assert.False(screen.gameWon());
                Assert.False(screen.success);
                Assert.False(Session.miniGameSuccess);
                Assert.True(TestGame.InSession("Hangman"));
            }
        }
    }
}
