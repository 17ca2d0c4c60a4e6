/*
 * Renders one row of the level list. Set shows a level number and marks the row as passed, current
 * or unreached by comparing it with the user's level. Clicking opens QuickGame for that level, but
 * only once the level is reached. Before opening, it destroys the game and daily screens and
 * closes the chapter and settings screens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class LevelItem : MonoBehaviour, IDataItemRenderer
    {
        [SerializeField] private Text levelName;
        
        public int Level;
        public Button LevelSelectBtn;

        public GameObject PassedLevel;

        public GameObject CurLevel;

        public GameObject UnReachLevel;
        
        public RectTransform Transform {
            get {
                return transform as RectTransform;
            }
        }

        [SerializeField] private int _index;

        public int Index {
            get {
                return _index;
            }
            set {
                _index = value;
            }
        }

        private int _data;

        public object Data {
            get {
                return _data;
            }
        }

        public void Set (object data)
        {
            // A null value hides the row, but the state block below still runs with the previous
            // Level.
            if (data == null) {
                gameObject.SetActive (false);
            }
            else {
                gameObject.SetActive(true);
                levelName.text = string.Format("  level： {0}", data);
                // The unboxing casts need a boxed int, and any other type throws
                // InvalidCastException.
                Level = (int) data;
                _data = (int) data;
                // The index is zero-based, so level 1 gets index 0.
                Index = (int)data - 1;
            }
            
            //同步状态
            if (AppMain.Instance.UserData.Level > Level)
            {
                // With the user at level 12, this marks level 11 passed, level 12 current and
                // level 13 unreached.
                PassedLevel.gameObject.SetActive(true);
                CurLevel.SetActive(false);
                UnReachLevel.SetActive(false);
            }
            else if (AppMain.Instance.UserData.Level == Level)
            {
                PassedLevel.gameObject.SetActive(false);
                CurLevel.SetActive(true);
                UnReachLevel.SetActive(false);
            }
            else
            {
                PassedLevel.gameObject.SetActive(false);
                CurLevel.SetActive(false);
                UnReachLevel.SetActive(true);
            }
        }

        private void Awake() {
            // Added once per instance in Awake, so reusing the row through Set never stacks
            // listeners.
            LevelSelectBtn.onClick.AddListener(LevelSelect);
        }

        public void Unload()
        {
        }
        public void LevelSelect()
        {
           
            // Passed levels and the current level open, and clicks on unreached levels are
            // ignored.
            if(Level <=AppMain.Instance.UserData.Level)
            {
               
                 UIManager.Instance.DestoryUI("QuickGame");//强制重新生成界面
                  UIManager.Instance.DestoryUI("UICtrlDaily");//强制重新生成界面
                 // Level is passed to the opened screen as its argument.
                 UIManager.Instance.OpenUI("QuickGame", Level);

                UIManager.Instance.CloseUI("UICtrlChapter");
                UIManager.Instance.CloseUI("UISetting");
            }
        }
       
    }
}
