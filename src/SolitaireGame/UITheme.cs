/*
 * Theme selection: ThemeSort turns a theme id into its name, and UITheme lets the player pick one
 * of five themes, stores the id in user data, logs the choice, and on close has the game screen
 * apply it. Each clone also shows the player's gold, updated through the static onGoldChange
 * event. Opening marks the current theme in SelectGroup, indexed by the stored id rather than by
 * button number.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public static class ThemeSort
    {
        /// <summary>
        /// Ids 0 to 4 map to names; any other id returns an empty string.
        /// </summary>
        public static string GetThemeName(int id)
        {
            string _theme = string.Empty;
            switch (id)
            { 
                case 0:
                    _theme = "classic";
                    break;
                case 1:
                    _theme = "romance";
                    break;
                case 2:
                    _theme = "sushi";  //寿司
                    break;
                case 3:
                    _theme = "bakery";  //面包
                    break;
                case 4:
                    _theme = "snow";  // 雪
                    break;
            }
            return _theme;
        }
    }
    public class UITheme : UICtrlBase
    {
        public override string UIName
        {
            get { return "Theme"; }
        }

        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }

        public Button Exit;
        public Button Theme1;
        public Button Theme2;
        public Button Theme3;
        public Button Theme4;
        public Button Theme5;
        public Image[] SelectGroup;
        public Text Gold;

        /// <summary>
        /// Buttons do not store ids in order: buttons 1 to 5 store 3, 1, 2, 0 and 4. The analytics
        /// value is the button number, so button 1 logs 1 but stores theme 3.
        /// </summary>
        public void OnThemeBtn1Click()
        {
            AppMain.Instance.UserData.Theme = 3;
            // OnClose runs first, so the game screen applies the new theme before the settings
            // menu is closed.
            OnClose();
            UIManager.Instance.CloseUI("UISetting");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Theme", "ThemeNum", 1);
        }
        public void OnThemeBtn2Click()
        {
            AppMain.Instance.UserData.Theme = 1;
            OnClose();
            UIManager.Instance.CloseUI("UISetting");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Theme", "ThemeNum", 2);
        }
        public void OnThemeBtn3Click()
        {
            Debug.Log("OnThemeBtn");
            AppMain.Instance.UserData.Theme = 2;
            OnClose();
            UIManager.Instance.CloseUI("UISetting");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Theme", "ThemeNum", 3);
        }
        public void OnThemeBtn4Click()
        {
            AppMain.Instance.UserData.Theme = 0;
            OnClose();
            UIManager.Instance.CloseUI("UISetting");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Theme", "ThemeNum", 4);
        }
        public void OnThemeBtn5Click()
        {
            AppMain.Instance.UserData.Theme = 4;
            OnClose();
            UIManager.Instance.CloseUI("UISetting");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Theme", "ThemeNum", 5);
        }
        

        public void OnGoldChange(int currentGold)
        {
            Gold.text = currentGold.ToString();
        }
        public override void OnCreated()
        {
            // Subscribes to the static event once per clone; the text is seeded here because the
            // handler only updates it when the event fires.
            SolitaireUserData.onGoldChange += OnGoldChange;
            Gold.text = AppMain.Instance.UserData.Money.ToString();
            Exit.onClick.AddListener(OnClose);
            Theme1.onClick.AddListener(OnThemeBtn1Click);
            Theme2.onClick.AddListener(OnThemeBtn2Click);
            Theme3.onClick.AddListener(OnThemeBtn3Click);
            Theme4.onClick.AddListener(OnThemeBtn4Click);
            Theme5.onClick.AddListener(OnThemeBtn5Click);
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            // Shows only the marker at the stored theme id, e.g. theme 3 shows SelectGroup[3]; an
            // id past the end of the array shows none.
            for (int i = 0; i < SelectGroup.Length; i++)
            {
                if (i == AppMain.Instance.UserData.Theme)
                {
                    SelectGroup[i].gameObject.SetActive(true);
                }
                else
                {
                    SelectGroup[i].gameObject.SetActive(false);
                }
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // A non-null GetUI means that game screen has been created, even if hidden, and
            // QuickGame is checked first. If neither exists, QuickGame is opened with the saved
            // level as its parameter. Each GetUI that finds nothing also logs an error.
            if (UIManager.Instance.GetUI("QuickGame") != null)
            {
                UIManager.Instance.GetUI("QuickGame").GetComponent<UICtrlGame>().SetTheme();
            }
            else if(UIManager.Instance.GetUI("UICtrlDaily") != null)
            {
                UIManager.Instance.GetUI("UICtrlDaily").GetComponent<UICtrlDaily>().SetTheme();
            }
            else
            {
                UIManager.Instance.OpenUI("QuickGame", AppMain.Instance.UserData.Level);
            }
        }
    }
}
