/*
 * Fills one rank row from a Graph score entry and sends that friend a coin request. The day of
 * each send is kept per user id in a static map shared by every row, so a row set up again the
 * same day still hides its button.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    /// <summary>
    /// A rank list row: rank, friend, score, and sending the friend coins once a day.
    /// </summary>
    public class LeaderBoardElement : MonoBehaviour
    {
        private static Dictionary<string, DateTime> s_sendDay = new Dictionary<string, DateTime>();

        public Text RankText;
        public Text NameText;
        public Text ScoreText;
        public Button SendBtn;
        public bool TodayHaveSend;
        public Action OnSend;
        private string _userId;

        void Awake()
        {
            SendBtn.onClick.AddListener(SendCoins);
        }

        /// <summary>
        /// The entry must be a dictionary holding "score" and "user", which itself holds "id" and
        /// "name"; a missing key throws KeyNotFoundException and a wrong type throws
        /// InvalidCastException.
        /// </summary>
        public void SetupElement(int rank, object entry)
        {
            Dictionary<string, object> score = (Dictionary<string, object>)entry;
            Dictionary<string, object> user = (Dictionary<string, object>)score["user"];
            _userId = (string)user["id"];
            RankText.text = rank.ToString();
            NameText.text = (string)user["name"];
            ScoreText.text = score["score"].ToString();
            DateTime day;
            // The stored day is compared with today: a send made yesterday gives false, and the
            // button shows again.
            TodayHaveSend = s_sendDay.TryGetValue(_userId, out day) && day == DateTime.Today;
            SendBtn.gameObject.SetActive(!TodayHaveSend);
        }

        void SendCoins()
        {
            if (TodayHaveSend)
                return;
            // The request's data is "coins", the value that FBGraph.GetCoinsRequests keeps.
            FB.AppRequest("Here are some coins for you!", new[] { _userId }, null, null, null, FBGraph.CoinsRequestData, "Send coins", (IAppRequestResult result) =>
            {
                // A cancelled or failed request changes nothing, so the button stays and the
                // player can try again.
                if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
                    return;
                s_sendDay[_userId] = DateTime.Today;
                TodayHaveSend = true;
                SendBtn.gameObject.SetActive(false);
                if (OnSend != null)
                    OnSend();
            });
        }
    }
}
