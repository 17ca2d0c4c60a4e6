// Boots the game as the start does (same scene builders, same input code) in a fresh data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CompleteProject;
using Facebook.Unity;
using Host;
using SolitaireGame;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the app for one test. Each instance owns a data folder and boots the game through
    /// Driver. Exceptions logged by the game are added up across every Start, so Dispose can fail
    /// the test. The assembly attribute above runs tests one at a time because the game's
    /// singletons and test switches are static and shared.
    /// </summary>
    public class Game : IDisposable
    {
        /// <summary>
        /// The game uses this folder as its persistent data path. A restart through Start reads the
        /// same folder, which is how tests check what was saved.
        /// </summary>
        public readonly string DataPath;
        /// <summary>
        /// Exceptions counted by earlier boots. ForgetStatics zeroes the live counter on each
        /// Start, so the earlier count is kept here.
        /// </summary>
        int _exceptions;

        /// <summary>A run in a fresh data folder; disposing it fails the test if the game logged an exception.</summary>
        public Game(string dataPath = null)
        {
            // When no folder is given, a GUID in "N" form (32 hex digits) gives each run its own
            // temp folder.
            DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "wordgame-" + Guid.NewGuid().ToString("N"));
            // The data path must be set before Start boots the game.
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            UnityEngine.Debug.ExceptionCount = 0;
            Start();
        }

        /// <summary>A new run of the app over the same saved data, as a new process would start.</summary>
        public void Start(float seconds = 8)
        {
            // The previous boot's exceptions are added before ForgetStatics zeroes the counter.
            // Otherwise Dispose would never see them.
            _exceptions += UnityEngine.Debug.ExceptionCount;
            // Clearing singletons and static events first makes Boot act like a new process.
            // Otherwise stale instances would be reused and old handlers would still fire.
            ForgetStatics();
            Driver.Boot();
            // Advances the game by the given seconds so the startup scenes finish before the test
            // acts.
            Run("wait " + seconds);
        }

        /// <summary>
        /// Nulls the static singletons and static event fields listed below. It also turns off the
        /// ad and store test switches, so each boot starts with no ad ready and no payment.
        /// </summary>
        static void ForgetStatics()
        {
            AppMain.Instance = null;
            UIManager.Instance = null;
            LoadSceneCtrl.Instance = null;
            LoadUserData.Instance = null;
            FBInterstitialAd.Intance = null;
            FBInterstitialAdOpen.Intance = null;
            UnityAdVideo.Instance = null;
            GoogleMobileAdsDemoScript.Instance = null;
            GameStateManager.ClearData();
            Reset(typeof(CallBackMessManager), "_instance");
            Reset(typeof(LevelDataManager), "_intance");
            Reset(typeof(Purchaser), "m_StoreController");
            // These are static events on the user data. Handlers added by the previous boot's
            // objects would otherwise carry over into the next boot.
            foreach (string e in new[] { "onGoldChange", "onBonusMax", "onThemeChange", "onMusicSwitchChange" }) Reset(typeof(SolitaireUserData), e);
            Advertisement.TestReady = false;
            UnityPurchasing.TestPaying = false;
            UnityEngine.Debug.ExceptionCount = 0;
        }

        static void Reset(Type type, string field)
        {
            // Finds a static field by name, public or not, and sets it to null.
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, null);
        }

        public string Run(string command) { return Driver.Run(command); }
        public string Screen { get { return Run("screen"); } }
        public SolitaireUserData User { get { return AppMain.Instance.UserData; } }
        public UIManager UI { get { return UIManager.Instance; } }

        public T Get<T>(string key) where T : UICtrlBase
        {
            UICtrlBase ui;
            // Returns null when the key was never opened or its object is gone. If the stored
            // control is of another type, the cast throws.
            return UI._uiIntance.TryGetValue(key, out ui) && ui != null ? (T)ui : null;
        }

        /// <summary>
        /// A screen counts as open only if it exists and its game object is active. Closed screens
        /// can stay in the dictionary while inactive.
        /// </summary>
        public bool IsOpen(string key) { UICtrlBase ui = Get<UICtrlBase>(key); return ui != null && ui.gameObject.activeSelf; }

        /// <summary>Sets the player's level and opens it from the main menu.</summary>
        public UICtrlGame Play(int level)
        {
            // The level is stored before the tap because the quick game button opens the stored
            // level.
            User.Level = level;
            Run("tap QuickGameBtn");
            Run("wait 2");
            return Get<UICtrlGame>("QuickGame");
        }

        public void Tap(Component c) { Run("tap " + c.gameObject.GetInstanceID()); }
        public void Tap(GameObject go) { Run("tap " + go.GetInstanceID()); }

        /// <summary>Swipes a word over the letter buttons of the open game or daily screen.</summary>
        public void Swipe(string word)
        {
            // Takes the letters from the daily screen when it is open, otherwise from the quick
            // game.
            Dictionary<int, GameObject> letters = IsOpen("UICtrlDaily") ? Get<UICtrlDaily>("UICtrlDaily")._dicCharInGame : Get<UICtrlGame>("QuickGame")._dicCharInGame;
            List<GameObject> path = new List<GameObject>();
            foreach (char ch in word)
                path.Add(letters.Values.First(go => go.GetComponent<UIButton>().CharImage.sprite.name == ch.ToString() && !path.Contains(go)));
            // Sends the whole path as one drag of instance ids. For example, "cat" becomes "drag
            // id(c) id(a) id(t)".
            Run("drag " + string.Join(" ", path.Select(go => go.GetInstanceID())));
        }

        /// <summary>What the game prints while the commands run.</summary>
        public string Printed(params string[] commands)
        {
            // Captures console output while the commands run. The finally block restores the
            // console even if a command throws.
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                foreach (string command in commands) Run(command);
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        public void Quit() { Player.Quit(); }

        public void Dispose()
        {
            // Quits first so the game's quit path runs before exceptions are totalled.
            if (!Player.Quitting) Player.Quit();
            int exceptions = _exceptions + UnityEngine.Debug.ExceptionCount;
            FB.LogOut();
            FB.TestGraph = null;
            // An IO error while deleting the folder is ignored, so it cannot hide the exception
            // check below.
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
            // Fails the test if any boot of this run logged an exception.
            Assert.Equal(0, exceptions);
        }
    }
}
