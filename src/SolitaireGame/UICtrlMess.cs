/*
 * Builds the message list screen from two sources. One is the fixed announcements in the MessSort
 * singleton, shown while unread; the other is the pending entries in
 * GameStateManager.GetCoinsFriendId, shown as collectable items. Each open clears and rebuilds
 * both groups under the same panel and counts them in messNum to decide whether the empty-list
 * text appears. It then scrolls back to the top and refreshes the content size a frame later.
 * Collect-all sends one Facebook Graph DELETE for all keys; on success it credits coins, clears
 * the pending dictionary and rebuilds the list.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

namespace SolitaireGame
{
    /// <summary>
    /// Lazily created holder of the announcements. Each key is the text shown, and each value is
    /// the name the main menu and this screen look up in UserData.ReadMessList.
    /// </summary>
    public class MessSort
    {
        private static MessSort _intance;
        public Dictionary<string, string> MessDic = new Dictionary<string, string>();
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so every message text here must be unique.
        /// </summary>
        private MessSort()
        {
            MessDic.Add("The Christmas & New Year’s theme is available in game!", "Theme");
            MessDic.Add("Try it now!1300+ New Levels for you to play, Enjoy!", "UICtrlChapter");
            MessDic.Add("Extra 50% off! We offer a holidy pack for a limited time only!", "Mark");
        }


        public static MessSort Intance
        {
            get
            {
                if (_intance == null)
                {
                    _intance = new MessSort();
                }
                return _intance;
            }
        }
    }


    public class UICtrlMess : UICtrlBase
    {
        public Button Exit;
        public Button CollecetAllBtn;
        public Text NoMessText;

        public GameObject LeaderboardPanel;
        public GameObject LeaderboardItemPrefab;
        public GameObject UpdateMessPrefab;

        private int messNum;
        private List<LeaderBoardMess> messItemList = new List<LeaderBoardMess>();
        private List<string> keyList = new List<string>();


        public UICtrlMess()
        {

        }

        public override void OnCreated()
        {
            base.OnCreated();
            Exit.onClick.AddListener(OnClose);
            CollecetAllBtn.onClick.AddListener(OnCollectAll);
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            Debug.Log("open");
            // messNum must be reset before the two builders run, since InitUpdateMess and
            // InitMessList both add to it and InitMessList reads the total.
            messNum = 0;
            InitUpdateMess();
            InitMessList();          
            // Setting the anchored y to 0 scrolls the list back to its top on every open.
            LeaderboardPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(LeaderboardPanel.GetComponent<RectTransform>().anchoredPosition.x, 0);

            StartCoroutine(SetContentSize());


        }



        public override string UIName
        {
            get
            {
                return "MessList";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level4;
            }
        }

        private void InitMessList()
        {
            LeaderBoardMess[] elements = LeaderboardPanel.GetComponentsInChildren<LeaderBoardMess>();
            foreach (var item in elements)
            {
                Destroy(item.gameObject);
            }
            // keyList is rebuilt in the dictionary's enumeration order and reused by
            // deleteAllRespon and deleteRespon, so it has to match the items on screen.
            messItemList = new List<LeaderBoardMess>();
            Dictionary<string, Dictionary<string, object>> dictionary = GameStateManager.GetCoinsFriendId;
            Debug.Log(dictionary.Count);
            keyList = new List<string>();
            if (dictionary.Count > 0)
            {
                CollecetAllBtn.gameObject.SetActive(true);
                NoMessText.gameObject.SetActive(false);
                foreach (var item in dictionary)
                {
                    keyList.Add(item.Key);
                }
                for (int i = 0; i < keyList.Count; i++)
                {
                    GameObject lerderObject = GameObject.Instantiate(LeaderboardItemPrefab);
                    LeaderBoardMess lbUI = lerderObject.GetComponent<LeaderBoardMess>();
                    lbUI.SetupElement(keyList[i], dictionary[keyList[i]]);
                    lbUI.transform.SetParent(LeaderboardPanel.transform);
                    lbUI.transform.localScale = new Vector3(1, 1, 1);
                    messItemList.Add(lbUI);
                    messNum++;
                }
            }
   
            // messNum also includes the unread announcements counted by InitUpdateMess. So the
            // empty-list text stays hidden while any announcement is unread, even with no pending
            // entries.
            if (messNum > 0)
            {
                CollecetAllBtn.gameObject.SetActive(true);
                NoMessText.gameObject.SetActive(false);
            }
            else
            {
                CollecetAllBtn.gameObject.SetActive(false);
                NoMessText.gameObject.SetActive(true);
            }

            // In the end, the collect-all button depends only on the pending entries, whatever was
            // chosen above.
            if(dictionary.Count>0 )
            {
                CollecetAllBtn.gameObject.SetActive(true);
            }
            else
            {
                CollecetAllBtn.gameObject.SetActive(false);
            }

        }


        protected override void OnClose()
        {
            Debug.Log("Close");
            base.OnClose();
        }

        void OnCollectAll()
        {
            deleteAllRespon();


        }




        void deleteAllRespon()
        {
            Debug.Log("deleteAllRespon");
            // Joins all keys with commas after an ids query: keys a, b and c give ?ids=a,b,c. With
            // no keys, no request is sent.
            string url = "?ids=";
            if (keyList.Count > 0)
            {
                for (int i = 0; i < keyList.Count; i++)
                {
                    if (i + 1 != keyList.Count)
                    {
                        url += keyList[i] + ',';
                    }
                    else
                    {
                        url += keyList[i];
                    }

                }

                FB.API(url, HttpMethod.DELETE, deleteRespon);
            }

        }
        void deleteRespon(IGraphResult result)
        {
            Debug.Log("deleteResponCallback");
            Debug.Log(result.RawResult);
            // On error only a log entry is written; the pending entries and the list stay as they
            // were.
            if (result.Error != null)
            {
                Debug.LogError(result.Error);

            }
            else
            {
                Debug.Log(result.RawResult);
                // Credits a fixed amount per key: with 3 keys the player gains 3 ×
                // ConstField.SendToFriendCoins. Clearing the dictionary before InitMessList leaves
                // the list empty and hides collect-all.
                AppMain.Instance.UserData.Money += (keyList.Count) * ConstField.SendToFriendCoins;
                MoneyMove._instance.FlyCoins();
                GameStateManager.GetCoinsFriendId = new Dictionary<string, Dictionary<string, object>>();
                InitMessList();
            }


        }

        private void InitUpdateMess()
        {
            // Old announcement items are destroyed first so reopening does not duplicate them;
            // only entries whose value is missing from ReadMessList get a new item.
            UpdateMess[] elements = LeaderboardPanel.GetComponentsInChildren<UpdateMess>();
            foreach (var item in elements)
            {
                Destroy(item.gameObject);
            }

            foreach (var item in MessSort.Intance.MessDic)
            {
                if (AppMain.Instance.UserData.ReadMessList.Contains(item.Value))
                {
                    continue;
                }
                else
                {
                    GameObject lerderObject = GameObject.Instantiate(UpdateMessPrefab);
                    UpdateMess lbUI = lerderObject.GetComponent<UpdateMess>();
                    lbUI.Set(item.Key, item.Value);
                    lbUI.transform.SetParent(LeaderboardPanel.transform);
                    lbUI.transform.localScale = new Vector3(1, 1, 1);
                    messNum++;
                }
            }

        }


        private IEnumerator SetContentSize()
        {
            // Turning the fitter off, waiting one frame and turning it back on lets Unity's
            // deferred Destroy calls take effect before the layout is measured. SetLayoutVertical
            // then sizes the panel to the new items.
            LeaderboardPanel.GetComponent<ContentSizeFitter>().enabled = false;
            yield return null;
            LeaderboardPanel.GetComponent<ContentSizeFitter>().enabled = true;

            LeaderboardPanel.GetComponent<ContentSizeFitter>().SetLayoutVertical();

        }

    }
}
