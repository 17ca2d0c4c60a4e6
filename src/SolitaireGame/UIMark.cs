/*
 * A dialog screen registered under the open name "Mark" whose only wired control, Exit, closes it
 * through OnClose; opening and closing add nothing to the base behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIMark : UICtrlBase
    {
        public override string UIName
        {
            get { return "UIMark"; }
        }

        /// <summary>
        /// Uses the pause-dialog depth, so OpenUI places its clone in that layer.
        /// </summary>
        public override int Depth
        {
            get { return (int)Const.EUIDepth.PAUSEDIALOG_BACK; }
        }

        public Button Exit;
        public Button Theme1;
        public Button Theme2;
        public Button Theme3;
        public Button Theme4;

        public override void OnCreated()
        {
            Exit.onClick.AddListener(OnClose);
        }

        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
        }


        protected override void OnClose()
        {
            base.OnClose();
        }
    }
}
