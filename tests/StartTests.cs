/*
 * xUnit tests that drive a Game harness through its screen text and the game's singletons. The
 * first test watches the loading countdown, checks a new profile (200 gold, level 1), changes the
 * money, quits, and expects a saved UserInfo.bin to restore that money on the next Start. The
 * second opens every registered screen key except GameInterval. The third checks the level tables
 * against the shipped level data and the current month's daily puzzles.
 */
using System;
using System.IO;
using System.Linq;
using SolitaireGame;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCountsDownMakesAProfileAndASecondStartFindsTheProgress()
        {
            using (Game game = new Game())
            {
                game.Start(0.1f);
                Assert.Contains("LoadLastTime \"3\"", game.Screen);
                game.Run("wait 1");
                Assert.Contains("LoadLastTime \"2\"", game.Screen);
                game.Run("wait 8");
                // After waiting 1 and then 8, loading must be over, so the load mask has to be
                // inactive.
                Assert.False(LoadSceneCtrl.Instance.MaskLoad.activeSelf);
                Assert.Contains("Gold \"200\"", game.Screen);
                Assert.Equal(1, game.User.Level);
                game.User.Money = 345;
                game.Quit();
                Assert.True(File.Exists(Path.Combine(game.DataPath, "UserInfo.bin")));
                // Money 345 and openAppNum going from 1 to 2 show that this Start read the saved
                // profile rather than making a new one.
                game.Start();
                Assert.Equal(345, game.User.Money);
                Assert.Equal(2, game.User.openAppNum);
                Assert.Contains("Gold \"345\"", game.Screen);
            }
        }

        [Fact]
        public void EveryScreenKeyOpensItsScreen()
        {
            using (Game game = new Game())
            {
                foreach (string key in game.UI._uiDicPre.Keys.Where(k => k != "GameInterval").ToList())
                {
                    // Only the rate-us screen gets an argument, OpenRate.Setting.
                    game.UI.OpenUI(key, key == "UICtrlRateus" ? (object)OpenRate.Setting : null);
                    Assert.NotNull(game.Get<UICtrlBase>(key));
                }
                game.Run("wait 1");
            }
        }

        [Fact]
        public void TheTablesAgreeWithTheShippedLevelsAndEveryDayHasItsThreePuzzles()
        {
            using (Game game = new Game())
            {
                LevelDataManager tables = LevelDataManager.Intance;
                // Both sides are compared in ascending order, so IndexList must list exactly the
                // shipped levels.
                Assert.Equal(LevelDataObj.Instance._LevelDatas.Select(l => l.Level).OrderBy(l => l), tables.IndexList);
                Assert.Equal(ConstField.MaxChapter, tables._chapterDic.Count);
                foreach (SerLevelData shipped in LevelDataObj.Instance._LevelDatas)
                    Assert.Same(tables._chapterDic[shipped.Chapter], tables._leveltoChapter[shipped.Level]);
                DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                // Walks from the 1st until the month changes; each day's three puzzles must have
                // SortLetter counts of 4, 4 and 5, in that order.
                for (DateTime day = first; day.Month == first.Month; day = day.AddDays(1))
                    Assert.Equal(new[] { 4, 4, 5 }, AppMain.Instance._DailyLevelDic[day].DailyLevelList.Select(d => d.SortLetter.Count));
            }
        }
    }
}
