/*
 * Drives one monthly star-reward button. SetStead picks the button's tier from its index: 30
 * stars, 60 stars, or three per day of the current month. It shows the ready or claimed image and
 * hides the mask when the month's star count exceeds the amount ColltionDic records as claimed. A
 * click runs OnColltion, which pays the tier's coins only when the stars reach the tier and it is
 * the next tier after the claimed amount. It then writes the tier as the new claimed total and
 * starts the coin animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;



    public class DailyColltionBtn : MonoBehaviour
    {
        public Image ReadyColltion;
        public Image HaveColltion;
        public Button ColltionBtn;

        public Image mask;

        private int _level;

        /// <summary>
        /// ColltionStar holds the claimed count read on a click; targetStar, HaveStar and Reward
        /// are set by SetStead.
        /// </summary>
        private int ColltionStar;
        private int targetStar;
        private int HaveStar;
        private int Reward;

        /// <summary>
        /// The current month's key in ColltionDic is its first day, taken again at each SetStead.
        /// </summary>
        private DateTime NowTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        public void SetStead(bool IsReady, int Money, int level)
        {
            _level = level + 1; // callers number the buttons 0, 1, 2
            NowTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // AddListener adds on each call, so calling SetStead twice on one button makes one
            // click run OnColltion twice.
            ColltionBtn.onClick.AddListener(() =>
            {
                OnColltion(Money);
            });

            if (IsReady)
            {
                ReadyColltion.gameObject.SetActive(true);
                HaveColltion.gameObject.SetActive(false);
            }
            else
            {
                ReadyColltion.gameObject.SetActive(false);
                HaveColltion.gameObject.SetActive(true);
            }
            switch (_level)
            {
                case 1:
                    targetStar = 30;
                    Reward = ConstField.ThirtyStarCoins;
                    break;
                case 2:
                    targetStar = 60;
                    Reward = ConstField.SixtyStarCoins;
                    break;
                case 3:
                    // Example: a 31-day month gives 93 stars and a 30-day month 90.
                    targetStar = 3 * DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
                    Reward = ConstField.NinetyStarCoins;
                    break;
            }
            HaveStar = SolitaireGame.AppMain.Instance.UserData.DailyGetStar;

            // With no entry for this month yet, the mask keeps whatever state it already had.
            if (SolitaireGame.AppMain.Instance.UserData.ColltionDic.ContainsKey(NowTime))
            {
                if (HaveStar > SolitaireGame.AppMain.Instance.UserData.ColltionDic[NowTime])
                {
                    mask.gameObject.SetActive(false);
                }
                else
                {
                    mask.gameObject.SetActive(true);
                }
            }
        }

        private void OnColltion(int money)
        {

            if (SolitaireGame.AppMain.Instance.UserData.ColltionDic.ContainsKey(NowTime))
            {
                ColltionStar = SolitaireGame.AppMain.Instance.UserData.ColltionDic[NowTime];
            }
            else
            {
                // The month's first claim creates its entry at zero claimed stars.
                SolitaireGame.AppMain.Instance.UserData.ColltionDic.Add(NowTime, 0);
            }
            //当月已领取星星小于最大星星证明此阶段未领取完
            if (ColltionStar >= HaveStar)
            {
                return;
            }
            //未达到领取条件
            // Pays only this button's own tier, once the stars reach it and the tiers below it
            // are claimed.
            if (HaveStar < targetStar || targetStar != Mathf.Min(ColltionStar + 30, 3 * DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)))
            {
                return;
            }
            // The claimed total is set to the tier, not added to, so the next click starts from
            // this tier.
            SolitaireGame.AppMain.Instance.UserData.ColltionDic[NowTime] = targetStar;
            SolitaireGame.AppMain.Instance.UserData.Money += Reward;
            MoneyMove._instance.FlyCoins();
        }
    }
