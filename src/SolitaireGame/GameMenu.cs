using System;
using Facebook.Unity;
using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// Facebook actions of the main menu: login, inviting friends, bragging and logout.
    /// </summary>
    public class GameMenu : MonoBehaviour
    {
        /// <summary>
        /// done runs only when the login succeeded; a cancelled login changes nothing.
        /// </summary>
        public void OnLoginClick(Action done)
        {
            AppMain.Instance.IsLookAdorFB = true;
            FBLogin.PromptForLogin(() =>
            {
                if (!FB.IsLoggedIn)
                    return;
                FBGraph.LoadAll();
                if (done != null)
                    done();
            });
        }

        public void OnChallengeClicked()
        {
            AppMain.Instance.IsLookAdorFB = true;
            FB.AppRequest("Come and play this word game with me!", null, null, null, null, null, "Play with me", (IAppRequestResult result) =>
            {
                Debug.Log("AppRequest: " + (result.Cancelled ? "cancelled" : result.RawResult));
            });
        }

        public void OnBragClicked()
        {
            AppMain.Instance.IsLookAdorFB = true;
            FBShare.ShareBrag();
        }

        public void StartOnLogout()
        {
            GameStateManager.ClearData();
            GetComponent<UICtrlMainMenu>().RefreshMessParticleObj();
        }
    }
}
