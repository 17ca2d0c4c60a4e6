/*
 * A login prompt: Login hands the main menu's GameMenu a callback that closes this prompt and
 * opens the rank list, and Exit closes the prompt with a click sound from the AudioManager on the
 * object tagged MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UINoLogin : UICtrlBase
    {
        public override string UIName
        {
            get { return "UINoLogin"; }
        }

        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }


        public Button Exit;
        public Button Login;
        public int currentLevel;
        public override void OnCreated()
        {
            Exit.onClick.AddListener(OnClose);
            Login.onClick.AddListener(OnLogin);
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
         
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
        }
        private void OnLogin()
        {
            // If the main menu was never opened, GetUI logs an error and returns null, and the
            // click does nothing.
            GameObject mainCanvas = UIManager.Instance.GetUI("UICtrlMainMenu");
            if (mainCanvas != null)
            {
                GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
                mainCanvas.GetComponent<GameMenu>().OnLoginClick(OnLoginCompeted);
            }
        }
        /// <summary>
        /// Run by GameMenu through the callback passed in OnLogin; the rank list opens after this
        /// prompt has closed.
        /// </summary>
        private void OnLoginCompeted()
        {
            this.Close();
            UIManager.Instance.OpenUI("RankList");
        }
    }
}
