/*
 * Runs a daily prize wheel with eight slots 45 degrees apart. When Start is pressed, a weighted
 * draw picks the slot. A coroutine then spins the wheel six full turns plus 45 degrees per slot
 * index. When it stops, the prize is added to the user's money and the matching result panel is
 * shown. Collect and Exit share one handler that closes the panel and, after a winning draw, flies
 * coins and broadcasts OpenSale. Opening and closing broadcast Openui and CloseUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{

    public class UIDailyReward : UICtrlBase
    {

        public Button StartBtn;
        public Transform RewardGroup;
        public Transform[] GetRewardToss;
        public Text ReminderText;
        public Image[] CoinsGroup;
        public GameObject Particle1;
        public GameObject Particle2;
        public GameObject GetRewarTossBg;
        public Button ColltionBtn;
        public Button ExitBtn;


        // 这是你的奖品 ，数量是8 
        private int[] RewardItem = { 0, 1, 2, 3, 4, 5, 6, 7 };
        // 这是你对于每个奖品期望的权重
        private int[] RewardTtemWeight = { 2, 5, 5, 30,30,20,7,1 };
        /// <summary>
        /// Coins per slot index, lined up with RewardItem. Slot 0 pays nothing, and slot 7 is not
        /// paid from this table: RotateCompetel doubles the balance instead.
        /// </summary>
        private int[] RewardCoins = { 0, 15, 35, 80, 100,120, 200,1 };
        /// <summary>
        /// Holds each item repeated by its weight. The weights add to 100, so the list has 100
        /// entries and each item's chance in percent equals its weight; slot 3 appears 30 times, a
        /// 30% chance.
        /// </summary>
        List<int> lotteryArray = new List<int> ();
        private int GetRewardItem;
        public Text ReminderText1;
        /// <summary>
        /// Blocks a second spin from Start while one is running; cleared when the spin completes.
        /// </summary>
        private bool IsRotateing;
        public override void OnCreated()
        {
            base.OnCreated ();
            StartBtn.onClick.AddListener (OnStarBtn);
            // Builds the weighted list once per panel; calling it again would append another 100
            // entries.
            InitArry ();
            for (int a = 0; a < GetRewardToss.Length; a++) {
                GetRewardToss [a].gameObject.SetActive (false);
            }
            ColltionBtn.onClick.AddListener (OnCollitionBtn);
            ExitBtn.onClick.AddListener (OnCollitionBtn);
        }
        public override string UIName
        {
            get
            {
                return "DailyReward";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)Const.EUIDepth.PAUSEDIALOG_BACK;
            }
        }
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            CallBackMessManager.Instance.BroasdEvet(MessListenEven.Openui);
        }
        protected override void OnClose()
        {
            base.OnClose();
           
            CallBackMessManager.Instance.BroasdEvet(MessListenEven.CloseUI);
        }
        void OnStarBtn()
        {
            if (!IsRotateing) {
                IsRotateing = true;
                // Integer Random.Range excludes the upper bound, so index runs from 0 to 99 and
                // always falls inside the 100-entry list.
                int index = Random.Range (0, 100);
                GetRewardItem = lotteryArray [index];
                StartCoroutine (Rotatelotter ());
                Particle1.SetActive (true);
            }
        }

        IEnumerator Rotatelotter()
        {
            // Degrees turned per frame; 20 during the fast phase.
            float interval = 20;
            float StartIndex = 0;
            // Six full turns plus the slot offset. For slot 3 this gives 2160 + 135 = 2295
            // degrees, and the slow-down starts once the running total passes 2095.
            float RotateFloat = 360 * 6+45*GetRewardItem;
            float fastRotate = RotateFloat - 200;
            // Each spin starts from slot 0, so the wheel stops on the slot drawn.
            RewardGroup.localRotation = Quaternion.identity;
            yield return null;
            while (true) {
                if (StartIndex > RotateFloat) {
                    break;
                }
                // Past the fast phase, interval is set to 1.5 and then cut to 1.3, so every
                // remaining frame turns 1.3 degrees.
                if (StartIndex>fastRotate) {
                    interval = 1.5f;
                    if (interval > 1) {
                        interval -= 0.2f;
                    }
                }
                StartIndex += (interval);
                  // Rotate is relative to the start of this spin.
                  RewardGroup.Rotate (Vector3.forward, interval);
                yield return null;
            }
            // Holds the stopped wheel on screen for one second before paying out.
            yield return new WaitForSeconds (1);
            RotateCompetel ();
              
        }
        void InitArry()
        {
            for (int a = 0; a < RewardItem.Length; a++) {
                for (int b = 0; b < RewardTtemWeight [a]; b++) {
                    this.lotteryArray.Add (RewardItem[a]);
                }
            }
        }
        void RotateCompetel()
        {
            IsRotateing = false;
            GetRewarTossBg.gameObject.SetActive (true);
            // Slot 0 shows the first result panel and adds 0 coins.
            if (GetRewardItem == 0) {
                GetRewardToss [0].gameObject.SetActive (true);
                AppMain.Instance.UserData.Money += RewardCoins [GetRewardItem];
            } else {
                Particle2.SetActive (true);
                
                // Slot 7 doubles the current balance and displays the new total rather than a coin
                // count.
                if (GetRewardItem == 7) {

                    GetRewardToss [2].gameObject.SetActive (true);
                    AppMain.Instance.UserData.Money += AppMain.Instance.UserData.Money;
                    ReminderText.text = AppMain.Instance.UserData.Money.ToString ();

                }
                else
                {
                    ReminderText.text = RewardCoins [GetRewardItem].ToString();

                    AppMain.Instance.UserData.Money += RewardCoins [GetRewardItem];
                    Debug.Log(GetRewardItem);

                    GetRewardToss [1].gameObject.SetActive (true);
                }

            }
        }
        void OnCollitionBtn()
        {
            // GetRewardItem keeps the last draw. A non-zero draw gets the coin flight and the
            // OpenSale broadcast; slot 0 only closes.
            if (GetRewardItem > 0) {
                MoneyMove._instance.FlyCoins ();
                UIManager.Instance.CloseUI ("DailyReward");
                CallBackMessManager.Instance.BroasdEvet (MessListenEven.OpenSale);
            } else {
                UIManager.Instance.CloseUI("DailyReward");

            }
        }
    }
}
