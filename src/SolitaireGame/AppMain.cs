/*
 * Keeps one persistent application object. The first instance becomes the shared Instance, and any
 * later copy destroys its own GameObject. On Start it takes the user data from the object tagged
 * "loadui" and counts the app open. A coroutine then initialises the UI, opens the main menu and
 * loads UI assets, and after a delay adds the Firebase and UI handler components and logs an open
 * event. Pause and resume report play time and progress, and a long absence can trigger an
 * interstitial ad on resume. Save writes the user data with the app version, and quitting also
 * saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;

namespace SolitaireGame
{
	public class AppMain : MonoBehaviour
	{
        /// <summary>
        /// Set only by the first Awake. Later instances see it already filled and destroy
        /// themselves.
        /// </summary>
        private static AppMain _instance;
        private float second;
	    /// <summary>
	    /// When true, the next resume clears it and returns before the time-away check, so no
	    /// interstitial is shown that time.
	    /// </summary>
	    public bool IsLookAdorFB;

        /// <summary>
        /// StartTime, StartLevel and StartDailyStar are session baselines set in Start and on every
        /// resume. A pause subtracts them to measure the session just ended.
        /// </summary>
        public float StartTime;
        public int StartLevel;
        public int StartDailyStar;
	    public bool _nextIsFb = false;
	    /// <summary>
	    /// When true, resuming kills the process instead of running the rest of the resume
	    /// handling.
	    /// </summary>
	    public bool isQuitAd = false;

        public int CurLevel = 0;
        public int _CurDailyLvel = 0;


		public string AppVersionStr;


		private System.Version _appVersion;


		private SolitaireUserData _userData;

		private LevelInfoSaveData _levelInfoData;

        /// <summary>
        /// _preTime is stamped on pause and read on resume to get the seconds spent away.
        /// </summary>
        private DateTime _preTime;
        private DateTime _nowTime;

        /// <summary>
        /// Cleared by the first OnApplicationPause call. That call still updates the session
        /// baselines but returns before the pause-time and ad logic.
        /// </summary>
        private bool isopenapp = true;
        
        private bool _openApp = true;

  

        public DailyLevel _CurDailyLevelData = new DailyLevel();

			
			


		public DateTime _CurDailyDay = new DateTime();

        private Dictionary<int, ShowChatpers.ChaperInfo> _chapterDic = new Dictionary<int, ShowChatpers.ChaperInfo>(128);//章节字典
        private Dictionary<int, LevelData> _levelDic = new Dictionary<int, LevelData>();//关卡字典
        private Dictionary<int, ShowChatpers.ChaperInfo> _leveltoChapter = new Dictionary<int, ShowChatpers.ChaperInfo>(128);//关卡对应的章节信息    

        public Dictionary<DateTime, NewDailyLevelData> _DailyLevelDic
        {
            get { return LevelDataManager.Intance._DailyLevelDic; }
        }


		public static AppMain Instance
		{
			get{ return _instance; }
			set{ _instance = value; }
		}

        public LevelInfoSaveData LevelInfoData { get { return _levelInfoData; } }

       
		// 获取字典
        public Dictionary<int, ShowChatpers.ChaperInfo> GetLeveltoChapter
        {
            get { return LevelDataManager.Intance._leveltoChapter; }
        }

		public Dictionary<int, ShowChatpers.ChaperInfo> GetChapter
		{
			get { return LevelDataManager.Intance._chapterDic; }
        }
		

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException when no level has this index.
		/// </summary>
		public LevelData GetLevelDic(int index)
        {
            return LevelDataManager.Intance._levelDic[index];
		}
        

		public System.Version AppVersion { get { return _appVersion; } }

		public SolitaireUserData UserData{ get{ return _userData; } }

		/// <summary>
		/// 存档
		/// </summary>
		public void Save()
		{
            // Saves the version parsed in Awake together with the user data.
            Singleton<SaveDataManager>.Instance.SaveData(_userData, _appVersion, FileType.UserInfo);
		}

        void OnApplicationQuit()
        {  
            this.Save();
        }

		void Awake()
		{
            if (null == _instance)
            {
                _instance = this;
                // AppVersionStr must be a valid version string such as "1.2.3", or the Version
                // constructor throws.
                _appVersion = new Version(AppVersionStr);
            }
            else
            {
                // Only the duplicate's GameObject is removed, and the existing Instance stays
                // untouched.
                UnityEngine.Object.Destroy(gameObject);
            }

        }

        void Start()
        {
            UnityEngine.Debug.Log("App run");
            
            // Must come first, because every later line in Start and the pause handler reads
            // _userData.
            CopyUserData();
            _userData.openAppNum += 1;
            

			// Daily stars reset whenever the stored Time has Day equal to 1.
			if (_instance._userData.Time.Day == 1)
			{
                _instance._userData.DailyGetStar = 0;
            }
            

			

            StartCoroutine(delayFirebase());

            StartTime = Time.time;
            StartLevel = _userData.Level;
            StartDailyStar = _userData.DailyGetStar;


        }

        

        void CopyUserData()
        {
			UnityEngine.Debug.Log(GameObject.FindGameObjectWithTag("loadui"));
			// Needs an active object tagged "loadui" that carries LoadUserData. Otherwise
			// FindGameObjectWithTag returns null and this line throws.
			_userData = GameObject.FindGameObjectWithTag("loadui").GetComponent<LoadUserData>()._userData;
        }

   

        /// <summary>
        /// Each step is spread over frames and waits. The main menu opens after two frames, assets
        /// load 0.5 s later, and Firebase is added 5 s after that.
        /// </summary>
        IEnumerator delayFirebase()
        {
            
            yield return null;
            UIManager.Instance.Init();


			

			yield return null;
            //打开主界面
			UIManager.Instance.OpenUI("UICtrlMainMenu");
			yield return new WaitForSeconds(0.5f);
			UIManager.Instance.LoadUIAsset();
			yield return new WaitForSeconds(5f);
            gameObject.AddComponent<FireBaseInit>();
            gameObject.AddComponent<UIHandler>();

            // Reports the user's chapter bucket by integer division in groups of five. For
            // example, Chapter 7 gives 7/5=1, logged as "6-10", and Chapter 3 gives "1-5".
            FirebaseAnalytics.LogEvent("OpenAPP","ChapterLevel",string.Format("{0}-{1}",((_userData.Chapter / 5) * 5 + 1).ToString(),
                ((_userData.Chapter / 5) * 5 + 5).ToString()));



        }

        

        void OnApplicationPause(bool pauseStatus)
        {
            // On pause it measures since the last baseline. Events are logged only for sessions
            // over 15 s, and each event only when its count changed.
            if (pauseStatus) {
                float time = Time.time - StartTime;
                int levelnum = _userData.Level - StartLevel;
                int daily = _userData.DailyGetStar - StartDailyStar;
                if (time > 15 ) {                  
                  
                    if (levelnum != 0) {
                        FirebaseAnalytics.LogEvent("PlayGameTime",
                        new Parameter("Time", time),
                        new Parameter("LevelNum", levelnum));
                    }
                    if (daily != 0) {
                        FirebaseAnalytics.LogEvent("PlayGameTimeDaily",new Parameter("Time", time),new Parameter("DailyStarNum",daily));
                    }
                }
            } else {
                // On resume the baselines are reset, so the next pause measures only the new
                // session.
                StartDailyStar = _userData.DailyGetStar;
                StartLevel = _userData.Level;
                StartTime = Time.time;
            }
            if (isopenapp) {
                isopenapp = false;
                return;
            }

            if (pauseStatus) {
                _preTime = DateTime.Now;                       
               
            }
            else {

                if (isQuitAd)
                {
                    Process.GetCurrentProcess().Kill();
                    return;
                   
                }
                if (IsLookAdorFB)
                {
                    IsLookAdorFB = false;
                    return;
                }


                // Seconds since the last pause. For example, 41 s away passes the 40 s threshold
                // and shows an interstitial if the ad object exists.
                float elapsed = Convert.ToSingle((DateTime.Now - _preTime).TotalSeconds);

                if (elapsed > 40f)
                {
                    UnityEngine.Debug.Log("showinter");

                    if (GoogleMobileAdsDemoScript.Instance != null)
                    {
                        GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
                    }

                }

            }
        }

    }
}
