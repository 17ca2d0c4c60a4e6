/*
 * Shows a brief overlay that starts fading as soon as it opens and closes itself after two
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace SolitaireGame
{
    public class UICtrlRToss : UICtrlBase
    {
        public Image TossBg;
        public Text TossText;
        public UICtrlRToss()
        {

        }

        public override void OnCreated()
        {

            base.OnCreated();

        }

        protected override void OnOpen(object param)
        {

            base.OnOpen(param);
            StartCoroutine(WiatClose());
        }

        #region 重写

        public override string UIName
        {
            get
            {
                return "Toss";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level5;
            }
        }
        protected override void OnClose()
        {
            base.OnClose();
        }

        #endregion



        /// <summary>
        /// Both fades run linearly over 4 seconds, but the panel closes at 2 seconds. At that point
        /// the background alpha is about 0.5 and its colour channels about 0.31, and the text alpha
        /// is about 0.5.
        /// </summary>
        IEnumerator WiatClose()
        {

            TossBg.color = new Color(0, 0, 0, 1);
            TossBg.DOColor(new Color(156 / 255f, 156 / 255f, 156 / 255f, 0), 4).SetEase(Ease.Linear);


            TossText.color = new Color(1, 1, 1, 1);
            TossText.DOColor(new Color(1, 1, 1, 0), 4).SetEase(Ease.Linear);

            yield return new WaitForSeconds(2);
            OnClose();
        }
    }
}
