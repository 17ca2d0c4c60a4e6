/*
 * Shows a reward panel whose one wired button adds ConstField.LoginAddMoney to the user's money
 * and then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolitaireGame
{
    public class UILoginFB : UICtrlBase
    {


        public Button WatchVeddioBtn;
        public int currentLevel;
        public override void OnCreated()
        {

            WatchVeddioBtn.onClick.AddListener(OnWatchVedio);
        }
        private void Update()
        {

        }
        public override string UIName
        {
            get
            {
                return "UILoginFB";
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


        }
        protected override void OnClose()
        {
            base.OnClose();
        }
        void OnExitBtn()
        {
            Close();
        }
        void OnWatchVedio()
        {
            AppMain.Instance.UserData.Money += ConstField.LoginAddMoney;
            Close();
        }
    }
}
