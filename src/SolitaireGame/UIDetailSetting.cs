/*
 * Drives the settings panel. Each open re-reads the sound, music and notification flags from the
 * shared user data and the login state from the Facebook SDK. It then shows the matching on/off
 * objects and either the login or the logout button. Toggle handlers play the click sound, flip
 * the stored flag and redraw from it. Share and login go through the GameMenu on the main menu UI
 * when that UI exists. Logout asks the SDK to log out and polls until it reports success.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

namespace SolitaireGame
{
    public class UIDetailSetting : UICtrlBase
    {
        public Button Sound;
        public Button Quit;
        public Button Music;
        public Button Noti;
        public Button HowtoPlay;
        public Button PrivacyPolicy;
        public Button LoginBtn;
        public Button ShareBtn;
        public Button Exit;
        public Button Rateus;
        public Button LogoutBtn;

        public GameObject MusicOn;
        public GameObject MusicOff;
        public GameObject SoundOff;
        public GameObject SoundOn;
        public GameObject NotiOn;
        public GameObject NotiOff;

        public RawImage PlayIcon;
        public Text PlayerName;

        public int currentLevel;

        public override void OnCreated()
        {
            // Exit goes through OnClose, so it also plays the click sound.
            Rateus.onClick.AddListener(RateUS);
            Exit.onClick.AddListener(OnClose);
            Quit.onClick.AddListener(OnQuit);
            Sound.onClick.AddListener(OnSound);
            Music.onClick.AddListener(OnMusic);
            Noti.onClick.AddListener(OnNoti);
            LoginBtn.onClick.AddListener(OnLogin);
            ShareBtn.onClick.AddListener(OnShare);
            HowtoPlay.onClick.AddListener(OpenHowtoPlay);
            PrivacyPolicy.onClick.AddListener(OpenPrivacyPolicy);
            LogoutBtn.onClick.AddListener(LogOut);
        }
        public void RateUS()
        {
            // Opens the rating dialog with OpenRate.Setting, which that dialog requires as its
            // open parameter.
            UIManager.Instance.OpenUI("UICtrlRateus",OpenRate.Setting);
        }
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            InitMusic();
            InitSound();
            InitNoti();
            InitLogIn();
        }

        public void OnQuit()
        {
            Application.Quit();
        }
        /// <summary>
        /// The on and off objects are always set as a pair from the same flag, one active and one
        /// not.
        /// </summary>
        public void InitSound()
        {
            bool mark = AppMain.Instance.UserData.SoundState;
            SoundOn.gameObject.SetActive(mark);
            SoundOff.gameObject.SetActive(!mark);
        }
        public void InitMusic()
        {
            bool mark = AppMain.Instance.UserData.MusicState;
            MusicOn.gameObject.SetActive(mark);
            MusicOff.gameObject.SetActive(!mark);
        }
        public void InitNoti()
        {
            bool mark = AppMain.Instance.UserData.Notification;
            NotiOn.gameObject.SetActive(mark);
            NotiOff.gameObject.SetActive(!mark);
        }
        public void OnSound()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            // The saved flag is flipped first so the redraw below reads the new value.
            AppMain.Instance.UserData.SoundState = !AppMain.Instance.UserData.SoundState;
            SoundOn.gameObject.SetActive(AppMain.Instance.UserData.SoundState);
            SoundOff.gameObject.SetActive(!AppMain.Instance.UserData.SoundState);
        }

        public void OnMusic()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            AppMain.Instance.UserData.MusicState = !AppMain.Instance.UserData.MusicState;
            MusicOn.gameObject.SetActive(AppMain.Instance.UserData.MusicState);
            MusicOff.gameObject.SetActive(!AppMain.Instance.UserData.MusicState);
        }

        public void OnNoti()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            AppMain.Instance.UserData.Notification =  !AppMain.Instance.UserData.Notification;
            NotiOn.gameObject.SetActive(AppMain.Instance.UserData.Notification);
            NotiOff.gameObject.SetActive(!AppMain.Instance.UserData.Notification);
        }
        public void OpenHowtoPlay()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UIHowToPlay");
        }
         public void OpenPrivacyPolicy()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();

        }
        public void OnShare()
        {
            // When the main menu UI is not found, nothing happens and no analytics event is
            // logged.
            if (UIManager.Instance.GetUI("UICtrlMainMenu"))
            {
                FirebaseAnalytics.LogEvent("ClickShare");
                UIManager.Instance.GetUI("UICtrlMainMenu").gameObject.GetComponent<GameMenu>().OnBragClicked();
            }
        }
        public void OnLogin()
        {
            if (UIManager.Instance.GetUI("UICtrlMainMenu") != null)
            {
                FirebaseAnalytics.LogEvent("FirstLoginFacebookSet");
                // InitLogIn is passed as a callback so this panel's buttons and avatar can be
                // refreshed by the login flow.
                UIManager.Instance.GetUI("UICtrlMainMenu").gameObject.GetComponent<GameMenu>().OnLoginClick(InitLogIn);
            }
        }
        public override string UIName
        {
            get
            {
                return "UIDetailSetting";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)Const.EUIDepth.PAUSEDIALOG_BACK;
            }
        }
        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag ("MainMenu").GetComponent<AudioManager> ().OnceOnBtn ();
            base.OnClose();
        }

        /// <summary>
        /// The main menu is told about the logout at once, while this panel's own buttons wait for
        /// the coroutine to see the SDK logged out.
        /// </summary>
        void LogOut()
        {
            Facebook.Unity.FB.LogOut();
            StartCoroutine(Onlogout());
            var mainUI = UIManager.Instance.GetUI("UICtrlMainMenu");
            if (mainUI != null)
            {
                mainUI.GetComponent<GameMenu>().StartOnLogout();
            }
        }
        void InitLogIn()
        {
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                LoginBtn.gameObject.SetActive(false);
                LogoutBtn.gameObject.SetActive(true);
                // Avatar and name are replaced only when both are present; otherwise whatever was
                // shown before stays.
                if (GameStateManager.UserTexture!=null && !string.IsNullOrEmpty(GameStateManager.Username))
                {
                    PlayIcon.texture = GameStateManager.UserTexture;
                    PlayerName.text = GameStateManager.Username;
                }
            }
            else
            {
                LoginBtn.gameObject.SetActive(true);
                LogoutBtn.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// After a one-frame wait, checks up to six times, half a second apart. The first check
        /// that finds the user logged out swaps to the login button and clears GameStateManager
        /// data. If all six checks fail, after about three seconds, the buttons are left as they
        /// were.
        /// </summary>
        IEnumerator Onlogout()
        {
            yield return null;
            for (int a = 0; a <= 5; a++)
            {
                if (Facebook.Unity.FB.IsLoggedIn == false)
                {
                    LoginBtn.gameObject.SetActive(true);
                    LogoutBtn.gameObject.SetActive(false);
                    GameStateManager.ClearData();
                    break;
                }
                yield return new WaitForSeconds(0.5f);
            }
            yield return null;
        }
    }
}
