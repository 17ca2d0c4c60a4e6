/*
 * Runs the home screen. It wires the home buttons to open other screens by name through UIManager
 * and keeps the gold counter in step with SolitaireUserData's gold-change event. It also shows
 * red-dot particles for an unplayed daily challenge and for unread or collectable messages. Update
 * watches for a new calendar day to refresh the daily dot. It also handles the back key by popping
 * the UI stack and deciding, per popped screen, whether to close it, open a quit dialog or quit
 * the app. A sale message from CallBackMessManager opens the holiday sale screen one second later.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine.Events;
using UnityEngine.Advertisements;

namespace SolitaireGame
{
    public class UICtrlMainMenu : UICtrlBase
    {
        public Button QuickGameBtn;
        public Button DailyGameBtn;
        public Button Setting;
        public Button RankListBtn;
        public Button MarkBtn;
        public Button MoneyBtn;
        public Button MailBtn;
        public Text LoadLastTime;
        public GameObject MaskLoad;
        public GameObject ADIcon;
        public Text Gold;
        public GameObject DailyParticleObj;
        public GameObject MialParicleObj;
        /// <summary>
        /// Starts one day in the past so the day-of-month check in the first Update always sees a
        /// change and runs InitParticleObj, since consecutive dates never share a day of the month.
        /// </summary>
        DateTime lastTime = DateTime.Now.AddDays(-1);
        bool isFirst = true;
        public UICtrlMainMenu()
        {

        }

        #region 覆盖

        public override string UIName
        {
            get
            {
                return "UICtrlMainMenu";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level1;
            }
        }
        
        public void OnGoldChange(int currentGold)
        {
            StartCoroutine(MoneyChange(currentGold));
        }

        /// <summary>
        /// Waits one second, then counts the label from its shown value to currentGold in five
        /// steps of a fifth of the difference, 0.1 s apart, and finally writes the exact total.
        /// Example: label 100 and currentGold 150 give a step of 10 and show 100, 110, 120, 130,
        /// 140, then 150. The label must hold a number, since its text is parsed back with
        /// Convert.ToSingle.
        /// </summary>
        IEnumerator MoneyChange(int currentGold)
        {
            yield return new WaitForSeconds(1);
            float oldMoney = Convert.ToSingle(Gold.text);
            float addMoney = (currentGold - oldMoney)/5;
            for (int i = 0; i < 5; i++)
            {

                Gold.text = ((int)(oldMoney + addMoney * i)).ToString();
                yield return new WaitForSeconds(0.1f);
            }
            Gold.text = currentGold.ToString();
        }

        /// <summary>
        /// 检查上次打开是是否开始新的一天
        /// </summary>
        void CheckLastDaily()
        {
            // Compares only the day of the month, which is enough to catch a midnight rollover
            // between frames.
            if (DateTime.Now.Day!=lastTime.Day)
            {
                lastTime = DateTime.Now;
                InitParticleObj();
            }
        }

        private void Update()
        {
            CheckLastDaily();
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // With only one screen on the stack there is nothing to pop, so the back key
                // offers the quit dialog; UserData.isShowAd picks the ad or no-ad variant.
                if (UIManager.Instance.UIStack.Count == 1)
                {
                    if (AppMain.Instance.UserData.isShowAd)
                    {
                        UIManager.Instance.OpenUI("Quit");
                    }
                   else
                    {
                        UIManager.Instance.OpenUI("QuitNoAds");
                    }
                }
                else
                {
                    // Otherwise the top screen is removed from the stack first, and its name
                    // decides what happens next.
                    var uiS = UIManager.Instance.UIPop();
                    Debug.Log(uiS);
                    switch (uiS)
                    {
                        // Backing out of a game shows the quit dialog and also opens the chapter
                        // list.
                        case "QuickGame":
                            if (AppMain.Instance.UserData.isShowAd)
                            {
                                UIManager.Instance.OpenUI("Quit");
                            }
                            else
                            {
                                UIManager.Instance.OpenUI("QuitNoAds");
                            }
                            UIManager.Instance.OpenUI("UICtrlChapter");
                            break;
                        case "UICtrlChapter":

                            if (AppMain.Instance.UserData.isShowAd)
                            {
                                UIManager.Instance.OpenUI("Quit");
                            }
                            else
                            {
                                UIManager.Instance.OpenUI("QuitNoAds");
                            }
                            break;
                        // Backing out of the daily screen returns to the daily challenge menu.
                        case "UICtrlDaily":
                            UIManager.Instance.CloseUI("UICtrlDaily");
                            UIManager.Instance.OpenUI("DailyChanglleMenu");
                            break;
                        case "UICtrlMainMenu":
                            if (AppMain.Instance.UserData.isShowAd)
                            {
                                UIManager.Instance.OpenUI("Quit");
                            }
                            else
                            {
                                UIManager.Instance.OpenUI("QuitNoAds");
                            }
                            break;
                        // Pressing back while either quit dialog is on top exits the application.
                        case "QuitNoAds":
                            {
                                Application.Quit();
                            }
                            break;
                        case "Quit":
                            {
                                Application.Quit();
                                break;
                            }
                        // Any other screen is just closed after being popped.
                        default:
                            UIManager.Instance.CloseUI(uiS);
                            break;
                    }
                }
            }
        }

        public override void OnCreated()
        {
            // Subscribes to the static gold-change event and seeds the label from UserData.Money,
            // which is the value later animations start from.
            SolitaireUserData.onGoldChange += OnGoldChange;
            Gold.text = AppMain.Instance.UserData.Money.ToString();
            
            base.OnCreated();
            QuickGameBtn.onClick.AddListener(OnQuickGameBtn);
            DailyGameBtn.onClick.AddListener(OnDailyGameBtn);
            Setting.onClick.AddListener(OnSettingBtn);
            MarkBtn.onClick.AddListener(OnMarkBtn);
            RankListBtn.onClick.AddListener(OnRankListBtn);
            MoneyBtn.onClick.AddListener(OnMoneyBtn);
            MailBtn.onClick.AddListener(OnMailBtn);
            // Both dots start hidden; InitParticleObj and RefreshMessFromGame then turn on
            // whichever applies.
            DailyParticleObj.SetActive(false);
            MialParicleObj.SetActive(false);
            
            InitParticleObj();
            RefreshMessFromGame();
            // The OpenSale message is routed through OpenSaleCor so the sale screen opens via the
            // one-second coroutine.
            CallBackMessManager.Instance.AddListener(MessListenEven.OpenSale, OpenSaleCor);
        }

        protected override void OnOpen(object param)
        {

            base.OnOpen(param);
            Debug.LogFormat("{0} opened", this.UIName);
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
            Debug.LogFormat("{0} closed", this.UIName);
        }

        #endregion

        /// <summary>
        /// Destroys any existing game screen before opening a new one at the player's saved level,
        /// so each quick game starts from a freshly built screen.
        /// </summary>
        void OnQuickGameBtn()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.DestoryUI("QuickGame");
            UIManager.Instance.OpenUI("QuickGame", AppMain.Instance.UserData.Level);
            Debug.Log("On click quick game btn");
        }

        void OnSettingBtn()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UIDetailSetting");
        }

        void OnDailyGameBtn()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            FirebaseAnalytics.LogEvent("ClickHomeDailyChanglle");
            UIManager.Instance.OpenUI("DailyChanglleMenu");
            // The daily dot is hidden when the player goes to the daily challenge; CheckLastDaily
            // and InitParticleObj can show it again.
            DailyParticleObj.SetActive(false);
        }

        void OnRankListBtn()
        {
            FirebaseAnalytics.LogEvent("ClickHomeRanklist");
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            // The leaderboard needs a Facebook login; without one, the login prompt screen opens
            // instead.
            if (FB.IsLoggedIn)
            {
                UIManager.Instance.OpenUI("RankList");
            }
            else
            {
                UIManager.Instance.OpenUI("UINoLogin");
            }


        }

        void OnMarkBtn()
        {
            FirebaseAnalytics.LogEvent("ClickHomeMark");
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("Mark");
        }

        /// <summary>
        /// Opens the same Mark screen as OnMarkBtn; only the analytics event name differs.
        /// </summary>
        void OnMoneyBtn()
        {
            FirebaseAnalytics.LogEvent("ClickHomeLeftUpMark");
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("Mark");
        }

        void OnMailBtn()
        {
            MialParicleObj.SetActive(false);
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("MessList");

            FirebaseAnalytics.LogEvent("ClickHomeMessList");

        }


        /// <summary>
        /// 初始化每日挑战红点
        /// </summary>
        public void InitParticleObj()
        {

            // Builds today's date at midnight from the first of the month plus Day-1 days and uses
            // it as the key into UserData.DailyDate. A missing entry leaves Isnum at 0. The dot
            // shows for counts 0 or 1 and hides for 2 or more.
            var month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var dtTest = month.AddDays(DateTime.Now.Day-1);
            bool isHave = false;
            int Isnum = 0;
            AppMain.Instance.UserData.DailyDate.TryGetValue(dtTest, out Isnum);
            Debug.Log(Isnum);
            isHave = Isnum > 1;

            DailyParticleObj.SetActive(!isHave);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshMessParticleObj()
        {
            Debug.Log("refremessparticleobj");
            // The mail dot follows whether any entries are waiting in
            // GameStateManager.GetCoinsFriendId, turning it both on and off.
            var getCoinsList = GameStateManager.GetCoinsFriendId;
            MialParicleObj.SetActive(getCoinsList.Count>0);
        }


        private void RefreshMessFromGame()
        {
            int unreadCount = 0;
            // Counts MessDic entries whose value is not yet in UserData.ReadMessList; the values,
            // not the message texts, mark a message as read.
            foreach (var item in MessSort.Intance.MessDic)
            {

                if (AppMain.Instance.UserData.ReadMessList.Contains(item.Value))
                {
                    continue;
                }
                else
                {
                    unreadCount++;
                }
            }

            // This only ever turns the mail dot on and never hides it.
            if (unreadCount > 0)
            {
                MialParicleObj.SetActive(true);
            }


        }

        void OpenSaleCor()
        {
            StartCoroutine(OpenSale());
        }

        /// <summary>
        /// Delays the sale screen by one second after the OpenSale message.
        /// </summary>
        IEnumerator OpenSale()
        {
            yield return new WaitForSeconds(1f);
            UIManager.Instance.OpenUI("UIHolidaySale");
        }
    }

}
