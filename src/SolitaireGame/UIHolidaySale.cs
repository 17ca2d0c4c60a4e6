/*
 * Shows a sale panel with a countdown and limits how often it may appear. Opening computes the
 * next midnight on a two-day step counted from the 22nd of the month, and Update counts down to it
 * every frame. CheckClose then either records this showing or closes the panel at once. After two
 * recorded showings, the next allowed time moves three days past the last one and the count
 * restarts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Firebase.Analytics;

namespace SolitaireGame
{
    public class UIHolidaySale : UICtrlBase
    {

        public Button Exit;
        public Text TimeText;
        TimeSpan resetTime;
        DateTime _targetTime;
        int PopStartDay;
        public Button BuyBtn;
        int startDay = 22;
        int intarval = 2;

        public override void OnCreated()
        {
            Exit.onClick.AddListener (OnClose);
            BuyBtn.onClick.AddListener(() => {
                FirebaseAnalytics.LogEvent("HoidaySale");
            });
        }
        public override string UIName
        {
            get
            {
                return "UIHolidaySale";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)Const.EUIDepth.PAUSEDIALOG_BACK;
            }
        }
        void Update()
        {
            //领取倒计时
            resetTime = _targetTime - System.DateTime.Now;
            // Whole days are folded into hours, so 1 day, 3 hours, 4 minutes and 5 seconds shows
            // as 27:04:05.
            TimeText.text =( string.Format("{0}:{1}:{2}", (resetTime.Hours + (resetTime.Days * 24)).ToString("D2") , resetTime.Minutes.ToString("D2") , resetTime.Seconds.ToString("D2")));
        }
        /// <summary>
        /// Target example: on the 25th, toatl is 3, and floor(3/2)+1 = 2 steps of 2 from the 22nd
        /// lands on the 26th, so the countdown ends at midnight one day ahead. On the 22nd itself
        /// the target is the 24th.
        /// </summary>
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);

            //在圣诞节、新年、去广告送1000硬币大礼包开售、这三个礼包出现第二次面板自动关闭

            //获取面板开启第一天到今天过了多少天,
            int toatl = System.DateTime.Now.Day - startDay;
            //根据过的天数算出，下一个弹出脸本是在几号 ， 22号是第一个节日的第一天，
            int NextPopdays = (((int)Math.Floor((double)toatl / intarval) + 1) * intarval + startDay - System.DateTime.Now.Day);
            //算出下一个弹出脸本的精确日期
            _targetTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day).AddDays(NextPopdays);

            // The Openui broadcast comes first, so a CheckClose that closes the panel straight
            // away is heard last.
            CallBackMessManager.Instance.BroasdEvet(MessListenEven.Openui);
            CheckClose();
        }
        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag ("MainMenu").GetComponent<AudioManager> ().OnceOnBtn ();
            base.OnClose();

            CallBackMessManager.Instance.BroasdEvet(MessListenEven.CloseUI);
        }
        void CheckClose()
        {
            //当时间大于0
            if (AppMain.Instance.UserData.SaleTimes.Count < 2) { //当前的次数小于两次 ， 添加一次显示次数
                // A showing is allowed only once PopSaleStartTime has passed, and recording it
                // here counts toward the limit of two.
                if ((System.DateTime.Now - AppMain.Instance.UserData.PopSaleStartTime).TotalSeconds > 0) { 
                    AppMain.Instance.UserData.SaleTimes.Add (System.DateTime.Now);
                    //如果添加一次次数后到了两次， 下次弹出的窗口时间是节日结束后3天
                    if (AppMain.Instance.UserData.SaleTimes.Count >= 2) {
                        
                        var t = AppMain.Instance.UserData.SaleTimes[AppMain.Instance.UserData.SaleTimes.Count-1];
                        // The next allowed time is midnight of the last showing's date plus three
                        // days, and the list is emptied so counting starts over.
                        AppMain.Instance.UserData.PopSaleStartTime = new DateTime(t.Year,t.Month,  t.Day).AddDays(3);
                        AppMain.Instance.UserData.SaleTimes = new List<System.DateTime>();
                    }
                } else { //未到下次弹出脸本的时间
                    OnClose ();
                }
            } else {
                // Reached when the saved count is already two or more.
                OnClose ();
            }
        }
    }
}
