/*
 * Reads from the Graph API and writes the results into GameStateManager's static fields. Each
 * request is answered by a callback, so LoadAll only starts the three reads and returns before any
 * result arrives, in no fixed order. A failed read leaves the earlier value in place.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// Graph API reads: the player and the player's picture, the scores of the player and friends,
    /// and the coin gifts that friends sent.
    /// </summary>
    public static class FBGraph
    {
        /// <summary>
        /// Sent as a request's data by LeaderBoardElement and matched when requests are read back.
        /// </summary>
        public const string CoinsRequestData = "coins";

        public static void LoadAll()
        {
            GetPlayerInfo();
            GetScores();
            GetCoinsRequests();
        }

        public static void GetPlayerInfo()
        {
            // Only first_name is requested, and it is cast to string.
            FB.API("/me?fields=id,first_name", HttpMethod.GET, (IGraphResult result) =>
            {
                object name;
                if (result.Error == null && result.ResultDictionary.TryGetValue("first_name", out name))
                    GameStateManager.Username = (string)name;
            });
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, (IGraphResult result) =>
            {
                if (result.Error == null && result.Texture != null)
                    GameStateManager.UserTexture = result.Texture;
            });
        }

        public static void GetScores()
        {
            FB.API("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, (IGraphResult result) =>
            {
                object data;
                if (result.Error != null || !result.ResultDictionary.TryGetValue("data", out data))
                {
                    Debug.Log("GetScores: " + result.Error);
                    return;
                }
                // The list is replaced whole, and ScoresReady turns true only after a successful
                // read.
                GameStateManager.Scores = (List<object>)data;
                GameStateManager.ScoresReady = true;
            });
        }

        public static void GetCoinsRequests()
        {
            FB.API("/me/apprequests", HttpMethod.GET, (IGraphResult result) =>
            {
                object data;
                if (result.Error != null || !result.ResultDictionary.TryGetValue("data", out data))
                    return;
                // Rebuilt from scratch on each success, so gifts no longer returned disappear;
                // entries are keyed by request id, so a repeated id keeps the last request.
                GameStateManager.GetCoinsFriendId = new Dictionary<string, Dictionary<string, object>>();
                foreach (object item in (List<object>)data)
                {
                    Dictionary<string, object> request = (Dictionary<string, object>)item;
                    object kind;
                    // Only requests whose data equals "coins" are kept.
                    if (request.TryGetValue("data", out kind) && (string)kind == CoinsRequestData)
                        GameStateManager.GetCoinsFriendId[(string)request["id"]] = request;
                }
                // The menu is refreshed only if UIManager returns it.
                GameObject menu = UIManager.Instance.GetUI("UICtrlMainMenu");
                if (menu != null)
                    menu.GetComponent<UICtrlMainMenu>().RefreshMessParticleObj();
            });
        }
    }
}
