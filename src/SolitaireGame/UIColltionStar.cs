/*
 * Star-collection reward dialog. On open it picks a coin tier from the player's star total for the
 * month. If this month's entry in the collection dictionary already records that tier or higher,
 * the dialog closes at once. Claiming adds the coins, records the tier under the first day of the
 * current month, plays the coin effect and closes. Every close plays a button sound through the
 * main menu's AudioManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIColltionStar : UICtrlBase
    {
        
        public Button Exit;
        public Button ColltionBtn;
        public Text MoneyText;
        public Text BodyText;
        public int currentLevel;

        /// <summary>
        /// The key is the first day of the month, taken again at each open.
        /// </summary>
        private System.DateTime saveTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
        /// <summary>
        /// The reward persists across opens and is only reassigned when a tier matches.
        /// </summary>
        private int AddMoney;

        public override void OnCreated()
        {
            Exit.onClick.AddListener(OnClose);
            ColltionBtn.onClick.AddListener(OnColltionBtn);
        }

        public override string UIName
        {
            get
            {
                return "ColltionStar";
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
            Init();

        }

        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            base.OnClose();
        }
        private void Init()
        {
            saveTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
            int totalDay = System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month);
            // Integer division floors the total to a multiple of 30: 47 gives 30, 65 gives 60 and
            // 29 gives 0.
            int currentLv = AppMain.Instance.UserData.DailyGetStar / 30 * 30;
            BodyText.text = string.Format("{0} stars completed, you can get bonus now!", AppMain.Instance.UserData.DailyGetStar);
            // All of the month's stars (three a day) take the top tier, whatever the month's length.
            if (AppMain.Instance.UserData.DailyGetStar == 3 * totalDay)
            {
                // In a 28-day month, 84 stars would floor to 60 but are raised to 90 here.
                currentLv = 90;
            }
            // Any other value, such as 0 or 120, matches no case, so AddMoney and currentLevel
            // keep the values from the previous open (0 on the first).
            switch (currentLv)
            {
                case 30:
                    AddMoney = ConstField.ThirtyStarCoins;
                    currentLevel = 30;
                    break;
                case 60:
                    AddMoney = ConstField.SixtyStarCoins;
                    currentLevel = 60;
                    break;
                case 90:
                    AddMoney = ConstField.NinetyStarCoins;
                    currentLevel = currentLv;
                    break;
            }

            MoneyText.text = string.Format("+{0}", AddMoney);
            if (AppMain.Instance.UserData.ColltionDic.ContainsKey(saveTime))
            {
                // A tier already claimed this month, or a higher one, closes the dialog straight
                // away instead of offering the reward again.
                if (AppMain.Instance.UserData.ColltionDic[saveTime] >= currentLevel)
                {
                    bool bRet = true;
                    while (bRet)
                    {
                        // List.Remove deletes only the first match and returns false when none is
                        // left, so the loop clears every copy of the name.
                        bRet = UIManager.Instance.UIStack.Remove("ColltionStar");
                        
                    }
                    OnClose();
                }
            }

        }

        private void OnColltionBtn()
        {

            // Coins are added without checking the tier, so AddMoney may be 0 or left over from an
            // earlier open.
            AppMain.Instance.UserData.Money += AddMoney;
            if (AppMain.Instance.UserData.ColltionDic.ContainsKey(saveTime))
            {
                // Overwriting with the current tier makes a later open at the same tier close
                // itself.
                AppMain.Instance.UserData.ColltionDic[saveTime] = currentLevel;
            }
            else
            {
                AppMain.Instance.UserData.ColltionDic.Add(saveTime, currentLevel);
            }
            MoneyMove._instance.FlyCoins();
            OnClose();
        }
    }

}
