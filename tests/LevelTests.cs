/*
 * Tests play inside a level: swiping words, advice after wrong swipes, the drawn line, chapter-end
 * rewards and bonus words. Each test boots a fresh Game, sets the stored level and drives the
 * letter buttons by instance id. Replay reopens the level screen directly so a level can be played
 * again without changing the stored level. The bonus test restarts over the same data folder to
 * check that found bonus words were saved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SolitaireGame;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        [Fact]
        public void SwipingFindsWordsAndTheLastWordOpensTheNextLevel()
        {
            using (Game game = new Game())
            {
                // A fresh save is on level 1, whose words include "cat" and "act".
                UICtrlGame level = game.Play(game.User.Level);
                game.Swipe("cat");
                Assert.True(level.LeftCol.WordList[0].Successs);
                // Swiping a word that was already found only shows a message.
                game.Swipe("cat");
                Assert.Contains("You Have Answered this Word", level.GameInfo.text);
                game.Swipe("act");
                // The level-clear panel appears after a delay. Clearing level 1 stores level 2.
                game.Run("wait 3");
                Assert.Equal(2, game.User.Level);
                Assert.True(level.LevelClear.activeSelf);
                game.Run("tap GotoNextLevel");
                Assert.Equal("Level2", game.Get<UICtrlGame>("QuickGame").Level.text);
            }
        }

        [Fact]
        public void EveryThirdWrongSwipeAdvisesHints()
        {
            using (Game game = new Game())
            {
                UICtrlGame level = game.Play(game.User.Level);
                // Two letters in dictionary order make the first wrong swipe. With "tc" and "ac"
                // there are three wrong swipes, after which hint advice appears.
                game.Run("drag " + string.Join(" ", level._dicCharInGame.Values.Take(2).Select(g => g.GetInstanceID())));
                game.Swipe("tc");
                game.Swipe("ac");
                Assert.Contains("Hints", level.GameInfo.text);
            }
        }

        [Fact]
        public void TheLineFollowsTheSwipeAndStepsBack()
        {
            using (Game game = new Game())
            {
                UICtrlGame level = game.Play(game.User.Level);
                // Reads the line's private list of letter indexes by reflection, so the test can
                // watch it follow the pointer events.
                List<int> line = (List<int>)typeof(LineRenderControler).GetField("_posIdxs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(level.GetComponent<LineRenderControler>());
                var c = level._dicCharInGame[0]; var a = level._dicCharInGame[1]; var t = level._dicCharInGame[2];
                UnityEngine.Player.PointerDown(c);
                UnityEngine.Player.PointerEnter(a);
                UnityEngine.Player.PointerEnter(t);
                Assert.Equal(3, line.Count);
                // Moving back over the previous letter drops the last point and letter. From c-a-t
                // back to a, two points remain.
                UnityEngine.Player.PointerEnter(a);
                Assert.Equal(2, line.Count);
                Assert.Equal(2, level.CurrentChar.Count);
                UnityEngine.Player.PointerUp();
                // Releasing the pointer clears the whole line.
                Assert.Empty(line);
            }
        }

        [Fact]
        public void AChapterEndSavesTheNextChapterAndThePacketPaysTwenty()
        {
            using (Game game = new Game())
            {
                // Level 5 ends chapter 1, so finishing it stores level 6 and chapter 2.
                game.User.Level = 5;
                UICtrlGame level = game.Play(game.User.Level);
                foreach (string word in new[] { "tale", "late", "eat", "tea" }) game.Swipe(word);
                game.Run("wait 3");
                Assert.Equal(6, game.User.Level);
                Assert.Equal(2, game.User.Chapter);
                Assert.True(level.ChapterClear.activeSelf);
                int money = game.User.Money;
                game.Run("tap TaptoOpenPacket");
                // The packet shows 20 coins. The money is added only when the player continues to
                // the next chapter.
                Assert.Equal("+ 20", level.ChapterReward.text);
                game.Run("tap ContinueNextChapter");
                game.Run("wait 2");
                Assert.Equal(money + 20, game.User.Money);
                // The rate screen opens after continuing past the chapter.
                Assert.True(game.IsOpen("UICtrlRateus"));
            }
        }

        /// <summary>
        /// Destroys the level screen and opens it again on the given level without touching the
        /// stored level, then waits for it to load.
        /// </summary>
        static void Replay(Game game, int level)
        {
            game.UI.DestoryUI("QuickGame");
            game.UI.OpenUI("QuickGame", level);
            game.Run("wait 2");
        }

        [Fact]
        public void BonusWordsCountOncePerLevelAcrossStartsAndPayAtTen()
        {
            using (Game game = new Game())
            {
                // The stored level stays at 4, above the levels being replayed.
                game.User.Level = 4;
                Replay(game, 3);
                game.Swipe("to");
                // Swiping the same bonus word twice counts it once.
                game.Swipe("to");
                Assert.Equal(1, game.User.Bonus);
                // Restarting over the same folder shows that level 3's found words were saved,
                // because "to" there is not counted again.
                game.Quit();
                game.Start();
                Replay(game, 2);
                game.Swipe("en");
                Assert.Equal(2, game.User.Bonus);
                Replay(game, 3);
                game.Swipe("to");
                Assert.Equal(2, game.User.Bonus);

                // With 9 bonus words, the tenth pays 20 coins at once. Collecting the prize pays
                // 20 more and resets the count to 0.
                game.User.Bonus = 9;
                Replay(game, 4);
                int money = game.User.Money;
                game.Swipe("rats");
                Assert.Equal(money + 20, game.User.Money);
                game.Run("tap BonusPrize");
                Assert.Contains("rats", game.Get<UIBonus>("UIBonus").CurAnsweredBonusWord.text);
                game.Run("tap GetBonusBtn");
                Assert.Equal(0, game.User.Bonus);
                Assert.Equal(money + 40, game.User.Money);
            }
        }
    }
}
