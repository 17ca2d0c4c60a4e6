/*
 * Tests outside services through test doubles: Facebook login and graph requests, the rank list
 * and gifts, the quit interstitial ad, session analytics and the level generator. Graph answers
 * each request with fixed JSON chosen by method and path prefix. A test installs it as
 * FB.TestGraph, and Game's Dispose logs out and removes it. The quit-ad test turns on the static
 * Google ads fill switch and turns it off again in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Facebook.Unity;
using SolitaireGame;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Any DELETE succeeds. A "/me?" path returns the player and "/app/scores" returns two
        /// scores, the other player's 40 first. Any other path returns two app requests, only the
        /// first of which carries coins.
        /// </summary>
        static string Graph(string path, HttpMethod method)
        {
            if (method == HttpMethod.DELETE) return "{\"success\":true}";
            if (path.StartsWith("/me?")) return "{\"id\":\"1\",\"first_name\":\"Ann\"}";
            if (path.StartsWith("/app/scores")) return "{\"data\":[{\"score\":40,\"user\":{\"id\":\"2\",\"name\":\"Bob\"}},{\"score\":30,\"user\":{\"id\":\"1\",\"name\":\"Ann\"}}]}";
            return "{\"data\":[{\"id\":\"r1\",\"data\":\"coins\",\"from\":{\"name\":\"Bob\"}},{\"id\":\"r2\",\"data\":\"invite\"}]}";
        }

        [Fact]
        public void WithoutLoginTheRankListAsksToLogInAndACancelledLoginChangesNothing()
        {
            using (Game game = new Game())
            {
                game.Run("tap RankListBtn");
                Assert.True(game.IsOpen("UINoLogin"));
                // With no test login, login is cancelled: the prompt stays open and no rank list
                // opens.
                game.Run("tap Login");
                Assert.True(game.IsOpen("UINoLogin"));
                Assert.False(game.IsOpen("RankList"));
                Assert.False(FB.IsLoggedIn);
            }
        }

        [Fact]
        public void ALoggedInPlayerSeesTheRanksAndCollectsTheGifts()
        {
            using (Game game = new Game())
            {
                // Sets a test login with the publish permission and the fake graph, then restarts
                // so the game sees a logged-in player from startup.
                FB.TestLogIn("publish_actions");
                FB.TestGraph = Graph;
                game.Start();
                game.Run("tap RankListBtn");
                Assert.True(game.IsOpen("RankList"));
                LeaderBoardElement[] rows = game.Get<UICtrlRankList>("RankList").LeaderboardPanel.GetComponentsInChildren<LeaderBoardElement>();
                // Rows follow the order of the returned scores, and the higher score is rank 1.
                Assert.Equal(new[] { "Bob", "Ann" }, rows.Select(r => r.NameText.text));
                Assert.Equal("1", rows[0].RankText.text);
                Assert.Equal("Ann", GameStateManager.Username);
                game.UI.CloseUI("RankList");
                Assert.True(game.Get<UICtrlMainMenu>("UICtrlMainMenu").MialParicleObj.activeSelf);
                game.Run("tap MailBtn");
                // Only the coins request shows as a gift message.
                Assert.Single(game.Get<UICtrlMess>("MessList").LeaderboardPanel.GetComponentsInChildren<LeaderBoardMess>());
                game.Run("tap CollecetAllBtn");
                // Collecting pays ConstField.SendToFriendCoins once and empties the list of friend
                // ids.
                Assert.Equal(200 + ConstField.SendToFriendCoins, game.User.Money);
                Assert.Empty(GameStateManager.GetCoinsFriendId);
                game.Run("tap Setting");
                Assert.Equal("Ann", game.Get<UIDetailSetting>("UIDetailSetting").PlayerName.text);
                bool posted = false;
                // With the fake graph, posting a score calls back before the call returns.
                FBShare.PostScore(100, () => posted = true);
                Assert.True(posted);
            }
        }

        [Fact]
        public void TheQuitAdEndsTheAppAfterItAndWithoutOneThePlayerStillQuits()
        {
            using (Game game = new Game())
            {
                // Escape opens the quit prompt and Exit quits. With no interstitial filled, the
                // app quits at once.
                game.Run("key Escape");
                game.Run("tap Exit");
                Assert.True(Player.Quitting);
                Assert.False(AppMain.Instance.isQuitAd);
            }
            // With the ad filled, Exit shows the ad, so the app has not quit yet.
            GoogleMobileAds.Api.InterstitialAd.TestFill = true;
            try
            {
                using (Game game = new Game())
                {
                    game.Run("key Escape");
                    game.Run("tap Exit");
                    Assert.True(AppMain.Instance.isQuitAd);
                    Assert.False(Player.Quitting);
                }
            }
            finally
            {
                // Restores the static switch so later tests see no fill.
                GoogleMobileAds.Api.InterstitialAd.TestFill = false;
            }
        }

        [Fact]
        public void GoingToTheBackgroundAfterFifteenSecondsLogsTheSession()
        {
            using (Game game = new Game())
            {
                // Stored level 2 is logged as LevelNum=1.
                game.User.Level = 2;
                // After 16 seconds, going to the background logs the play time. The second pause
                // comes right after resume and does not log again, so the line appears once.
                string text = game.Printed("wait 16", "pause", "resume", "pause");
                Assert.Contains("[analytics] PlayGameTime", text);
                Assert.Contains("LevelNum=1", text);
                Assert.Single(text.Split('\n'), l => l.StartsWith("[analytics] PlayGameTime "));
            }
        }

        [Fact]
        public void TheGeneratorBuildsLevelsFromEachRootAndPicksThreeDailyLevels()
        {
            string common = ("art rat tar sat eat tea ate hat the her set sea " +
                "star rats arts tars tsar rate tear hate heat hear hare seat east eats teas " +
                "stare tears rates aster heart earth hates haste").Replace(' ', '\n');
            string bonus = "at\nta\nas\nest\nrest\nsate\nhaters";
            HandleDictionary dic = HandleDictionary.Instance;
            // Builds levels from the two word lists. The loop then polls every 50 ms, up to 200
            // times (10 s), until three daily levels exist.
            dic.LoadLevelDicAyc(new TextAsset(common), new TextAsset(bonus));
            for (int i = 0; i < 200 && dic._dicDailyLevel.Count < 3; i++) Thread.Sleep(50);
            // Daily slots 1 and 2 use four letters and slot 3 uses five.
            Assert.Equal(new[] { 4, 4, 5 }, new[] { 1, 2, 3 }.Select(slot => dic._dicDailyLevel[slot].Letter.Length));
            Assert.NotSame(dic._dicDailyLevel[1], dic._dicDailyLevel[2]);
            string[] commonWords = common.Split('\n', ' ');
            foreach (LevelData level in dic._primaryDicLevel.Values.SelectMany(l => l.Values))
            {
                Assert.True(level.CommonWord.Count > 1);
                foreach (string word in level.CommonWord.Concat(level.Bonus))
                    Assert.True(word.GroupBy(c => c).All(g => g.Count() <= level.Letter.Count(c => c == g.Key)), level.Letter + ": " + word);
                // Common words must come only from the common list, and bonus words only from the
                // bonus list.
                Assert.All(level.CommonWord, w => Assert.Contains(w, commonWords));
                Assert.All(level.Bonus, w => Assert.Contains(w, bonus.Split('\n')));
            }
        }
    }
}
