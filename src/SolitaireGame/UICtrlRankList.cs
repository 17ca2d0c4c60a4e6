/*
 * Shows the friends leaderboard. On open it rebuilds one row per entry of GameStateManager.Scores,
 * ranked from 1 in list order. It tracks whether coins were already sent today so the header can
 * count down to midnight. A row reports a send either through its TodayHaveSend flag when built or
 * later through its OnSend callback. The share button forwards to the main menu's GameMenu
 * component to start a friend challenge.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using DG.Tweening;

namespace SolitaireGame
{
    public class UICtrlRankList : UICtrlBase
    {
        public Button Exit;
        public Button ShareButton;
        public GameObject LeaderboardPanel;
        public GameObject LeaderboardItemPrefab;
        public Text TimeText;
        private TimeSpan resetTime;        //重置时间
        private float second;
        public int currentLevel;
        public bool TodayHaveSend;
        /// <summary>
        /// Set once in OnCreated to the next midnight, so the countdown targets the midnight after
        /// the screen was first created.
        /// </summary>
        DateTime Midnight;//明天 

        public UICtrlRankList()
        {

        }

        public override void OnCreated()
        {
            base.OnCreated();
            Exit.onClick.AddListener(OnClose);
            ShareButton.onClick.AddListener(OnInvitaFriends);
            Midnight = DateTime.Today.AddDays(1);

        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            Debug.Log("open");
            InitRankList();
        }

        private void Update()
        {
            // Once any send is recorded, the header shows the time left until Midnight as
            // HH:MM:SS; otherwise it shows plain text.
            if (TodayHaveSend)
            {
                resetTime = Midnight - DateTime.Now;
                TimeText.text = string.Format("Send coins! Resets in   {0}:{1}:{2}",resetTime.Hours.ToString("D2"), resetTime.Minutes.ToString("D2"), resetTime.Seconds.ToString("D2"));
            }
            else
            {

                TimeText.text = "Send coins!";
            }
        }

        #region 重写

        public override string UIName
        {
            get
            {
                return "RankList";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level4;
            }
        }

        #endregion

        private void InitRankList()
        {
      
             List <object> scoreList = GameStateManager.Scores;
             Debug.Log(scoreList);
                // Rows are rebuilt only when scores are ready and the list is not empty; otherwise
                // the rows from the last build stay in place.
                if (GameStateManager.ScoresReady&&scoreList.Count>0)
                {
                LeaderBoardElement[] elements = LeaderboardPanel.GetComponentsInChildren<LeaderBoardElement>();
                foreach (var item in elements)
                {
                    Destroy(item.gameObject);
                }

                    for (int i = 0; i < scoreList.Count; i++)
                    {
                    Debug.Log("InitRankList" + i);
                     GameObject lerderObject = GameObject.Instantiate(LeaderboardItemPrefab);
                         LeaderBoardElement lbUI = lerderObject.GetComponent<LeaderBoardElement>();
                         lbUI.SetupElement(i + 1, scoreList[i]);
                         // Passing false keeps the prefab's local position, rotation and scale
                         // when it is parented under the panel.
                         lbUI.transform.SetParent(LeaderboardPanel.transform,false) ;
                        if (lbUI.TodayHaveSend)
                        {
                            TodayHaveSend = true;
                        }

                    // Nothing in this class sets TodayHaveSend back to false, so one send keeps
                    // the countdown showing.
                    lbUI.OnSend =() => { TodayHaveSend = true; };
                    }
                }

            // Runs whether or not rows were rebuilt, placing the panel at x = -30.
            LeaderboardPanel.transform.localPosition = new Vector3(-30, 0, 0);

        }


        protected override void OnClose()
        {
            Debug.Log("Close");
            base.OnClose();
        }

        void OnInvitaFriends()
        {
            Debug.Log("OnInvitaFriends");
            // The invite and its analytics event happen only while the main menu screen can be
            // found.
            if (UIManager.Instance.GetUI("UICtrlMainMenu"))
            {
                UIManager.Instance.GetUI("UICtrlMainMenu").GetComponent<GameMenu>().OnChallengeClicked();
                FirebaseAnalytics.LogEvent("ClickInviteFrieds");
            }

        }
        string TimeText1(int time)
        {
            return time / 3600 + ":" + (time - 3600 * (time / 3600)) / 60 + ":" + ((time - time / 3600 * 3600) - (((time - 3600 * (time / 3600))) / 60 * 60));
        }

    }
}
