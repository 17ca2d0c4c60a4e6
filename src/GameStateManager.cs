using System.Collections.Generic;
using Facebook.Unity;
using SolitaireGame;
using UnityEngine;

/// <summary>
/// Facebook state of the game: starts the SDK and, for a logged-in player, loads the player, the
/// scores and the friends' coin gifts.
/// </summary>
public class GameStateManager : MonoBehaviour
{
    public static List<object> Scores = new List<object>();
    public static bool ScoresReady;
    // 请求 id → 好友送的金币
    public static Dictionary<string, Dictionary<string, object>> GetCoinsFriendId = new Dictionary<string, Dictionary<string, object>>();
    public static Texture UserTexture;
    public static string Username;

    void Awake()
    {
        FB.Init(OnInitComplete);
    }

    void OnInitComplete()
    {
        if (FB.IsLoggedIn)
            FBGraph.LoadAll();
    }

    public static void ClearData()
    {
        Scores = new List<object>();
        ScoresReady = false;
        GetCoinsFriendId = new Dictionary<string, Dictionary<string, object>>();
        UserTexture = null;
        Username = null;
    }
}
