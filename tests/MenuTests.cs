/*
 * Tests the main menu and its pop-up screens: settings, how to play, rating, shop, rewarded video,
 * Escape handling, mail news, the daily wheel, the holiday sale and the chapter list. Ads and
 * store payments are off by default. Tests first check the unpaid path, then turn on
 * Advertisement.TestReady or UnityPurchasing.TestPaying to check the paying path. Several tests
 * call Quit and then Start on the same Game to check what was saved in its data folder.
 */
using System;
using System.IO;
using System.Linq;
using SolitaireGame;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void DetailSettingsTogglesAreSavedAndTheMusicFollows()
        {
            using (Game game = new Game())
            {
                // Finds the main menu's music source by tag. It plays from startup.
                AudioSource music = GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioSource>();
                Assert.True(music.isPlaying);
                game.Run("tap Setting");
                game.Run("tap Sound");
                game.Run("tap Music");
                game.Run("tap Noti");
                // Turning music off stops the playing source at once.
                Assert.False(music.isPlaying);
                game.Quit();
                game.Start();
                // After the restart the three toggles are read from the saved data, and the new
                // menu's music does not start.
                Assert.False(game.User.SoundState);
                Assert.False(game.User.MusicState);
                Assert.False(game.User.Notification);
                Assert.False(GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioSource>().isPlaying);
            }
        }

        [Fact]
        public void HowToPlayTurnsPagesAndOnlyFiveStarsRateTheApp()
        {
            using (Game game = new Game())
            {
                game.Run("tap Setting");
                game.Run("tap HowtoPlay");
                UIHowToPlay howTo = game.Get<UIHowToPlay>("UIHowToPlay");
                // Btn12 turns from the first page to the second.
                game.Run("tap Btn12");
                Assert.True(howTo.Panel2.activeSelf);
                Assert.False(howTo.Panel1.activeSelf);
                game.UI.CloseUI("UIHowToPlay");
                game.Run("tap Rateus");
                // Three stars followed by Yes only shows a toast and does not mark the app as
                // rated.
                game.Run("tap Star3");
                game.Run("tap Yes");
                Assert.True(game.IsOpen("Toss"));
                Assert.False(game.User.isRateUs);
                // The wait lets the toast close before the rate screen is opened again.
                game.Run("wait 3");
                game.Run("tap Rateus");
                game.Run("tap Star5");
                game.Run("tap Yes");
                // Five stars mark the app as rated and show the toast as well.
                Assert.True(game.User.isRateUs);
                Assert.True(game.IsOpen("Toss"));
            }
        }

        [Fact]
        public void TheShopChangesNothingUnpaidAndPaysWhenTheStorePays()
        {
            using (Game game = new Game())
            {
                game.Run("tap MarkBtn");
                // The first field of the shop's timer must be between 0 and 47.
                Assert.InRange(int.Parse(game.Get<UICtrlMark>("Mark").TimeText.text.Split(':')[0]), 0, 47);
                // Sets the flag as if the first video had already been watched, before tapping the
                // shop's play button.
                game.User.HaveHitsWatchVedio = true;
                game.Tap(game.Get<UICtrlMark>("Mark").PlayBtn);
                // The ad becomes ready only after the tap. The money is still 200 after the wait,
                // so an ad that turns ready later pays nothing.
                Advertisement.TestReady = true;
                game.Run("wait 3");
                Assert.Equal(200, game.User.Money);
                game.Run("tap Coins240");
                // Without a store payment the coin pack adds nothing, and ads stay on.
                Assert.Equal(200, game.User.Money);
                Assert.True(game.User.isShowAd);
                UnityPurchasing.TestPaying = true;
                game.Run("tap Coins240");
                // With payment the 240-coin pack pays in full: 200 + 240 = 440.
                Assert.Equal(440, game.User.Money);
                game.Run("tap RemoveAds");
                // Removing ads clears the ad flag.
                Assert.False(game.User.isShowAd);
            }
        }

        [Fact]
        public void TheRemoveAdsTipAfterLevelTwelveLeadsToTheShop()
        {
            using (Game game = new Game())
            {
                // Level 11 is finished with these five words. Pressing next afterwards shows the
                // remove-ads tip.
                game.User.Level = 11;
                game.Run("tap QuickGameBtn");
                game.Run("wait 2");
                foreach (string word in new[] { "heart", "earth", "hate", "heat", "rat" }) game.Swipe(word);
                game.Run("wait 3");
                game.Run("tap GotoNextLevel");
                Assert.True(game.IsOpen("UITipRemoveAd"));
                game.Run("tap YesBtn");
                Assert.True(game.IsOpen("Mark"));
            }
        }

        [Fact]
        public void TheRewardedVideoAsksFirstGivesNothingWithoutAnAdAndPaysWhenOneFinishes()
        {
            using (Game game = new Game())
            {
                game.Run("tap QuickGameBtn");
                game.Run("tap VedioBtn");
                // The first tap on the video button shows a prompt screen instead of an ad.
                Assert.True(game.IsOpen("UIFirstVedio"));
                game.Run("tap WatchVeddioBtn");
                game.Run("wait 4");
                // With no ad ready, watching pays nothing and the flag stays false.
                Assert.Equal(200, game.User.Money);
                Assert.False(game.User.HaveHitsWatchVedio);
                Advertisement.TestReady = true;
                game.Run("tap VedioBtn");
                game.Run("tap WatchVeddioBtn");
                Assert.True(game.User.HaveHitsWatchVedio);
                // A finished ad pays ConstField.UnityVedioCoins and hides the level screen's video
                // button.
                Assert.Equal(200 + ConstField.UnityVedioCoins, game.User.Money);
                Assert.False(game.Get<UICtrlGame>("QuickGame").VedioBtn.gameObject.activeSelf);
            }
        }

        [Fact]
        public void EscapeGoesBackThroughScreensThenAsksToQuit()
        {
            using (Game game = new Game())
            {
                game.Run("tap MarkBtn");
                // The first Escape closes only the shop.
                game.Run("key Escape");
                Assert.False(game.IsOpen("Mark"));
                Assert.False(game.IsOpen("Quit"));
                game.Run("key Escape");
                // Escape on the main menu opens the quit prompt. Close dismisses it, and a second
                // Escape while it is open quits the app.
                Assert.True(game.IsOpen("Quit"));
                game.Run("tap Close");
                Assert.False(game.IsOpen("Quit"));
                game.Run("key Escape");
                Assert.True(game.IsOpen("Quit"));
                Assert.False(Player.Quitting);
                game.Run("key Escape");
                Assert.True(Player.Quitting);
            }
        }

        [Fact]
        public void UnreadNewsMarksTheMailAndOpeningOneGoesToItsScreenForGood()
        {
            using (Game game = new Game())
            {
                UICtrlMainMenu menu = game.Get<UICtrlMainMenu>("UICtrlMainMenu");
                Assert.True(menu.MialParicleObj.activeSelf);
                game.Run("tap MailBtn");
                UpdateMess[] news = game.Get<UICtrlMess>("MessList").LeaderboardPanel.GetComponentsInChildren<UpdateMess>();
                Assert.Equal(3, news.Length);
                // Opens the news item whose text mentions a theme.
                game.Tap(news.First(n => n.MessText.text.Contains("theme")).OpenBtn);
                Assert.True(game.IsOpen("Theme"));
                // Opening an item records "Theme" in the read list, so after the restart only two
                // news items remain.
                Assert.Contains("Theme", game.User.ReadMessList);
                game.Quit();
                game.Start();
                game.Run("tap MailBtn");
                Assert.Equal(2, game.Get<UICtrlMess>("MessList").LeaderboardPanel.GetComponentsInChildren<UpdateMess>().Length);
            }
        }

        [Fact]
        public void TheDailyRewardWheelPaysTheDrawnSlotAndTheSaleShowsAtMostTwice()
        {
            using (Game game = new Game())
            {
                game.UI.OpenUI("DailyReward");
                UIDailyReward wheel = game.Get<UIDailyReward>("DailyReward");
                game.Run("tap StartBtn");
                game.Run("wait 20");
                // One spin from 200 coins lands on the 80-coin slot, giving 280. The reminder
                // shows 80, and the wheel rests between 134 and 137 degrees.
                Assert.Equal(280, game.User.Money);
                Assert.True(wheel.GetRewardToss[1].gameObject.activeSelf);
                Assert.Equal("80", wheel.ReminderText.text);
                Assert.InRange(wheel.RewardGroup.localRotation.eulerAngles.z, 134, 137);
                game.Run("tap ColltionBtn");
                game.Run("wait 2");
                Assert.True(game.IsOpen("UIHolidaySale"));
                game.UI.CloseUI("UIHolidaySale");
                game.UI.OpenUI("UIHolidaySale");
                game.UI.CloseUI("UIHolidaySale");
                // The sale has now been shown twice, which pushes its next start time into the
                // future.
                Assert.True(game.User.PopSaleStartTime > DateTime.Now);
                string heard = null;
                CallBackMessManager.Instance.AddListener(MessListenEven.Openui, () => heard = "open");
                CallBackMessManager.Instance.AddListener(MessListenEven.CloseUI, () => heard = "close");
                game.UI.OpenUI("UIHolidaySale");
                // A third open is refused: the screen stays closed and the last event heard is the
                // close event.
                Assert.False(game.IsOpen("UIHolidaySale"));
                Assert.Equal("close", heard);
                game.UI.OpenUI("DailyReward");
                game.Run("tap StartBtn");
                game.Run("wait 20");
                // A second spin lands on the 35 slot, with the wheel near 90 degrees.
                Assert.Equal("35", wheel.ReminderText.text);
                Assert.InRange(wheel.RewardGroup.localRotation.eulerAngles.z, 89, 92);
            }
        }

        [Fact]
        public void TheChapterListShowsProgressExpandsAndOpensOnlyReachedLevels()
        {
            using (Game game = new Game())
            {
                // At level 7 in chapter 2, chapter 1 is passed, chapter 2 shows 1/5 (level 6 done)
                // and chapter 3 shows 0/5.
                game.User.Level = 7;
                game.User.Chapter = 2;
                game.UI.OpenUI("UICtrlChapter");
                game.Run("wait 1");
                ChapterItem[] chapters = game.Get<UICtrlChapter>("UICtrlChapter").GetComponentsInChildren<ChapterItem>();
                Assert.Equal(3, chapters.Length);
                Assert.True(chapters[0].Pass.activeSelf);
                Assert.Equal("1/5", chapters[1].Progress.text);
                Assert.Equal("0/5", chapters[2].Progress.text);
                LevelItem[] levels = chapters[1].GetComponentsInChildren<LevelItem>();
                Assert.Equal(new[] { 6, 7, 8, 9, 10 }, levels.Select(l => l.Level));
                // A chapter's first button expands its list of levels.
                game.Tap(chapters[2].GetComponentsInChildren<UnityEngine.UI.Button>()[0]);
                levels = chapters[2].GetComponentsInChildren<LevelItem>();
                Assert.Equal(11, levels[0].Level);
                game.Tap(levels[0].LevelSelectBtn);
                // Level 11 has not been reached, so selecting it opens no level.
                Assert.False(game.IsOpen("QuickGame"));
                game.Tap(chapters[0].GetComponentsInChildren<UnityEngine.UI.Button>()[0]);
                // Level 2 of the passed chapter opens normally.
                game.Tap(chapters[0].GetComponentsInChildren<LevelItem>()[1].LevelSelectBtn);
                Assert.Equal("Level2", game.Get<UICtrlGame>("QuickGame").Level.text);
            }
        }
    }
}
