/*
 * A screen that closes itself a fixed time after it appears, timed in Update, which Unity calls
 * only while the screen is active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIMaskImage : UICtrlBase
    {
        private float _time = 0;

        // ---------- PRIVATE PROPERTIES ---------- 
        private float _maskTime = 3f;


        // ---------- PUBLIC METHOD ---------- 

        public override void OnCreated()
        {
        }

        void Update()
        {
            // Frame times accumulate; with _maskTime 3 it closes on the first frame past three
            // seconds, about frame 180 at 60 fps. Resetting _time before closing makes the next
            // open count from zero.
            _time += Time.deltaTime;
            if (_time > _maskTime)
            {
                _time = 0;
                this.Close();
               
            }
        }

        
        public override string UIName
        {
            get { return "UIMaskImage"; }
        }

        public override int Depth
        {
            get { return (int)SortingOrder.Level4; }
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
            this.Close();
        }
       
        /// <summary>
        /// Closes before showing the rewarded ad and sets HaveHitsWatchVedio in user data.
        /// </summary>
        void OnWatchVedio()
        {
            this.Close();
            UnityAdVideo.Instance.ShowRewardedAd();
            AppMain.Instance.UserData.HaveHitsWatchVedio = true;
        }
    }
}
