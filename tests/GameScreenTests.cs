/*
 * Tests the buttons of the level screen. Each test boots a fresh Game, opens a level and taps
 * named buttons, then checks the user data and screen objects. The tests cover hint cost, letter
 * shuffle, screenshot sharing, the preview key, theme changes and the settings menu. A fresh save
 * holds 200 coins, so one 100-coin hint leaves 100.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolitaireGame;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameScreenTests
    {
        [Fact]
        public void AHintCostsHundredAndRevealsOneLetterElseOpensTheShop()
        {
            using (Game game = new Game())
            {
                UICtrlGame level = game.Play(1);
                game.Run("tap PromptBtn");
                // One hint leaves 100 coins. It reveals a letter of the first word only.
                Assert.Equal(100, game.User.Money);
                Assert.Equal(1, level.LeftCol.WordList[0].TipCount);
                Assert.Equal(0, level.LeftCol.WordList[1].TipCount);
                // 50 coins is below the hint cost of 100, so the next tap must leave the money
                // unchanged and show the message.
                game.User.Money = 50;
                game.Run("tap PromptBtn");
                Assert.Equal(50, game.User.Money);
                Assert.Contains("No enough coins", level.GameInfo.text);
                // The shop, keyed "Mark", opens only after the message has shown for a while,
                // which is why the test waits.
                game.Run("wait 3");
                Assert.True(game.IsOpen("Mark"));
            }
        }

        [Fact]
        public void ShuffleMovesEveryLetterToANewSlot()
        {
            using (Game game = new Game())
            {
                UICtrlGame level = game.Play(11);
                // Positions are read in dictionary order both times, so the same index refers to
                // the same letter button before and after.
                List<Vector3> before = level._dicCharInGame.Values.Select(g => g.transform.position).ToList();
                game.Run("tap ChangeBtn");
                game.Run("wait 2");
                List<Vector3> after = level._dicCharInGame.Values.Select(g => g.transform.position).ToList();
                // At most one letter may stay where it was. With 5 letters, at least 4 positions
                // must differ.
                Assert.True(Enumerable.Range(0, after.Count).Count(i => before[i] != after[i]) >= after.Count - 1);
                // Sorting both lists by x then y shows the shuffle only swaps the existing slots
                // and adds no new position.
                Assert.Equal(before.OrderBy(v => v.x).ThenBy(v => v.y), after.OrderBy(v => v.x).ThenBy(v => v.y));
            }
        }

        [Fact]
        public void AskingAFriendWritesTheScreenshotAndSharesThroughThePhone()
        {
            using (Game game = new Game())
            {
                game.Play(1);
                string printed = game.Printed("tap AskFriendBtn");
                // The share runs through Android calls that the test build prints with an
                // "[android]" prefix, so the test reads them from the captured output.
                Assert.Contains("[android] com.unity3d.player.UnityPlayer.get currentActivity()", printed);
                Assert.Contains(".shareBySms(", printed);
                // The screenshot is written to the images folder under the data path.
                byte[] png = File.ReadAllBytes(Path.Combine(game.DataPath, "images", "screenshot.png"));
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());
                Assert.True(game.IsOpen("UIMaskImage"));
                // Calling the share again directly prints another SMS share within a second.
                ScreenShot.Instance.ScreenShotSare();
                Assert.Contains(".shareBySms(", game.Printed("wait 1"));
            }
        }

        [Fact]
        public void ThePreviewKeySavesAScreenshotPerListedLevel()
        {
            using (Game game = new Game())
            {
                // The A key starts the preview, which steps through levels and saves a screenshot
                // for each one.
                Player.PressKey(KeyCode.A);
                string images = Directory.CreateDirectory(Path.Combine(game.DataPath, "images")).FullName;
                List<string> shots = new List<string>();
                // Polls in 0.03 s waits for at most 150 frames (4.5 s), stopping once three
                // screenshots exist.
                for (int frame = 0; frame < 150 && shots.Count < 3; frame++)
                {
                    game.Run("wait 0.03");
                    foreach (string shot in Directory.GetFiles(images).Select(Path.GetFileName).Except(shots).ToList())
                    {
                        // Each new file must carry the number of the level open at that moment, so
                        // files are checked while that level is still shown.
                        Assert.Equal(game.Get<UICtrlGame>("QuickGame").CurLevel + "screenshot.png", shot);
                        shots.Add(shot);
                    }
                }
                // Expects levels 1, 6 and 11, in that order.
                Assert.Equal(new[] { "1screenshot.png", "6screenshot.png", "11screenshot.png" }, shots);
            }
        }

        [Fact]
        public void PickingAThemeRethemesTheOpenGame()
        {
            using (Game game = new Game())
            {
                UICtrlGame level = game.Play(1);
                game.Run("tap SettingBtn");
                game.Run("tap Theme");
                game.Run("tap Theme3");
                // The third theme button stores index 2, because themes count from 0.
                Assert.Equal(2, game.User.Theme);
                ChangeTheme theme = level.GetComponent<ChangeTheme>();
                Assert.Equal("Bg2", theme.curBg.name);
                // The first background is hidden once another theme is active.
                Assert.False(level.BG[0].activeSelf);
                // A hint costs 100 of the 200 coins, so the reopened theme screen must show the
                // new balance, 100.
                game.Run("tap PromptBtn");
                game.Run("tap SettingBtn");
                game.Run("tap Theme");
                Assert.Equal("100", game.Get<UITheme>("Theme").Gold.text);
            }
        }

        [Fact]
        public void TheSettingsMenuLeadsHomeToChaptersAndToDetailSettings()
        {
            using (Game game = new Game())
            {
                game.Play(1);
                game.Run("tap SettingBtn");
                Assert.True(game.IsOpen("UISetting"));
                game.Run("tap Chapter");
                Assert.True(game.IsOpen("UICtrlChapter"));
                Assert.False(game.IsOpen("UISetting"));
                game.Run("tap Exit");
                game.Run("tap SettingBtn");
                game.Run("tap Setting");
                Assert.True(game.IsOpen("UIDetailSetting"));
                // Detail settings are closed directly through the UI manager.
                game.UI.CloseUI("UIDetailSetting");
                game.Run("tap SettingBtn");
                game.Run("tap Home");
                // Home closes the level screen and shows the main menu.
                Assert.False(game.IsOpen("QuickGame"));
                Assert.True(game.IsOpen("UICtrlMainMenu"));
            }
        }
    }
}
