/*
 * xUnit tests of the daily puzzle: its calendar, word scoring, stars and the monthly thirty-star
 * reward. Each test builds its own Game and writes the user's stored daily data directly
 * (DailyDate per day, ColltionDic per month). It then opens the calendar with a scripted tap and
 * drives the views with taps, swipes and waits before asserting on the views and on the user's
 * stars and money. As the asserts read, a stored day value n counts n - 1 stars, so 1 is a day not
 * yet played and 4 a day with all three levels done.
 */
using System;
using SolitaireGame;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    public class DailyTests
    {
        /// <summary>
        /// The real date, read on each use, so every test works in the current month, and the
        /// month's length (28 to 31 days) changes the expected calendar progress.
        /// </summary>
        static DateTime Today { get { return DateTime.Today; } }

        /// <summary>Swipes the open puzzle's words until its level ends, and one word more, which ends nothing.</summary>
        static void PlayToTarget(Game game)
        {
            UICtrlDaily daily = game.Get<UICtrlDaily>("UICtrlDaily");
            // start holds the stars before this level, so the final assert checks that exactly one
            // star was added; target is the open level's needed score.
            int start = game.User.DailyGetStar, target = daily.NecessaryScore();
            foreach (string word in AppMain.Instance._CurDailyLevelData.CommonWordList.ToArray())
            {
                // reached is taken before the swipe, so once the score is at the target one more
                // word is swiped and the loop stops: a target of 45 met by the third word means
                // four swipes. If the words run out first, the star assert below fails.
                bool reached = daily.CurDailyScore >= target;
                game.Swipe(word);
                if (reached) break;
            }
            game.Run("wait 3");
            Assert.Equal(start + 1, game.User.DailyGetStar);
        }

        static UICtrlDailyChanglle OpenCalendar(Game game)
        {
            game.Run("tap DailyGameBtn");
            return game.Get<UICtrlDailyChanglle>("DailyChanglleMenu");
        }

        [Fact]
        public void TheCalendarShowsStarsProgressAndPlaysToday()
        {
            using (Game game = new Game())
            {
                // Yesterday, or tomorrow on the first of the month, so the other day always stays
                // in the current month (on the 1st it is the 2nd).
                DateTime other = Today.Day > 1 ? Today.AddDays(-1) : Today.AddDays(1);
                // Stored 3 counts 2 stars; today's 4 marks all three levels done, which is what
                // shows DoneBtn.
                game.User.DailyDate[other] = 3;
                game.User.DailyDate[Today] = 4;
                UICtrlDailyChanglle calendar = OpenCalendar(game);
                Assert.True(calendar.DoneBtn.gameObject.activeSelf);
                game.UI.CloseUI("DailyChanglleMenu");
                game.User.DailyDate[Today] = 1; // as on the next day, today is not played yet
                // The result is not kept: the asserts below use the component fetched on the first
                // opening, so they expect reopening to show that same view.
                OpenCalendar(game);
                // 2 = 2 stars from the other day + 0 from today's 1. The fill below is stars over
                // three per day of the month, e.g. 2/90 in a 30-day month.
                Assert.Equal(2, game.User.DailyGetStar);
                Assert.Equal(2f / (3 * DateTime.DaysInMonth(Today.Year, Today.Month)), calendar.ProgressImage.fillAmount, 4);
                Assert.True(calendar.PlayBtn.gameObject.activeSelf);
                Assert.Equal(Today, AppMain.Instance._CurDailyDay);
                game.Tap(calendar.PlayBtn);
                game.Run("wait 2");
                UICtrlDaily daily = game.Get<UICtrlDaily>("UICtrlDaily");
                Assert.True(daily.gameObject.activeSelf);
                // Score text reads score/target; the first daily level starts at 0 of 45.
                Assert.Equal("0/45", daily.CurScore.text);
            }
        }

        [Fact]
        public void DailyWordsScoreByLengthEachLevelIsAStarAndTheThirdEndsWithThePacket()
        {
            using (Game game = new Game())
            {
                int money = game.User.Money;
                game.Tap(OpenCalendar(game).PlayBtn);
                game.Run("wait 2");
                UICtrlDaily daily = game.Get<UICtrlDaily>("UICtrlDaily");
                string first = AppMain.Instance._CurDailyLevelData.CommonWordList[0];
                game.Swipe(first);
                // One swipe adds that word's letter score to the shown score.
                Assert.Equal(daily.GetLetterScore(first) + "/45", daily.CurScore.text);
                PlayToTarget(game);
                // After the first level today's value is 2, that is one star.
                Assert.Equal(2, game.User.DailyDate[Today]);
                Assert.True(daily.LevelClear.activeSelf);
                game.Run("tap GotoNextLevel");
                game.Run("wait 2");
                PlayToTarget(game);
                game.Run("tap GotoNextLevel");
                game.Run("wait 2");
                daily = game.Get<UICtrlDaily>("UICtrlDaily");
                // The third level's target is 80.
                Assert.Equal("0/80", daily.CurScore.text);
                PlayToTarget(game);
                // 4 means all three levels are done; the packet is shown but not yet opened, so
                // neither the reward nor the continue button is visible.
                Assert.Equal(4, game.User.DailyDate[Today]);
                Assert.True(daily.ChperGameObject.activeSelf);
                Assert.True(daily.TaptoOpenPacket.gameObject.activeInHierarchy);
                Assert.False(daily.ContinueNextChapter.gameObject.activeInHierarchy);
                Assert.False(daily.ChapterReward.gameObject.activeInHierarchy);
                game.Run("tap TaptoOpenPacket");
                Assert.Equal("+ 35", daily.ChapterReward.text);
                game.Run("tap DoubleUpBtn");
                // Set only after DoubleUpBtn is tapped; the doubled reward (35 to 70) is asserted
                // after the following wait.
                Advertisement.TestReady = true;
                game.Run("wait 3");
                Assert.Equal("+ 70", daily.ChapterReward.text);
                game.Run("tap ContinueNextChapter");
                game.Run("wait 2");
                // The doubled 70, not 35, reaches the user's money on continuing, and the calendar
                // then shows today as done with no play button.
                Assert.Equal(money + 70, game.User.Money);
                UICtrlDailyChanglle calendar = game.Get<UICtrlDailyChanglle>("DailyChanglleMenu");
                Assert.True(calendar.DoneBtn.gameObject.activeSelf);
                Assert.False(calendar.PlayBtn.gameObject.activeSelf);
            }
        }

        [Fact]
        public void ThirtyStarsPayTheCollectionOnceAMonth()
        {
            using (Game game = new Game())
            {
                // Ten days at 4 give 3 stars each, 30 in all; days 1 to 10 exist in every month.
                for (int day = 1; day <= 10; day++) game.User.DailyDate[new DateTime(Today.Year, Today.Month, day)] = 4;
                int money = game.User.Money;
                OpenCalendar(game);
                Assert.True(game.IsOpen("ColltionStar"));
                game.Run("tap ColltionBtn");
                Assert.Equal(money + ConstField.ThirtyStarCoins, game.User.Money);
                game.UI.CloseUI("DailyChanglleMenu");
                // Reopening in the same month must neither show the collection popup nor pay
                // again.
                OpenCalendar(game);
                Assert.False(game.IsOpen("ColltionStar"));
                Assert.Equal(money + ConstField.ThirtyStarCoins, game.User.Money);
            }
        }

        [Fact]
        public void TheThirtyStarMilestoneButtonPaysItsRewardOnce()
        {
            using (Game game = new Game())
            {
                for (int day = 1; day <= 10; day++) game.User.DailyDate[new DateTime(Today.Year, Today.Month, day)] = 4;
                // The month is keyed by its first day; 0 here, and 30 once the thirty-star
                // milestone has paid, as asserted at the end.
                game.User.ColltionDic[new DateTime(Today.Year, Today.Month, 1)] = 0;
                int money = game.User.Money;
                UICtrlDailyChanglle calendar = OpenCalendar(game);
                // At thirty stars opening the calendar also shows the collection popup (see the
                // previous test); it is closed unpaid, so only the milestone buttons can pay here.
                game.UI.CloseUI("ColltionStar");
                // Index 2 pays nothing; index 0 pays ThirtyStarCoins once; tapping it again, or
                // index 1, adds nothing more.
                game.Tap(calendar.ColltionBtnGroupe[2].GetComponent<DailyColltionBtn>().ColltionBtn);
                Assert.Equal(money, game.User.Money);
                game.Tap(calendar.ColltionBtnGroupe[0].GetComponent<DailyColltionBtn>().ColltionBtn);
                Assert.Equal(money + ConstField.ThirtyStarCoins, game.User.Money);
                game.Tap(calendar.ColltionBtnGroupe[0].GetComponent<DailyColltionBtn>().ColltionBtn);
                game.Tap(calendar.ColltionBtnGroupe[1].GetComponent<DailyColltionBtn>().ColltionBtn);
                Assert.Equal(money + ConstField.ThirtyStarCoins, game.User.Money);
                Assert.Equal(30, game.User.ColltionDic[new DateTime(Today.Year, Today.Month, 1)]);
            }
        }
    }
}
