/*
 * Writes a gift row's text: the sender is the "name" entry of the nested "from" dictionary in the
 * request data, or "A friend" when there is no "from" key, followed by the fixed gift coin count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    /// <summary>
    /// A message row for a friend's coin gift.
    /// </summary>
    public class LeaderBoardMess : MonoBehaviour
    {
        public Text NameText;

        public void SetupElement(string requestId, Dictionary<string, object> data)
        {
            object from;
            string name = data.TryGetValue("from", out from) ? (string)((Dictionary<string, object>)from)["name"] : "A friend";
            NameText.text = string.Format("{0} sent you {1} coins", name, ConstField.SendToFriendCoins);
        }
    }
}
