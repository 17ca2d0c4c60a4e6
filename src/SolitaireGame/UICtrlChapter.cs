/*
 * Chapter-selection screen that shows the player's gold and the background for the current theme.
 * While open it is subscribed to the gold-change event, which keeps the gold text current. Closing
 * unsubscribes it and then asks UIManager to destroy this UI. The money button opens the "Mark"
 * UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UICtrlChapter : UICtrlBase
    {

        public GameObject ChapterBtn;
        public Button Exit;
        public Button MoneyBtn;
        public GameObject LevelPanel;
        public Transform FarAwayDock;
        public Text Gold;
        public RectTransform Dock;
        public GridDataScroller ChapterItemGridDataScroller;
        private int _curLevel;
        private int _curChapter;
        private int _curPoint;

        #region ChapterArrow
        public GameObject[] BgGroup;

        private List<GameObject> ChapterList = new List<GameObject>();
        public List<GameObject> LevelList = new List<GameObject>();
        private int _maxChapterCount = 20;
        private int _levelCountPerChapter = 5;


        private Vector3 _initChapterPosition = new Vector3(444, -252, 0);
        private int _ChapterInterval = -244;
        private List<Vector3> _initPosition = new List<Vector3>();




        private Vector3 _initLevelPosition = new Vector3(38, -540, 0);
        private int _levelInterval = -650;
        private List<Vector3> _targetPosition = new List<Vector3>();



        #endregion

        #region base
        public override void OnCreated()
        {
            // The gold text is set at creation; later changes arrive through OnGoldChange only
            // while the screen is open.
            Gold.text = AppMain.Instance.UserData.Money.ToString();
            _curLevel = AppMain.Instance.UserData.Level;
            Exit.onClick.AddListener(OnClose);
            MoneyBtn.onClick.AddListener(OnMoneyBtn);
        }

        private void Update()
        {

        }

        public void OnGoldChange(int currentGold)
        {
            Gold.text = currentGold.ToString();
        }

        public void ChangeBg()
        {
            // Shows the single background whose index matches the theme and hides the rest; a
            // theme outside the range hides all of them.
            for (int i = 0; i < BgGroup.Length; i++)
            {
                if (i == AppMain.Instance.UserData.Theme)
                {
                    BgGroup[i].SetActive(true);

                }
                else
                {
                    BgGroup[i].SetActive(false);

                }
            }
        }

        public override string UIName
        {
            get { return "UICtrlChapter"; }
        }


        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }

        protected override void OnOpen(object param)
        {
            // This subscription is paired with the unsubscribe in OnClose; opening twice without
            // closing would add the handler twice to the static event.
            SolitaireUserData.onGoldChange += this.OnGoldChange;
            base.OnOpen(param);
            ChangeBg();
        }

        protected override void OnClose()
        {
            base.OnClose();
            SolitaireUserData.onGoldChange -= this.OnGoldChange;
            // Destroying comes after the unsubscribe, so the static event holds no handler on a
            // destroyed object.
            UIManager.Instance.DestoryUI("UICtrlChapter");
        }

        private void OnMoneyBtn()
        {
            // "Mark" is opened with no parameter.
            UIManager.Instance.OpenUI("Mark", null);
        }
        #endregion
    }

}
