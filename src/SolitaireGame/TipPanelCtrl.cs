using DG.Tweening;
using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// The hint hand over the wheel on the first level: it moves from the first letter slot to the
    /// second until a word is found.
    /// </summary>
    public class TipPanelCtrl : MonoBehaviour
    {
        public RectTransform HandRect;
        public RectTransform From;
        public RectTransform To;

        void Start()
        {
            if (AppMain.Instance.UserData.Level > 1)
            {
                gameObject.SetActive(false);
                return;
            }
            StartMove();
        }

        public void StartMove()
        {
            HandRect.gameObject.SetActive(true);
            HandRect.position = From.position;
            HandRect.DOMove(To.position, 1f).SetEase(Ease.Linear);
        }

        public void EndMoveHand()
        {
            HandRect.gameObject.SetActive(false);
        }

        public void WinEnd()
        {
            EndMoveHand();
            gameObject.SetActive(false);
        }
    }
}
