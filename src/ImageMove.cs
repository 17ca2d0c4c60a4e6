using UnityEngine;
using DG.Tweening;





    public class ImageMove : MonoBehaviour
    {
        private RectTransform rect;

        // Use this for initialization
        void Start()
        {
            rect = gameObject.GetComponent<RectTransform>();

            // Slides the anchored X position to 400 over 2 seconds, over and over.
            Tween tw = rect.DOAnchorPosX(400, 2);

            tw.SetLoops(-1);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
