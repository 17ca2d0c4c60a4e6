/*
 * Shows a prompt offering a rewarded ad. Watching closes the panel and then asks UnityAdVideo to
 * show the ad in game; Exit only closes it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolitaireGame
{
    public class UIFirstVedio : UICtrlBase
    {
        public Button Exit;
        public Button WatchVeddioBtn;
        public int currentLevel;
        public override void OnCreated()
        {
            Exit.onClick.AddListener (OnExitBtn);
            WatchVeddioBtn.onClick.AddListener(OnWatchVedio);
        }
        private void Update()
        {

        }
        public override string UIName
        {
            get
            {
                return "UIFirstVedio";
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

           
        }
        protected override void OnClose()
        {
            base.OnClose();
        }
        void OnExitBtn()
        {
            Close ();
        }
        /// <summary>
        /// The panel is closed before the ad request is made.
        /// </summary>
        void OnWatchVedio()
        {
            Close();
            UnityAdVideo.Instance.ShowRewardedAdInGame();
        }
    }
}
