/*
 * Controls the store screen. On open it picks the layout with ad-related buttons or the one
 * without, depending on UserData.isShowAd, and mirrors that choice onto the game screen's banner
 * panel when a game screen exists. Update counts down to a reset time, which OnOpen sets to
 * midnight at the end of a two-day period anchored on day 22 of the month. The video button shows
 * a rewarded ad, and every purchase button sets AppMain.IsLookAdorFB.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Firebase.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

namespace SolitaireGame
{
    public class UICtrlMark : UICtrlBase
    {
        public Button PlayBtn;
        public Button CloseBtn;
        public Image HaveWatchMask;
        public Image[] ADimage;
        public Image NoADBtn;
        public Button[] IapBtnGroup;
        public Button[] MoneyAndAdBtnGroup;
        public Button[] MoneyNoADBtnGroup;
        public GameObject AdBtn;
        private bool HaveWatchVedio;
        public GameObject VedioBtn;
        public Text TimeText;
        private TimeSpan resetTime;        //重置时间
        private DateTime _targetTime;  //目标时间
        private int PopStartDay;
        /// <summary>
        /// Day of the month the two-day periods are anchored on; OnOpen derives the countdown
        /// target from it.
        /// </summary>
        private int startDay=22;
        public UICtrlMark()
        {
    
        }


        #region 重写方法

        public override string UIName
        {
            get
            {
                return "Mark";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level5;
            }
        }

        public override void OnCreated()
        {
            base.OnCreated();
            CloseBtn.onClick.AddListener(OnCloseBtn);
            PlayBtn.onClick.AddListener(OnVedioPlayBtn);
            
            // Every purchase button gets the same listener, so the handler cannot tell them apart.
            for (int i = 0; i < IapBtnGroup.Length; i++)
            {
                IapBtnGroup[i].onClick.AddListener(OnBuyProduct);
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClose();
            }
            // Days are folded into the hours, so 1 day, 3 h, 5 min and 9 s shows as 27:05:09.
            resetTime = _targetTime - DateTime.Now;
            TimeText.text = string.Format("{0}:{1}:{2}",(resetTime.Hours+resetTime.Days*24).ToString("D2"),resetTime.Minutes.ToString("D2"),resetTime.Seconds.ToString("D2"));
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            // The mask is hidden once at least an hour (3600 s) has passed since
            // UserData.PreWatchVedio.
            if((DateTime.Now-AppMain.Instance.UserData.PreWatchVedio).TotalSeconds>=3600)
            {
                HaveWatchMask.gameObject.SetActive(false);
            }
           else
            {
                HaveWatchMask.gameObject.SetActive(true);
            }
            if (!AppMain.Instance.UserData.isShowAd)
            {
                UpdateNoAd();
            }
            else
            {
                UpdateHaveAd();
            }

            VedioBtn.gameObject.SetActive(false);
            #region Date相关

            HaveWatchMask.gameObject.SetActive(false);

            // The halving rounds down, so periods start on every second day before the 22nd too.
            // On the 25th: t=3, n=26, d=1. On the 22nd: t=0, n=24, d=2. On the 5th: t=-17, n=6,
            // d=1.
            int t = System.DateTime.Now.Day - startDay;
            int n = ((int)Math.Floor(t / 2.0) + 1) * 2 + startDay;
            int d = n - System.DateTime.Now.Day;
            // AddDays rolls into the next month when needed. On the 31st: t=9, n=32, d=1, so the
            // target is midnight on the 1st of the next month.
            _targetTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day).AddDays(d);

            #endregion

        }

        #endregion

        void OnCloseBtn()
        {
            OnClose();
        }

        void OnPlayBtn()
        {

        }

        void OnVedioPlayBtn()
        {
            FirebaseAnalytics.LogEvent("ClickMarkBoard");
            UnityAdVideo.Instance.ShowRewardedAdMark(HandleShowResultMark);
        
        }

        /// <summary>
        /// Hides every ad-related image and button group and shows the no-ad ones. UpdateHaveAd
        /// does the exact reverse. Both also close or open the banner panel on the game screen when
        /// one exists.
        /// </summary>
        public void UpdateNoAd()
        {
            foreach (var image in ADimage)
            {
                image.gameObject.SetActive(false);
            }
            NoADBtn.gameObject.SetActive(true);
            AdBtn.gameObject.SetActive(false);
            for(int i=0;i< MoneyAndAdBtnGroup.Length; i++)
            {

                
                MoneyAndAdBtnGroup[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < MoneyNoADBtnGroup.Length; i ++)
            {
                MoneyNoADBtnGroup[i].gameObject.SetActive(true);
            }
            var quickGame = UIManager.Instance.GetUI("QuickGame");
            if(quickGame!=null)
                 quickGame.GetComponent<CloseAdBannerPanel>().CloseAdPanel();
        }

        public void UpdateHaveAd()
        {
            foreach (var image in ADimage)
            {
                image.gameObject.SetActive(true);
            }
            NoADBtn.gameObject.SetActive(false);
            AdBtn.gameObject.SetActive(true);
            for (int i = 0; i < MoneyAndAdBtnGroup.Length; i++)
            {


                MoneyAndAdBtnGroup[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < MoneyNoADBtnGroup.Length; i++)
            {
                MoneyNoADBtnGroup[i].gameObject.SetActive(false);
            }
            var quickGame = UIManager.Instance.GetUI("QuickGame");
            if (quickGame != null)
                quickGame.GetComponent<CloseAdBannerPanel>().OpenAdPanel();
        }



        void HandleShowResultMark(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    break;
                case ShowResult.Skipped:
                    break;
                case ShowResult.Failed:
                    break;
            }

        }

        /// <summary>
        /// Each purchase button only sets AppMain.IsLookAdorFB to true; this handler does nothing
        /// else.
        /// </summary>
        void OnBuyProduct()
        {
            AppMain.Instance.IsLookAdorFB = true;
        }

    }
}
