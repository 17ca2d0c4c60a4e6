// The start's scene builders: what the two Unity scenes, Load and Main, would hold.
using System.Collections.Generic;
using System.Text.Json;
using SolitaireGame;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Each builder creates the objects that scene would hold, in the order it needs them.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Player.RegisterScene("Load", BuildLoad);
            Player.RegisterScene("Main", BuildMain);
        }

        /// <summary>An object built inactive, so that its fields are set before Awake, as a scene's are.</summary>
        static GameObject Make(string name, Transform parent = null)
        {
            // Deactivated right after creation so callers can set fields and only then call
            // SetActive(true).
            GameObject go = new GameObject(name);
            go.SetActive(false);
            // worldPositionStays is false, so the object keeps its local values under the parent.
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// The RectTransform is added before parenting so the child is laid out as a UI element;
        /// the requested component is returned.
        /// </summary>
        static T Child<T>(string name, Transform parent) where T : Component
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        static void BuildLoad()
        {
            GameObject levels = Make("LevelDataObj");
            LevelDataObj levelData = levels.AddComponent<LevelDataObj>();
            // The level list is filled before the object is activated, so it is in place by the
            // time Awake runs.
            string json = Resources.Load<TextAsset>("LevelData").text;
            // IncludeFields is needed because System.Text.Json ignores public fields by default.
            levelData._LevelDatas = JsonSerializer.Deserialize<List<SerLevelData>>(json, new JsonSerializerOptions { IncludeFields = true });
            levels.SetActive(true);

            // Canvas and camera are built active, so they exist before LoadUI is made under the
            // canvas.
            GameObject canvas = new GameObject("LoadCanvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            GameObject camera = new GameObject("Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();

            GameObject load = Make("LoadUI", canvas.transform);
            load.tag = "loadui";
            // Every field of the controller is wired before load.SetActive(true) at the end of the
            // method.
            LoadSceneCtrl ctrl = load.AddComponent<LoadSceneCtrl>();
            load.AddComponent<FBInterstitialAdOpen>();
            ctrl.canvans = canvas;
            ctrl.Camera = camera;
            ctrl.MaskLoad = Child<Image>("MaskLoad", canvas.transform).gameObject;
            ctrl.LoadLastTime = Child<Text>("LoadLastTime", ctrl.MaskLoad.transform);
            ctrl.SkipBtn = Child<Button>("SkipBtn", ctrl.MaskLoad.transform);
            // The skip button starts hidden.
            ctrl.SkipBtn.gameObject.SetActive(false);
            ctrl.AdOpen = Child<NativeAdOpen>("NativeAd", ctrl.MaskLoad.transform);
            ctrl.DailyLevelJsonData = Resources.Load<TextAsset>("DailyLevelJsonData");
            load.SetActive(true);
        }

        static void BuildMain()
        {
            GameObject app = Make("AppMain");
            // AppMain is activated before the canvas and the menu are built.
            app.AddComponent<AppMain>().AppVersionStr = "1.0.0";
            app.SetActive(true);

            GameObject canvas = Make("Canvas");
            RectTransform rect = canvas.AddComponent<RectTransform>();
            // The canvas is sized to the screen as it is at build time.
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            UIManager ui = canvas.AddComponent<UIManager>();
            ui.Canvas = canvas.AddComponent<Canvas>();
            ui.AllUIList = new UICtrlBase[0];
            canvas.SetActive(true);

            GameObject menu = Make("MainMenu");
            menu.tag = "MainMenu";
            menu.AddComponent<AudioManager>();
            menu.AddComponent<ReadAnsBonus>();
            MoneyMove money = menu.AddComponent<MoneyMove>();
            money.Coin = Child<Image>("Coin", menu.transform).gameObject;
            // The coin is only a template: MoneyMove clones it and activates the copies.
            money.Coin.SetActive(false);
            money.Target = Child<RectTransform>("GoldCounter", menu.transform);
            // The gold counter is placed at local (-400, 900), the point the coins fly to.
            money.Target.localPosition = new Vector3(-400, 900, 0);
            menu.AddComponent<FBInterstitialAd>();
            menu.AddComponent<CreateLevelpreview>();
            menu.SetActive(true);
        }
    }
}
