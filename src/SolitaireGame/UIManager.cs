/*
 * Keeps a registry of screen templates and the live copies made from them, and opens, closes and
 * destroys screens by name. Init must run after Awake has set Instance: it fills _uiDic from the
 * screens placed in AllUIList, registers the name-to-prefab table, and builds six sorting layers
 * under Canvas. OpenUI finds or loads a template, clones it into the layer named by the template's
 * Depth, runs OnCreated once and Open on every call. CloseUI and GetUI act only on clones already
 * made, and DestoryUI drops a clone so the next OpenUI builds it afresh. LoadUIAsset can fill the
 * template cache in the background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    public class UIManager : MonoBehaviour
    {
        // ---------- PUBLIC FIELD ---------- 
        public Canvas Canvas;
        /// <summary>
        /// Screens already present in the scene; Init and AddUI key them by their UIName.
        /// </summary>
        public UICtrlBase[] AllUIList;

        /// <summary>
        /// Templates keyed by name: the scene screens from AllUIList plus prefabs loaded by OpenUI
        /// or loadAsset. OpenUI shows clones made from these, not the templates themselves.
        /// </summary>
        public Dictionary<string, UICtrlBase> _uiDic = new Dictionary<string, UICtrlBase>();
        /// <summary>
        /// Maps the name passed to OpenUI to a prefab file under Resources/UIPrefabs; a name
        /// missing here cannot be opened.
        /// </summary>
        public Dictionary<string, string> _uiDicPre = new Dictionary<string, string>();
        /// <summary>
        /// Live clones keyed by open name; an entry exists from the first OpenUI until DestoryUI.
        /// </summary>
        public Dictionary<string, UICtrlBase> _uiIntance = new Dictionary<string, UICtrlBase>();
        /// <summary>
        /// Read by UIPop and pruned by DestoryUI; nothing in this class pushes to it.
        /// </summary>
        public List<string> UIStack = new List<string>();
        /// <summary>
        /// The six layer canvases made by Init, in creation order, so the list index equals the
        /// layer's name.
        /// </summary>
        public List<Canvas> CanvasDeepthGroup = new List<Canvas>();
        public int OpenNum;
        /// <summary>
        /// Set by the first UIManager to wake; later ones leave it unchanged.
        /// </summary>
        public static UIManager Instance;

        // ---------- PRIVATE PROPERTIES ---------- 
        private static int s_maxDepth = 6;

        // ---------- PUBLIC METHOD ---------- 

        private void Awake()
        {
            if (null == Instance)
                Instance = this;

        }

        /// <summary>
        /// Points the template entry for name at the AllUIList screen whose UIName equals it; if
        /// none matches, nothing changes. In the add branch, two matching screens would make the
        /// second Add throw.
        /// </summary>
        public void AddUI(string name)
        {
            if (_uiDic.ContainsKey(name))
            {
                foreach (UICtrlBase ui in AllUIList)
                {
                    if (ui.UIName == name)
                        _uiDic[name] = ui;
                }
            }
            else
            {
                foreach (UICtrlBase ui in AllUIList)
                {
                    if (ui.UIName == name)
                        _uiDic.Add(name, ui);
                }
            }
        }

        // 初始化
        public void Init()
        {
            // A duplicate UIName in AllUIList makes the Add below throw.
            _uiDic.Clear();
            // 把场景中已经完成初始化的UI加载入字典
            for (int i = 0; i < AllUIList.Length; ++i)
                _uiDic.Add(AllUIList[i].UIName, AllUIList[i]);

            InitPre();
            // 初始化UI 容器
            for (int i = 0; i < s_maxDepth; ++i)
            {
                // Each layer is named by its index, "0" to "5", which is how OpenUI finds it from
                // a screen's Depth.
                GameObject go = new GameObject(i.ToString());
                Transform tran = go.transform;
                tran.SetParent(Instance.Canvas.transform);
                RectTransform rt = go.AddComponent<RectTransform>();
                // Anchors at 0 and 1 with a zero size delta stretch the layer over the whole
                // parent canvas.
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.one;
                rt.sizeDelta = Vector2.zero;
                rt.transform.localPosition = Vector3.zero;
                rt.transform.localRotation = Quaternion.identity;
                rt.transform.localScale = Vector3.one;

                Canvas canvas = go.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                // Layer i draws at order i*100, so depth 3 sorts at 300, above every screen in
                // layers 0 to 2.
                canvas.sortingOrder = i * 100;
                go.AddComponent<GraphicRaycaster>();            // 控制响应的

                CanvasDeepthGroup.Add(canvas);

                Debug.Log(i);
            }
        }



        /// <summary> 
        /// 打开页面。多次打开，只有第一次会触发OnCreated()
        /// </summary> 
        /// <param name="name">页面名字</param> 
        /// <param name="param">传递参数</param> 
        public void OpenUI(string name, object param = null)
        {
            // Only names registered in _uiDicPre open; any other name just logs an error.
            string prefabName;
            if (_uiDicPre.TryGetValue(name, out prefabName))
            {
                UICtrlBase instance;
                // First open of this name builds the clone; later opens skip straight to Open, so
                // OnCreated runs once per clone.
                if (!_uiIntance.TryGetValue(name, out instance))
                {
                    UICtrlBase asset;
                    // A template from the scene or an earlier load is reused; otherwise the prefab
                    // is loaded synchronously and cached under the open name.
                    if (!_uiDic.TryGetValue(name, out asset))
                    {
                        asset = Resources.Load<GameObject>("UIPrefabs/" + prefabName)
                            .GetComponent<UICtrlBase>();
                        _uiDic.Add(name, asset);
                    }

                    // The layer is found by the child name matching Depth, e.g. Depth 2 finds "2",
                    // which draws at order 200.
                    Transform trans = Canvas.transform.Find(asset.Depth.ToString());
                    if (null == trans)
                    {
                        Debug.LogErrorFormat("Invalid depth, ui: {0}", asset.UIName);
                    }

                    // 创建克隆
                    GameObject go = Instantiate(asset.gameObject);
                    go.transform.SetParent(trans);
                    RectTransform rt = go.transform as RectTransform;
                    // Zero size delta makes a screen stretched by its anchors match its layer
                    // exactly, and the resets clear any offset, rotation or scale left from
                    // reparenting.
                    rt.sizeDelta = Vector2.zero;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localScale = Vector3.one;

                    // Asking for the template's own runtime type picks the same screen script on
                    // the clone.
                    instance = go.GetComponent(asset.GetType()) as UICtrlBase;
                    _uiIntance.Add(name, instance);
                    instance.OnCreated();
                }

                instance.Open(param);
            }
            else Debug.LogErrorFormat("Try to open undefined ui: {0}", name);
        }


        // 关闭界面
        public void CloseUI(string name)
        {
            UICtrlBase instance;
            // Unknown or destroyed names log an error; a screen that is already inactive is left
            // alone, so Close does not run on it again.
            if (_uiIntance.TryGetValue(name, out instance))
            {
                if (instance != null && instance.gameObject.activeSelf)
                    instance.Close();
            }
            else Debug.LogErrorFormat("Try to close undefined ui: {0}", name);
        }

        // 销毁界面 
        public void DestoryUI(string name)
        {
            UICtrlBase ins;
            // Removing the entry and every UIStack copy before destroying means the next OpenUI
            // for this name clones and runs OnCreated again. The template in _uiDic is kept.
            if (_uiIntance.TryGetValue(name, out ins) && ins != null)
            {
                while (_uiIntance.Remove(name)) { }
                UIStack.RemoveAll((string match) =>
                {
                    return match == name;
                });
                Destroy(ins.gameObject);
            }
        }

        // 获取界面
        public GameObject GetUI(string name)
        {
            UICtrlBase instance;
            // Returns the clone even while it is closed; returns null, with an error log, only
            // when the name was never opened or was destroyed. UITheme tests this null to learn
            // which game screen exists.
            if (_uiIntance.TryGetValue(name, out instance))
                return instance.gameObject;
            Debug.LogErrorFormat(" Try to get destoryed ui:{0} !", name);
            return null;
        }

        /// <summary>
        /// Reads the top of UIStack without removing it; throws ArgumentOutOfRangeException when
        /// the stack is empty.
        /// </summary>
        public string UIPop()
        {
            return this.UIStack[UIStack.Count - 1];
        }



        /// <summary>
        /// The coroutine runs on this manager, so it stops if the manager's GameObject is
        /// deactivated or destroyed.
        /// </summary>
        public void LoadUIAsset()
        {
            StartCoroutine(loadAsset());
        }

        IEnumerator loadAsset()
        {
            // Waiting one frame lets the calling frame finish before the first load starts.
            yield return null;
            foreach (KeyValuePair<string, string> item in _uiDicPre)
            {
                if (!_uiDic.ContainsKey(item.Key))
                {
                    // Loads one prefab at a time, waiting on each async request; the following
                    // Load call then reads the already loaded prefab to get its screen component.
                    ResourceRequest rr = Resources.LoadAsync<GameObject>("UIPrefabs/" + item.Value);
                    yield return rr;
                    UICtrlBase assetui = Resources.Load<GameObject>("UIPrefabs/" + item.Value)
                        .GetComponent<UICtrlBase>();
                    // OpenUI may have loaded this key meanwhile.
                    _uiDic[item.Key] = assetui;
                }
            }
        }

        /// <summary>
        /// Keys are the names callers pass to OpenUI; values are prefab file names and differ in
        /// places, e.g. "QuickGame" opens UICtrlGame and "Theme" opens UITheme. Keys must be unique
        /// or Add throws.
        /// </summary>
        private void InitPre()
        {

            _uiDicPre.Add("UIHolidaySale", "UIHolidaySale");//xmas

            _uiDicPre.Add("UICtrlMainMenu", "UICtrlMainMenu");

            _uiDicPre.Add("QuickGame", "UICtrlGame");  //快速限时，打开游戏界面
            _uiDicPre.Add("UICtrlDaily", "UICtrlDaily"); //每日挑战
            _uiDicPre.Add("GameInterval", "UICtrlInterval");

            _uiDicPre.Add("UISetting", "UISetting");
            _uiDicPre.Add("Theme", "UITheme");
            _uiDicPre.Add("UICtrlChapter", "UICtrlChapter");
            _uiDicPre.Add("UIDetailSetting", "UIDetailSetting");
            _uiDicPre.Add("UIBonus", "UIBonus");
            _uiDicPre.Add("UIHowToPlay", "UIHowToPlay");
            _uiDicPre.Add("RankList", "UICtrlRankList");
            _uiDicPre.Add("UICtrlRateus", "UICtrlRateus");
            _uiDicPre.Add("DailyChanglleMenu", "UICtrlDailyChanglleMenu");
            _uiDicPre.Add("Quit", "UICtrlQuitGmae");
            _uiDicPre.Add("Mark", "UICtrlMark");
            _uiDicPre.Add("UINoLogin", "UINologin");
            _uiDicPre.Add("UILoginFB", "UILoginGetCoins");
            _uiDicPre.Add("UIFirstVedio", "UIFirstWatchVedio");
            _uiDicPre.Add("UIMaskImage", "UIMask");
            _uiDicPre.Add("QuitNoAds", "UICtrlQuitNoAds");
            _uiDicPre.Add("MessList", "UICtrMessage");
            _uiDicPre.Add("DailyReward", "UIDailyReward");
            _uiDicPre.Add("ColltionStar", "UIColltionStar");
            _uiDicPre.Add("Toss", "Toss");
            _uiDicPre.Add("UITipRemoveAd", "UITipRemoveAd");
        }
    }
}
