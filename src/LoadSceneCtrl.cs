/*
 * Runs the launch screen, keeping its canvas and camera across scene loads and showing a countdown
 * from 3 that updates every frame. A coroutine waits for user data, loads the Main scene and
 * starts loading the daily levels. It then adds the purchase, game-state and ad components to this
 * object, with pauses between them. Once the countdown has hit zero and the coroutine has allowed
 * skipping, the screen hides itself a frame later; the skip button does the same.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadSceneCtrl : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    private static LoadSceneCtrl _instance;
    /// <summary>
    /// 是否第一次打开游戏
    /// </summary>
    public bool isOpenApp = false;

    public Text LoadLastTime;
    public GameObject MaskLoad;
    public GameObject canvans;
    public GameObject Camera;
    public TextAsset DailyLevelJsonData;
    public NativeAdOpen AdOpen;

    private float _time;
    private float _startTime;
    private int _lastTime;
    public Button SkipBtn;
    public string FirstLevelPath;
    public string FirstLevelStr;
    private bool isCanSkip = false;
    //是否已经跳过
    private bool HaveSkip = false;
    public static LoadSceneCtrl Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    void Awake()
    {

       
        // Only the first instance is stored, so a later one still runs but leaves Instance
        // pointing at the first.
        if (_instance == null)
            Instance = this;

        isOpenApp = true;
    }

    private float loadSceneStartTime = 2f;
    // Use this for initialization
    void Start()
    {

        DontDestroyOnLoad(canvans);
        DontDestroyOnLoad(Camera);

        // The remaining time runs four seconds from Start while the shown count starts at 3.
        _startTime = Time.realtimeSinceStartup+4;
        _lastTime = 3;
      
        SkipBtn.onClick.AddListener(OnSkipBtn);
        UpdateCountDown();
        StartCoroutine(Init());

    }

    private void Update()
    {
        UpdateCountDown();
    }



    //载入数据
    IEnumerator Init()
    {

        yield return null;

        gameObject.AddComponent<LoadUserData>();
        // Polls each frame; the added LoadUserData component is expected to set
        // LoadUserData.Instance and later Ready.
        while (!LoadUserData.Instance.Ready)
        {
            yield return null;
        }

        SceneManager.LoadScene("Main");


        yield return null;

        // The launch camera persists into Main, so its listener is turned off there.
        Camera.GetComponent<AudioListener>().enabled = false;

        LevelDataManager.Intance.LoadLevelDataAsy(DailyLevelJsonData.text);
        yield return new WaitForSeconds(1.5f);
        gameObject.AddComponent<CompleteProject.Purchaser>();
        yield return null;

        // Auto-skip is armed only if the user has not already skipped.
        if (!HaveSkip)
        {
            isCanSkip = true;
        }

        gameObject.AddComponent<GameStateManager>();
        yield return new WaitForSeconds(1f);

        gameObject.AddComponent<UnityAdVideo>();
        yield return new WaitForSeconds(1f);


        gameObject.AddComponent<GoogleMobileAdsDemoScript>();

        yield return null;
   
    }

    //更新倒计时
    private void UpdateCountDown()
    {
        // Example: with 3.9 s left, (int)3.9 equals 3 and nothing changes; at 2.5 s, 2 differs
        // from 3, so the count drops to 2. It falls at most one step per frame and never below 0.
        float lastTime = _startTime - Time.realtimeSinceStartup;
        if (_lastTime != (int)lastTime)
        {
            if (_lastTime > 0)
            {
                _lastTime--;
            }
            
        }

        LoadLastTime.text = _lastTime.ToString();
        if (_lastTime < 1&&isCanSkip)
        {
            ///根据条件跳过开屏广告
            LoadLastTime.gameObject.SetActive(false);
            SkipBtn.gameObject.SetActive(true);

            StartCoroutine(CanSkip());

            // Clearing the flag makes the auto-skip start only once.
            isCanSkip = false;

        }
    }

    private IEnumerator CanSkip()
    {
        yield return null;
        OnSkipBtn();
    }

    //隐藏界面
    private void OnSkipBtn()
    {
        HaveSkip = true;
        // Hides the persistent launch camera and mask, ends the opening-ad loading and shows an
        // interstitial.
        Camera.GetComponent<Camera>().gameObject.SetActive(false);
        MaskLoad.SetActive(false);
        isOpenApp = false;
        AdOpen.EndLoading();
        FBInterstitialAdOpen.Intance.ShowInterstitial();
    }

}
