/*
 * A prompt about removing ads: each open logs an analytics event, Exit closes it with a click
 * sound, and Yes closes it through UIManager, opens the screen registered as "Mark" and logs a
 * confirm event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UITipRemoveAd : UICtrlBase
    {
        public Button Exit;
        public Button YesBtn;
        public int currentLevel;
        public override void OnCreated()
        {
            Exit.onClick.AddListener(OnClose);
            YesBtn.onClick.AddListener(OnYesBtn);
        }
        public override string UIName
        {
            get { return "UITipRemoveAd"; }
        }

        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("RemoveAdsToast");
        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
        }
        private void OnYesBtn()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.CloseUI("UITipRemoveAd");
            // "Mark" is an open name; InitPre maps it to the UICtrlMark prefab.
            UIManager.Instance.OpenUI("Mark");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("RemoveAdsToastConfirmBtn");
        }
    }
}
