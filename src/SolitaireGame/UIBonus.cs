/*
 * Drives a bonus-word dialog. On open it shows the string passed as the open parameter, plus a
 * text and a fill bar for the collected bonus count against the maximum. It shows a claim control
 * instead of the close control once the count reaches that maximum. Claiming resets the count,
 * adds the bonus gold, plays the coin and interstitial effects and closes the dialog. Side buttons
 * toggle a word panel and a two-page how-to-play panel. On close, the game panel's full-bonus
 * marker is shown or hidden to match the count.
 */
using DG.Tweening;
using SolitaireGame;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIBonus : UICtrlBase
    {
       
        public Button Close;
        public Button Explain;
        public Button GetBonusBtn;
        public Button CheckBonusBtn;
        public Button OkBtn;
        public Button Close2Btn;
        public Button Topage2;
        public Button Topage1;
        public Button CloseHowToplay;

        public Image BonusBar;
        public Text BonusCount;
        public Text BonusGold;
        public Text CurAnsweredBonusWord;

        public GameObject WordPanel;
        public GameObject BonusPencil;
        public GameObject CloseObj;
        public GameObject BonusObj;
        public GameObject HowtoPlay;
      
        public GameObject page1;
        public GameObject page2;

        public GameObject[] BgGroup;

        public override void OnCreated()
        {
            // The reward label is set once, at creation, from the enum value cast to int, so it
            // does not change between opens.
            BonusGold.text = string.Format("+{0}", (int)EnumGoldChange._bonusWord);
            Topage1.onClick.AddListener(this.ToPage1);
            Topage2.onClick.AddListener(this.ToPage2);
            Close.onClick.AddListener(this.OnClose);
            CloseHowToplay.onClick.AddListener(this.CloseHowPlay);
            Close.onClick.AddListener(this.OnClose);
            Explain.onClick.AddListener(this.HowPlay);
            GetBonusBtn.onClick.AddListener(GetBonus);
            CheckBonusBtn.onClick.AddListener(() => { CheckBonus(true); });
            OkBtn.onClick.AddListener(() => { CheckBonus(false); });
            Close2Btn.onClick.AddListener(() => { CheckBonus(false); });
            // The dialog starts on page 1 with the help panel hidden; ToPage1 and ToPage2
            // afterwards keep exactly one page visible.
            page1.SetActive(true);
            page2.SetActive(false);
            HowtoPlay.SetActive(false);
           
           
        }

        public void CloseHowPlay()
        {
            HowtoPlay.gameObject.SetActive(false);
        }
        public void ToPage1()
        {
            page1.gameObject.SetActive(true);
            page2.gameObject.SetActive(false);
        }

        public void ToPage2()
        {
            page1.gameObject.SetActive(false);
            page2.gameObject.SetActive(true);
        }
        public void HowPlay()
        {
           
            HowtoPlay.gameObject.SetActive(true);
        }

        public void CheckBonus(bool offon)
        {
            WordPanel.gameObject.SetActive(offon);
        }
        
        public void GetBonus()
        {
            // The claim only acts when the count has reached the maximum, the same test OnOpen
            // uses to show the claim control, so clicks below the maximum do nothing.
            if(AppMain.Instance.UserData.Bonus >= (int)EnumCommonModeRules._bonusMaxCount)
            {
                // The count is reset before OnClose runs, so OnClose sees 0 and hides the
                // full-bonus marker.
                AppMain.Instance.UserData.Bonus = 0;
                AppMain.Instance.UserData.Money += (int)EnumGoldChange._bonusWord;
                MoneyMove._instance.FlyCoins();
                GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
                OnClose();
            }
        }


        public override string UIName
        {
            get { return "UIBonus"; }
        }
        public void ShowBonusCount()
        {
        }

        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            WordPanel.gameObject.SetActive(false);
            // The parameter must be a string or null; any other type makes this cast throw
            // InvalidCastException.
            CurAnsweredBonusWord.text = (string)param;
            BonusCount.text = string.Format("Bonus word collection: {0} / {1}", AppMain.Instance.UserData.Bonus, (int)EnumCommonModeRules._bonusMaxCount);
            // Multiplying by 1f first forces float division: with a maximum of 10 and a count of 3
            // the bar fills to 0.3, where integer division would give 0.
            BonusBar.fillAmount = 1f * AppMain.Instance.UserData.Bonus / (int)EnumCommonModeRules._bonusMaxCount;
            if(AppMain.Instance.UserData.Bonus >= (int)EnumCommonModeRules._bonusMaxCount)
            {
                CloseObj.SetActive(false);
                BonusObj.SetActive(true);
            } else{
               CloseObj.SetActive(true);
               BonusObj.SetActive(false);
            }

            // Only the background whose index equals the theme shows; a theme outside the array's
            // range hides them all.
            for(int i = 0; i < BgGroup.Length; i++)
            {
                if(i == AppMain.Instance.UserData.Theme)
                {
                    BgGroup[i].gameObject.SetActive(true);

                } else{
                    BgGroup[i].gameObject.SetActive(false);

                }
            }

        }

        protected override void OnClose()
        {
            base.OnClose();
            // The marker shows only when the count equals the maximum exactly.
            // FindGameObjectWithTag finds only active objects, so an active object tagged
            // GamePanel that carries UICtrlGame must exist here.
            GameObject.FindGameObjectWithTag("GamePanel").GetComponent<UICtrlGame>().FullBonus.SetActive(AppMain.Instance.UserData.Bonus == (int)EnumCommonModeRules._bonusMaxCount);
        }

    }
}
