/*
 * Drives the short screen shown between games. As soon as it opens, it tears down the current game
 * screen, opens the next screen and closes itself. If the open parameter's text is "_dailyMode",
 * it goes to the daily challenge screen. Any other value, or none, goes to the next regular level,
 * or to the chapter list once the player's level is past the last indexed level. Each close plays
 * the button click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SolitaireGame
{
    public class UICtrlInterval : UICtrlBase
    {
        public Button NextBtn;

        public UICtrlInterval()
        {
        }

        /// <summary>
        /// Rebuilds the game screen from scratch. It is added, removed from the UI stack and
        /// destroyed, then opened again with AppMain.CurLevel. If UserData.Level is greater than
        /// the last entry of LevelDataManager's IndexList, the chapter screen opens instead. An
        /// empty IndexList makes that index -1 and throws.
        /// </summary>
        public void NextLevel()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.AddUI("QuickGame");
            UIManager.Instance.UIStack.Remove("QuickGame");
            UIManager.Instance.DestoryUI("QuickGame");
            if(AppMain.Instance.UserData.Level>LevelDataManager.Intance.IndexList[LevelDataManager.Intance.IndexList.Count-1])
            {
                UIManager.Instance.OpenUI("UICtrlChapter");
                OnClose();
            } 
            else
            {
                UIManager.Instance.OpenUI("QuickGame", AppMain.Instance.CurLevel);
                OnClose();
            }
        }

        /// <summary>
        /// Destroys any open game screen and any open daily screen, then adds and opens the daily
        /// screen, so a new instance is shown rather than a reused one.
        /// </summary>
        public void NextDailyLevel()
        {
            if (UIManager.Instance.GetUI("QuickGame") != null)
            {
                UIManager.Instance.DestoryUI("QuickGame");
            }
            var menuDaily = UIManager.Instance.GetUI("UICtrlDaily");
            if (menuDaily != null)
            {
                UIManager.Instance.DestoryUI("UICtrlDaily");
            }
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.AddUI("UICtrlDaily");
            UIManager.Instance.OpenUI("UICtrlDaily");
            OnClose();
        }

        public override void OnCreated()
        {
            base.OnCreated();
        }

        #region 重写
        public override string UIName
        {
            get
            {
                return "GameInterval";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level4;
            }
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            if (param != null)
            {
                if (param.ToString() == "_dailyMode")
                {
                    NextDailyLevel();
                }
                else
                {
                    NextLevel();
                }
            }
            else
            {
                NextLevel();
            }
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
        }
        #endregion
    }
}
