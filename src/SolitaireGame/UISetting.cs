/*
 * A settings menu shown over a game: each button plays the click sound from the AudioManager on
 * the object tagged MainMenu, opens another screen through UIManager, then closes this menu. The
 * target screen opens before this one closes. Every open refreshes the theme button's sprite from
 * the saved theme number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UISetting : UICtrlBase
    {
        public override string UIName
        {
            get { return "UISetting"; }
        }

        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }
        public Button Resume;
        public Button Exit;
        public Button Theme;
        public Button Home;
        public Button Chapter;
        public Button Setting;
        public Button Daily;
        public GameObject DailyObj;
        public GameObject ChapterObj;
        public int currentLevel;
        public Image ThemeImage;

        public override void OnCreated()
        {
            Resume.onClick.AddListener(OnResume);
            Exit.onClick.AddListener(OnClose);
            Theme.onClick.AddListener(OpenTheme);
            Home.onClick.AddListener(OpenHome);
            Chapter.onClick.AddListener(OpenChapter);
            Setting.onClick.AddListener(OnSetting);
           
        }
        /// <summary>
        /// The detail settings screen opens while this menu is still active; the menu closes
        /// afterwards.
        /// </summary>
        public void OnSetting()
        {         
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UIDetailSetting");
            OnClose();
        }
        /// <summary>
        /// Resume opens the daily challenge menu, the same screen OpenDaily opens.
        /// </summary>
        public void OnResume()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("DailyChanglleMenu");
            Close();
        }
        /// <summary>
        /// Returning home opens the main menu and closes both game screens; CloseUI logs an error
        /// for whichever game screen was never opened.
        /// </summary>
        public void OpenHome()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UICtrlMainMenu");
            UIManager.Instance.CloseUI("QuickGame");
            UIManager.Instance.CloseUI("UICtrlDaily");
            OnClose();
        }

        public void OpenTheme()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("Theme");
            OnClose();
        }

        public void OpenChapter()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UICtrlChapter");
            OnClose();

        }

        public void OpenDaily()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("DailyChanglleMenu");
            Close();
        }


        protected override void OnOpen(object param)
        {
            base.OnOpen(param);

            SetSelectThemeImage();
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
        }

        void SetSelectThemeImage()
        {
            // The sprite path ends in the theme number, e.g. theme 2 loads
            // Sprites/Setting/bth_theme_2 from Resources; if no such sprite exists, Load returns
            // null.
            ThemeImage.sprite = Resources.Load<Sprite>("Sprites/Setting/bth_theme_" + AppMain.Instance.UserData.Theme);

        }
    }

}
