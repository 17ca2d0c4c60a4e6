/*
 * Shows Unity Ads rewarded videos for the "rewardedVideo" placement from one component reached
 * through the static Instance. Each show method checks readiness; when the ad is not ready it
 * starts WaitClose, which polls once a second behind a mask UI and shows the ad if it becomes
 * ready. ShowRewardedAd and ShowRewardedAdMark first require UserData.HaveHitsWatchVedio, else
 * they open UIFirstVedio; ShowRewardedAdInGame and ShowRewardindaily skip that check. Results go
 * either to HandleShowResult, which grants the reward, or to a caller's handler. Awake must have
 * run first, since it sets Instance and initializes Advertisement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using SolitaireGame;

public class UnityAdVideo : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; later copies leave it unchanged.
    /// </summary>
    public static UnityAdVideo Instance;
    public Action ShowCallBack;
    /// <summary>
    /// Read once by Advertisement.Initialize in Awake, so it must be set before Awake runs.
    /// </summary>
    public string VideoId = "YOUR_UNITY_GAME_ID";

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Removes only this component, not its GameObject; the Initialize call below still
            // runs.
            Destroy(this);
        }
        Advertisement.Initialize(VideoId);
    }

    /// <summary>
    /// 显示视频
    /// </summary>
    public void ShowRewardedAd()
    {
        // In this class, only HandleShowResult sets this flag, on a Finished view.
        if (AppMain.Instance.UserData.HaveHitsWatchVedio)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                AppMain.Instance.IsLookAdorFB = true;
                var options = new ShowOptions();
                options.gamerSid = "YOUR_UNITY_GAME_ID";
                // HandleShowResult receives the outcome and grants the reward.
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                StartCoroutine(WaitClose(3, HandleShowResult));
            }
        }
        else
        {
            // With the flag unset, no ad plays and this UI opens instead.
            UIManager.Instance.OpenUI("UIFirstVedio", null);
        }
    }

    /// <summary>
    /// Unlike ShowRewardedAd, the caller's handler gets the result, so HandleShowResult's flag and
    /// coin reward do not run.
    /// </summary>
    public void ShowRewardedAdMark(Action<ShowResult> handActions)
    {
        if (AppMain.Instance.UserData.HaveHitsWatchVedio)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                AppMain.Instance.IsLookAdorFB = true;
                var options = new ShowOptions();
                options.gamerSid = "YOUR_UNITY_GAME_ID";
                options.resultCallback = handActions;
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                // When the ad is not ready at once, the retry in WaitClose reports to
                // handActions too.
                StartCoroutine(WaitClose(3, handActions));
            }
        }
        else
        {
            UIManager.Instance.OpenUI("UIFirstVedio", null);
        }
    }
    /// <summary>
    /// 显示视频
    /// </summary>
    public void ShowRewardedAdInGame()
    {
        // Because results go to HandleShowResult, a Finished view here can set HaveHitsWatchVedio
        // and open the gate in ShowRewardedAd.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            AppMain.Instance.IsLookAdorFB = true;
            var options = new ShowOptions();
            options.gamerSid = "YOUR_UNITY_GAME_ID";
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            StartCoroutine(WaitClose(3, HandleShowResult));
        }
    }

    //dailyreward
    /// <summary>
    /// 显示视频
    /// </summary>
    public void ShowRewardindaily(Action<ShowResult> handActions)
    {

        // Skips the first-video gate; handActions gets the result, at once or from the retry.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            AppMain.Instance.IsLookAdorFB = true;
            var options = new ShowOptions();
            options.gamerSid = "YOUR_UNITY_GAME_ID";
            options.resultCallback = handActions;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            StartCoroutine(WaitClose(3, handActions));
        }
    }

    /// <summary>
    /// Polls once per second, up to waitseconds checks, behind a mask UI. With 3, checks run at 0,
    /// 1 and 2 seconds and the mask closes after 3. With 0 or less, the mask opens and closes at
    /// once. A shown ad reports to handActions.
    /// </summary>
    private IEnumerator WaitClose(int waitseconds, Action<ShowResult> handActions)
    {
        // Opened before polling and closed below whether or not an ad was shown.
        UIManager.Instance.OpenUI("UIMaskImage", null);
        for (int i = 0; i < waitseconds; i++)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                AppMain.Instance.IsLookAdorFB = true;
                var options = new ShowOptions();
                options.gamerSid = "YOUR_UNITY_GAME_ID";
                options.resultCallback = handActions;
                Advertisement.Show("rewardedVideo", options);
                // Stops polling so only one Show call is made; the mask then closes right after
                // Show, not when the ad ends.
                break;
            }
            yield return new WaitForSeconds(1);
        }

        UIManager.Instance.CloseUI("UIMaskImage");
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only Finished changes state; Skipped and Failed do nothing.
        switch (result)
        {
            case ShowResult.Finished:
                // Set before the UI checks, so even the double-up path below sets it.
                AppMain.Instance.UserData.HaveHitsWatchVedio = true;
                var uiGame = UIManager.Instance.GetUI("QuickGame");
                // If GetUI gives null, the UI steps are skipped and the flat coin reward is added.
                if (uiGame != null)
                {
                    if (!uiGame.GetComponent<UICtrlGame>()._haveWatchVedio)
                    {
                        uiGame.GetComponent<UICtrlGame>().HaveWatchVedio();
                    }
                    if (uiGame.GetComponent<UICtrlGame>()._isOpenPackget)
                    {
                        // The return skips the coin add, so this path replaces the flat reward.
                        uiGame.GetComponent<UICtrlGame>().OnDoubleUpBtnGetGold();
                        return;
                    }
                }
                // Reached on Finished when the QuickGame UI is absent or _isOpenPackget is false.
                AppMain.Instance.UserData.Money += ConstField.UnityVedioCoins;
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

}
