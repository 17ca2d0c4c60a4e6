/*
 * A quit dialog without ads: Exit or Escape kills the running process outright through
 * System.Diagnostics instead of Application.Quit, and Close dismisses the dialog with a click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

namespace SolitaireGame
{
    public class UIQuitNoAds : UICtrlBase
    {
        public Button Close;
        public Button Exit;

        public override void OnCreated()
        {
            Close.onClick.AddListener(OnClose);
            Exit.onClick.AddListener(OnExit);
        }
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Killing the process ends it immediately, so no Unity shutdown callbacks such as
                // OnApplicationQuit run.
                Process.GetCurrentProcess().Kill();
            }
        }
        public override string UIName
        {
            get { return "QuitNoAds"; }
        }

        public override int Depth
        {
            get { return (int)SortingOrder.Level5; }
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
        }
        private void OnExit()
        {
            Process.GetCurrentProcess().Kill();
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
        }
    }
}
