/*
 * Builds a month calendar for the daily challenge from the saved DailyDate record, totals the
 * stars earned this month, and sets the reward buttons and a reward popup from that total.
 * OnCreated wires the Play and Close buttons and fills the calendar once. OnOpen fills it again
 * and then runs OpenColltionStar, which reads the DailyGetStar total that IintCanlender has just
 * written, so those two calls must stay in that order. Each date in DailyDate maps to a value one
 * higher than that day's stars, and any day of the current month without an entry is added with 1.
 */
#pragma warning disable 0649
using SolitaireGame;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UICtrlDailyChanglle : UICtrlBase
    {
        public Button PlayBtn, CloseBtn;
        public GridLayoutGroup CanlenderGroup;
        public Text MonthText;
        public Transform Canlender;
        public Button DoneBtn;
        public Image ProgressImage;
        public Text TotalStar;
        /// <summary>
        /// Three entries, indexed 0 to 2, for the thresholds of 30 stars, 60 stars and the full
        /// month's maximum.
        /// </summary>
        public GameObject [] ColltionBtnGroupe;
        /// <summary>
        /// Set by IintCanlender and used there to choose whether PlayBtn or DoneBtn is shown.
        /// </summary>
        bool IsTodayDone;
        public override string UIName
        {

            get

            {
                return "DailyChanglleMenu";
            }
        }



        public override int Depth
        {

            get

            {
                return (int)Const.EUIDepth.PAUSEDIALOG_BACK;

            }
        }

        /// <summary>
        /// Listeners are added only here, so reopening the menu does not stack them; the calendar
        /// is filled again in OnOpen.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            CloseBtn.onClick.AddListener(OnCloseBtn);
            PlayBtn.onClick.AddListener(OnPlayBtn);
            IintCanlender();


        }


        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            IintCanlender();
            OpenColltionStar();

        }
        void OnCloseBtn()
        {
            OnClose();
        }
        void OnPlayBtn()
        {
            UIManager.Instance.OpenUI("GameInterval", "_dailyMode");
            OnCloseBtn();
        }
        void IintCanlender()
        {


            int TodayMonthMaxDay = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            int ThisMonth = DateTime.Now.Month;
            MonthText.text = DateTime.Now.ToString("MMMM", new CultureInfo("en-us"));
            int ThisYear = DateTime.Now.Year;
            // LaseMonthDay holds the previous month's length, which in January is taken from
            // December of the prior year.
            int LaseMonth;
            int LaseMonthDay;
            int getStartPlay = 0;
            if (ThisMonth == 1)
            {
                LaseMonth = 12;
                LaseMonthDay = DateTime.DaysInMonth(ThisYear - 1, LaseMonth);

            }
            else

            {
                LaseMonth = ThisMonth - 1;
                LaseMonthDay = DateTime.DaysInMonth(ThisYear, LaseMonth);
            }

            // DayOfWeek counts Sunday as 0, so StartIndex is the number of leading cells; for
            // example, a month starting on Wednesday gives 3, cells 0 to 2 are marked as last
            // month, and day 1 lands in cell 3.
            DateTime FirstDay = new DateTime(ThisYear, ThisMonth, 1);
            int StartIndex = (int)FirstDay.DayOfWeek;  /// 新的一个月第一天开始处
            int ThisDay = DateTime.Now.Day;
            StartIndex = StartIndex % 7;
            int EndIndex = 0;
            for (int i=StartIndex-1; i >= 0; i--)
            {
                CanlenderGroup.transform.GetChild(i).gameObject.GetComponent<DayItem>().SetLastMonth();
                LaseMonthDay--;
            }
            IsTodayDone = false;
            // A missing DailyDate is replaced by an empty dictionary stored back on UserData, so
            // the loop's writes are kept there.
            Dictionary<DateTime, int> dic = AppMain.Instance.UserData.DailyDate;
            if (dic==null) 
            {
                dic = new Dictionary<DateTime, int>();
                AppMain.Instance.UserData.DailyDate = dic;            
            }
            for (int i = 0; i < TodayMonthMaxDay; i++)
            {
              
                EndIndex++;
                if (dic.ContainsKey(FirstDay))
                {
                    // The stored value is stars plus one, so a value of 3 adds 2 stars; a value
                    // below 1 is raised to 1 before the cell is drawn.
                    getStartPlay += (dic[FirstDay] - 1);
                    if (dic[FirstDay]<1)
                    {
                        AppMain.Instance.UserData.DailyDate[FirstDay] = 1;
                    }
                    CanlenderGroup.transform.GetChild(StartIndex+i).GetComponent<DayItem>().SetLevel(FirstDay, AppMain.Instance.UserData.DailyDate[FirstDay]);
                    if (!IsTodayDone)
                    {
                        // Every day of the month is checked, but SetLevel returns true only for
                        // today when it is done; IsTodayDone is cleared at each fill.
                        IsTodayDone= CanlenderGroup.transform.GetChild(StartIndex + i).GetComponent<DayItem>().SetLevel(FirstDay, AppMain.Instance.UserData.DailyDate[FirstDay]);
                    }
                    
                }
                else
                {
                    // A day with no entry is drawn and recorded with 1, meaning no stars yet.
                    CanlenderGroup.transform.GetChild(StartIndex + i).GetComponent<DayItem>().SetLevel(FirstDay, 1);
                    AppMain.Instance.UserData.DailyDate.Add(FirstDay, 1);
 
                }

                FirstDay = FirstDay.AddDays(1);
            }
            // Cells after the last day are hidden; with StartIndex 3 and 31 days, every cell from
            // index 34 on is switched off.
            for (int i = EndIndex+ StartIndex; i < CanlenderGroup.transform.childCount; i++)
            {
                CanlenderGroup.transform.GetChild(i).gameObject.SetActive(false);

            }
            if (IsTodayDone)
            {
                PlayBtn.gameObject.SetActive(false);
                DoneBtn.gameObject.SetActive(true);
            }
            else
            {
                PlayBtn.gameObject.SetActive(true);
                DoneBtn.gameObject.SetActive(false);
            }
            // With 31 days the maximum is 93 stars, so 45 stars fills the bar to about 0.48.
            ProgressImage.fillAmount = getStartPlay * 1.0f / (TodayMonthMaxDay * 3);
            TotalStar.text = (TodayMonthMaxDay * 3).ToString();
            AppMain.Instance.UserData.DailyGetStar = getStartPlay;

            // The three checks run in order and later ones overwrite earlier settings, so each
            // button ends unlocked only when its own threshold is met: 30 for index 0, 60 for
            // index 1, and the month maximum for index 2. For example, 45 stars leaves only index
            // 0 true.
            if (getStartPlay >= 30)
            {
                ColltionBtnGroupe[0].gameObject.GetComponent<DailyColltionBtn>().SetStead(true,30, 0);
            }
            else
            {
                ColltionBtnGroupe[0].gameObject.GetComponent<DailyColltionBtn>().SetStead(false, 30, 0);
                ColltionBtnGroupe[1].gameObject.GetComponent<DailyColltionBtn>().SetStead(false, 30, 1);
                ColltionBtnGroupe[2].gameObject.GetComponent<DailyColltionBtn>().SetStead(false, 30, 2);
            }
            if (getStartPlay >= 60)
            {
                ColltionBtnGroupe[1].gameObject.GetComponent<DailyColltionBtn>().SetStead(true, 30, 1);
            }
            else
            {
                ColltionBtnGroupe[1].gameObject.GetComponent<DailyColltionBtn>().SetStead(false, 30, 1);
                ColltionBtnGroupe[2].gameObject.GetComponent<DailyColltionBtn>().SetStead(false, 30, 2);
            }
            if (getStartPlay >= (TodayMonthMaxDay * 3))
            {
                ColltionBtnGroupe[2].gameObject.GetComponent<DailyColltionBtn>().SetStead(true, 30, 2);
            }
            else
            {
                ColltionBtnGroupe[2].gameObject.GetComponent<DailyColltionBtn>().SetStead(false, 30, 2);
            }
            // Runs after the fill so that the before marker is cleared on each day cell left
            // visible.
            OnSelectBefore();
        }

        void OpenColltionStar()
        {
            // Rewards are tracked per month in ColltionDic, keyed by the month's first day, and
            // compared against the DailyGetStar total written by IintCanlender.
            var CurrMonthFirstCanlenderDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            int maxSarr = 3 * DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            Debug.Log(AppMain.Instance.UserData.ColltionDic);
            // With no record for this month, the popup opens once the total reaches 30.
            if (!AppMain.Instance.UserData.ColltionDic.ContainsKey(CurrMonthFirstCanlenderDay))
            {///如果还没有领取过颜色星星
                if (AppMain.Instance.UserData.DailyGetStar >= 30)
                { ///获取图一个奖励30 60 等
                    UIManager.Instance.OpenUI("ColltionStar", null);
                }
            
            }
            else
            {/// 已经扣取过颜色星星只有当前值大于之前的才会领取
                // When the total has grown, the popup opens if the total lands exactly on 30, 60
                // or the month maximum, or if it has gained 30 or more since the recorded value;
                // with 30 recorded, a total of 45 opens nothing, while 60 opens it.
                if (AppMain.Instance.UserData.DailyGetStar > AppMain.Instance.UserData.ColltionDic[CurrMonthFirstCanlenderDay])
                {
                    ///必死30,60,maxSarr颜色星星或者当前星数获奖值超过30
                    if (AppMain.Instance.UserData.DailyGetStar == 30
                        || AppMain.Instance.UserData.DailyGetStar == 60 ||
                         AppMain.Instance.UserData.DailyGetStar == maxSarr ||
                        AppMain.Instance.UserData.DailyGetStar - AppMain.Instance.UserData.ColltionDic[CurrMonthFirstCanlenderDay] >= 30)
                    {
                        UIManager.Instance.OpenUI("ColltionStar", null);
                    }

                }
                else if(AppMain.Instance.UserData.ColltionDic[CurrMonthFirstCanlenderDay] > AppMain.Instance.UserData.DailyGetStar)
                {
                    AppMain.Instance.UserData.ColltionDic[CurrMonthFirstCanlenderDay] = 0;
                    if (AppMain.Instance.UserData.DailyGetStar == 30
                        || AppMain.Instance.UserData.DailyGetStar == 60 ||
                         AppMain.Instance.UserData.DailyGetStar == maxSarr ||
                        AppMain.Instance.UserData.DailyGetStar - AppMain.Instance.UserData.ColltionDic[CurrMonthFirstCanlenderDay] >= 30)
                    {
                        UIManager.Instance.OpenUI("ColltionStar", null);
                    }

                }
            }
        }
        public void OnSelectBefore()
        {
            // Hides the BeforeImage on every DayItem under Canlender whose object is active.
            DayItem[] dayItems = this.Canlender.GetComponentsInChildren<DayItem>();
            foreach (var dayItem in dayItems)

            {
                if (dayItem.gameObject.activeSelf)
                {
                    dayItem.BeforeImage.gameObject.SetActive(false);

                }


            }
        }

        /// <summary>
        /// True shows PlayBtn and hides DoneBtn, and false does the reverse, the same pair that
        /// IintCanlender sets from IsTodayDone.
        /// </summary>
        public void ChangePlayBtn(bool CanPlayer)
        {
            PlayBtn.gameObject.SetActive(CanPlayer);
            DoneBtn.gameObject.SetActive(!CanPlayer);
        }
    }
}
