/*
 * Fills a daily-level result panel. The date label shows the daily challenge's month name in
 * English and its day, the first `level` star images turn on and the progress bar fills in thirds.
 * It then opens the ColltionStar UI when the month's star total sits exactly on a reward tier (30,
 * 60, or three per day of the month) and either nothing is claimed yet or the total exceeds the
 * claim.
 */
using System;
using System.Globalization;
using SolitaireGame;
using UnityEngine;
using UnityEngine.UI;





public class FinishLevel : MonoBehaviour {
	public Text DayText;
	public Image[] StarImage;
	public Image ProgressImage;
	public FinishLevel () {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetStar(int level){
		DayText.text = string.Format("{0} {1}", AppMain.Instance._CurDailyDay.ToString("MMMM",new CultureInfo("en-us")), AppMain.Instance._CurDailyDay.Day);

			for (var i = 0; i < StarImage.Length; i++){
				// Stars at index level and above are left as they were, not turned off.
				if(i<level){
					StarImage[i].gameObject.SetActive(true);
				}
			}
			// Example: level 2 fills the bar to two thirds.
			ProgressImage.fillAmount = level/3f;

			DateTime nowTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			int thisStarMax = 3 * DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);

		if(AppMain.Instance.UserData.ColltionDic.ContainsKey(nowTime)==false){
			if (AppMain.Instance.UserData.DailyGetStar == 30||AppMain.Instance.UserData.DailyGetStar == 60||AppMain.Instance.UserData.DailyGetStar == thisStarMax)
			{
				UIManager.Instance.OpenUI("ColltionStar");
			}

		}else if(AppMain.Instance.UserData.DailyGetStar> AppMain.Instance.UserData.ColltionDic[nowTime]){

			if (AppMain.Instance.UserData.DailyGetStar == 30||AppMain.Instance.UserData.DailyGetStar == 60||AppMain.Instance.UserData.DailyGetStar == thisStarMax)
			{
				UIManager.Instance.OpenUI("ColltionStar");
			}
		}
	}
}
