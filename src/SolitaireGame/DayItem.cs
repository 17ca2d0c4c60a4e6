using System;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    /// <summary>
    /// A calendar cell of the daily challenge: the day, its stars, and choosing it to play. Today is
    /// chosen when the calendar fills; a day to come cannot be chosen.
    /// </summary>
    public class DayItem : MonoBehaviour
    {
        public Text DayText;
        public GameObject[] Stars;
        public GameObject DoneImage;
        public GameObject TodayImage;
        public Image BeforeImage;
        public Button DayBtn;
        private DateTime _day;
        private int _stored;

        void Awake()
        {
            DayBtn.onClick.AddListener(OnSelect);
        }

        public void SetLastMonth()
        {
            _day = DateTime.MinValue;
            DayText.text = string.Empty;
            SetStars(0);
            DoneImage.SetActive(false);
            TodayImage.SetActive(false);
        }

        /// <summary>
        /// stored is the day's stars + 1. Returns true when the day is today and all three stars are
        /// won.
        /// </summary>
        public bool SetLevel(DateTime day, int stored)
        {
            _day = day;
            _stored = stored;
            DayText.text = day.Day.ToString();
            SetStars(stored - 1);
            DoneImage.SetActive(stored > 3);
            TodayImage.SetActive(day == DateTime.Today);
            if (day == DateTime.Today)
            {
                OnSelect();
                return stored > 3;
            }
            return false;
        }

        private void SetStars(int count)
        {
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].SetActive(i < count);
            }
        }

        void OnSelect()
        {
            if (_day == DateTime.MinValue || _day > DateTime.Today)
                return;
            bool canPlay = _stored <= 3;
            AppMain.Instance._CurDailyDay = _day;
            AppMain.Instance._CurDailyLvel = Mathf.Min(_stored, 3);
            AppMain.Instance._CurDailyLevelData = AppMain.Instance._DailyLevelDic[_day].DailyLevelList[AppMain.Instance._CurDailyLvel - 1];
            UICtrlDailyChanglle menu = UIManager.Instance.GetUI("DailyChanglleMenu").GetComponent<UICtrlDailyChanglle>();
            menu.OnSelectBefore();
            BeforeImage.gameObject.SetActive(true);
            menu.ChangePlayBtn(canPlay);
        }
    }
}
