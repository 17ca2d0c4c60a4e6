/*
 * Runs a five-star rating dialog. Opening it takes a boxed OpenRate that says where it was opened
 * from, logs that source to Firebase Analytics, and resets to an empty rating. Each star button
 * then redraws the stars, text panels and face icon and records the chosen count. Pressing Yes
 * logs the count for that source. Only a five-star choice opens the store page and marks the user
 * as having rated, before the "Toss" UI is opened and the dialog closes. Every close plays a
 * button click through the AudioManager on the object tagged "MainMenu".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine.Networking;

namespace SolitaireGame
{
    public class UICtrlRateus : UICtrlBase
    {
        public Button Star1;
        public Button Star2;
        public Button Star3;
        public Button Star4;
        public Button Star5;
        public Button Yes;
        public Button Yes1;
        public Button Close;
        public Button Close1;
        public Button MaybeLater;
        public Button MaybeLater1;

        public GameObject FullStar1;
        public GameObject FullStar2;
        public GameObject FullStar3;
        public GameObject FullStar4;
        public GameObject FullStar5;
        public GameObject TossObject;

        public GameObject NoStarTextPanel;
        public GameObject WithStarTextPanel;
        public GameObject FiveStarTextPanel;
        public Text TipText;
        public Text StarTileText;
        public Image[] FaceGroup;

        public int currentLevel;
        /// <summary>
        /// True only after five stars are chosen; OnYesClick uses it to decide whether to open the
        /// store page.
        /// </summary>
        private bool _canrate;
        private bool _isRateUs;
        /// <summary>
        /// Star count sent with the Yes events. The initial 5 is overwritten by OnStar0Click on
        /// every open, so it is 0 to 5 when Yes is pressed.
        /// </summary>
        private int _rateUsStar = 5;

        /// <summary>
        /// Where the dialog was opened from; set in OnOpen and read again by OnYesClick to choose
        /// the event name.
        /// </summary>
        private OpenRate _openRate;

        public void OnYes1Click()
        {
            OnClose();
        }
        /// <summary>
        /// Close and Maybe Later both go through OnClose, so either one also plays the click sound.
        /// </summary>
        public override void OnCreated()
        {
            Star1.onClick.AddListener(OnStar1Click);
            Star2.onClick.AddListener(OnStar2Click);
            Star3.onClick.AddListener(OnStar3Click);
            Star4.onClick.AddListener(OnStar4Click);
            Star5.onClick.AddListener(OnStar5Click);
            Yes.onClick.AddListener(OnYesClick);
            Close.onClick.AddListener(OnClose);
            MaybeLater.onClick.AddListener(OnClose);
        }
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            // These stars are switched on here only to be switched off again by OnStar0Click
            // below, so the dialog always opens showing no stars.
            FullStar2.SetActive(true);
            FullStar3.SetActive(true);
            FullStar4.SetActive(true);
            FullStar5.SetActive(true);
            _canrate = true;
            // param must be a boxed OpenRate, or the unboxing cast fails. Values other than Auto
            // and Setting log no open event.
            _openRate = (OpenRate)param;
            switch (_openRate)
            {
                case OpenRate.Auto:
                    FirebaseAnalytics.LogEvent("AutoOpenRateUs");
                    break;
                case OpenRate.Setting:
                    FirebaseAnalytics.LogEvent("SetOpenRateUs");
                    break;
            }
            // Runs after _canrate was set to true and undoes it: OnStar0Click clears _canrate,
            // sets the star count to 0, hides Yes and shows the no-star text.
            OnStar0Click();
        }
        public void OnYesClick()
        {
            // The event is logged whatever the rating. For example, a three-star choice made from
            // Settings logs FinishRateUsSet with NewStarNum "3".
            switch (_openRate)
            {
                case OpenRate.Auto:
                    FirebaseAnalytics.LogEvent("FinishRateUsAuto", "NewStarNum", _rateUsStar.ToString());
                    break;
                case OpenRate.Setting:
                    FirebaseAnalytics.LogEvent("FinishRateUsSet", "NewStarNum", _rateUsStar.ToString());
                    break;
            }
            // Only the five-star path reaches the store; one to four stars go straight to the
            // "Toss" UI and close.
            if (_canrate)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalnofen.words.connect");
                // Marks the user as rated in the saved user data as soon as the store page is
                // requested.
                AppMain.Instance.UserData.isRateUs = true;
                _isRateUs = true;
                // Opening Toss and closing are delayed half a second by the coroutine, not done at
                // once as in the else branch.
                StartCoroutine(ClickSubmitBtn());

            }
            else
            {
                UIManager.Instance.OpenUI("Toss");
                OnClose();
            }
        }
        /// <summary>
        /// Waits 0.5 seconds of scaled time, then opens the "Toss" UI and closes this dialog.
        /// </summary>
        IEnumerator ClickSubmitBtn()
        {
            yield return new WaitForSeconds(.5f);
            UIManager.Instance.OpenUI("Toss");
            OnClose();
        }
        /// <summary>
        /// Empty state: all stars and both Yes buttons are hidden and the no-star text is shown.
        /// The rating is 0, and no face icon is shown because index -1 matches no slot.
        /// </summary>
        public void OnStar0Click()
        {
            FullStar1.SetActive(false);
            FullStar2.SetActive(false);
            FullStar3.SetActive(false);
            FullStar4.SetActive(false);
            FullStar5.SetActive(false);
            Yes1.gameObject.SetActive(false);
            Yes.gameObject.SetActive(false);
            NoStarTextPanel.SetActive(true);
            WithStarTextPanel.SetActive(false);
            FiveStarTextPanel.SetActive(false);
            _canrate = false;
            _rateUsStar = 0;
            SetFaceImage(-1);
        }
        /// <summary>
        /// The one-to-four star handlers share one pattern: fill stars up to n, show Yes and the
        /// with-star text, set the tip, keep _canrate false, store n and show face n-1.
        /// </summary>
        public void OnStar1Click()
        {
            FullStar1.SetActive(true);
            FullStar2.SetActive(false);
            FullStar3.SetActive(false);
            FullStar4.SetActive(false);
            FullStar5.SetActive(false);
            Yes1.gameObject.SetActive(false);
            Yes.gameObject.SetActive(true);
            NoStarTextPanel.SetActive(false);
            WithStarTextPanel.SetActive(true);
            FiveStarTextPanel.SetActive(false);
            TipText.text = "Hated it";
            _canrate = false;
            _rateUsStar = 1;
            SetFaceImage(0);
        }
        public void OnStar2Click()
        {
            FullStar1.SetActive(true);
            FullStar2.SetActive(true);
            FullStar3.SetActive(false);
            FullStar4.SetActive(false);
            FullStar5.SetActive(false);
            Yes1.gameObject.SetActive(false);
            Yes.gameObject.SetActive(true);
            NoStarTextPanel.SetActive(false);
            WithStarTextPanel.SetActive(true);
            FiveStarTextPanel.SetActive(false);
            TipText.text = "Dislike it";
            _canrate = false;
            _rateUsStar = 2;
            SetFaceImage(1);
        }
        public void OnStar3Click()
        {
            FullStar1.SetActive(true);
            FullStar2.SetActive(true);
            FullStar3.SetActive(true);
            FullStar4.SetActive(false);
            FullStar5.SetActive(false);
            Yes1.gameObject.SetActive(false);
            Yes.gameObject.SetActive(true);
            NoStarTextPanel.SetActive(false);
            WithStarTextPanel.SetActive(true);
            FiveStarTextPanel.SetActive(false);
            TipText.text = "Not bad";
            _canrate = false;
            _rateUsStar = 3;
            SetFaceImage(2);
        }
        public void OnStar4Click()
        {
            FullStar1.SetActive(true);
            FullStar2.SetActive(true);
            FullStar3.SetActive(true);
            FullStar4.SetActive(true);
            FullStar5.SetActive(false);
            Yes1.gameObject.SetActive(false);
            Yes.gameObject.SetActive(true);
            NoStarTextPanel.SetActive(false);
            WithStarTextPanel.SetActive(true);
            FiveStarTextPanel.SetActive(false);
            TipText.text = "It's OK";
            _canrate = false;
            _rateUsStar = 4;
            SetFaceImage(3);
        }
        /// <summary>
        /// Five stars is the only choice that sets _canrate, and it swaps the with-star text for
        /// the five-star panel.
        /// </summary>
        public void OnStar5Click()
        {
            FullStar1.SetActive(true);
            FullStar2.SetActive(true);
            FullStar3.SetActive(true);
            FullStar4.SetActive(true);
            FullStar5.SetActive(true);
            Yes1.gameObject.SetActive(false);
            NoStarTextPanel.SetActive(false);
            Yes.gameObject.SetActive(true);
            WithStarTextPanel.SetActive(false);
            FiveStarTextPanel.SetActive(true);
            TipText.text = "Rate us a 5-star on google play?";
            _canrate = true;
            _rateUsStar = 5;
            SetFaceImage(4);
        }
        /// <summary>
        /// Shows only FaceGroup[index] and hides the rest. An index outside the array, such as -1,
        /// hides every face.
        /// </summary>
        private void SetFaceImage(int index)
        {
            for (int a = 0; a < FaceGroup.Length; a++)
            {
                if (a == index)
                {
                    FaceGroup[a].gameObject.SetActive(true);
                }
                else
                {
                    FaceGroup[a].gameObject.SetActive(false);
                }
            }
        }
        public override string UIName
        {
            get
            {
                return "UICtrlRateus";
            }
        }
        public override int Depth
        {
            get
            {
                return (int)SortingOrder.Level4;
            }
        }
        /// <summary>
        /// Plays the click sound before the base close, which needs an active object tagged
        /// "MainMenu" carrying an AudioManager.
        /// </summary>
        protected override void OnClose()
        {
            GameObject.FindGameObjectWithTag ("MainMenu").GetComponent<AudioManager> ().OnceOnBtn ();
            base.OnClose();
        }
    }
}
