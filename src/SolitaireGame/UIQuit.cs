/*
 * A quit dialog with ads: Escape quits the application at once, Exit shows a quit interstitial and
 * starts a coroutine that ends the app while the Quit flag is set, and Close dismisses the dialog
 * after calling DestoryNaticeAD on the ad script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace SolitaireGame
{
    public class UIQuit : UICtrlBase
    {
        public override string UIName
        {
            get { return "Quit"; }
        }

        public Button Close;
        public Button Exit;
        public bool Quit;

        public override void OnCreated()
        {
            Close.onClick.AddListener(OnClose);
            Exit.onClick.AddListener(OnExit);
        }
        void Update()
        {
            // Checked every frame the dialog is active, so Escape while it shows exits the
            // application.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
        
        public override int Depth
        {
            get { return (int)SortingOrder.Level5; }
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            // Logs the BackWithAd analytics event on every open, not just the first.
            Firebase.Analytics.FirebaseAnalytics.LogEvent("BackWithAd");
        }
        private void OnExit()
        {
            // The coroutine runs up to its first yield right here, before the ad call, so it only
            // keeps going if Quit is already true.
            StartCoroutine(CheckQuit());
            GoogleMobileAdsDemoScript.Instance.ShowInterQuit();
           
        }

        private void OnshowInter()
        {
            GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            GoogleMobileAdsDemoScript.Instance.DestoryNaticeAD();
            base.OnClose();
        }

        IEnumerator CheckQuit()
        {
            // If Quit is false on entry the coroutine ends at once; otherwise it waits a frame and
            // calls Application.Quit, repeating while Quit stays true.
            while (Quit)
            {
                yield return null;
                Application.Quit();
            }
        }
    }
}
