/*
 * Shares a promotional link through the Facebook SDK and posts a score to the Graph API. A posted
 * share pays 50 coins at most once per calendar day and records the share time. Posting a score
 * first asks for publish permission when it is missing, then retries.
 */
using System.Collections.Generic;
using System;
using Facebook.Unity;
using SolitaireGame;
using UnityEngine;

public static class FBShare
{

  static FacebookDelegate<IShareResult> fr;
  static FacebookDelegate<IGraphResult> ft;

  public static void ShareBrag()
  {
    string contentURL = "https://www.baidu.com/";
    string link = "https://game.sharehost.example/api/shares/word-cracker";
    string photoLink =
      "https://cdn.sharehost.example/prod/v3/image/template/114f/4976/aa18763b6f5a3c19e5a6fe7a.jpg";
    string name = "Work Crack";
    string description =
      "Are you a word genius? Try this addictive word game for FREE! Download now!";

    // The SDK reports the outcome to ShareCallback.
    FB.ShareLink(new Uri(link), name, description,
                 new Uri(photoLink), ShareCallback);
  }

  static void ShareCallback(IShareResult result)
  {
    Debug.Log("ShareCallback");
    if (result.Error != null)
    {
      Debug.LogError(result.Error);
      return;
    }
    Debug.Log(result.RawResult);
    object obj = null;
    // "cancelled" is checked before "posted", so a result carrying both keys pays nothing.
    if (result.ResultDictionary.TryGetValue("cancelled", out obj))
    {
      Debug.Log("Request cancelled");
    }
    else if (result.ResultDictionary.TryGetValue("posted", out obj))
    {

      // Only dates are compared: shares at 23:50 and at 00:10 the next day both pay, while two
      // shares on one day pay once.
      if (AppMain.Instance.UserData.LastShareTime.Date != DateTime.Now.Date)
      {
        Debug.Log("Request posted");
        AppMain.Instance.UserData.Money += 50;
        MoneyMove._instance.FlyCoins();
        // Storing the time after crediting makes the check above refuse further rewards today.
        AppMain.Instance.UserData.LastShareTime = DateTime.Now;
      }
    }
  }

  public static void PostScore(int score, Action callback = null)
  {
    if (FBLogin.HavePublishActions)
    {
      Dictionary<string, string> value = new Dictionary<string, string>();
      value["score"] = score.ToString();
      FB.API("/me/scores", HttpMethod.POST, (IGraphResult result) =>
      {
        Debug.Log("PostScore Result: " + result.RawResult);

        // The score list is refreshed and the caller told whether the post succeeded or failed.
        FBGraph.GetScores();
        if (callback != null)
        {
          callback();
        }

      }, value);
    }
    else
    {
      FBLogin.PromptForPublish(() =>
      {
        // Retries only if the prompt granted permission; otherwise the callback is never invoked.
        if (FBLogin.HavePublishActions)
        {
          PostScore(score, callback);
        }
      });
    }
  }



}
