/*
 * Runs one level of the daily word puzzle: the player drags across letter buttons on a dial, and
 * each released selection is checked against the level's word list. OnOpen builds the board once:
 * it takes the letters and words from the current daily level data, picks the matching set of dial
 * slots and spawns one button per letter. CharOnEnter pushes letter indices onto the CurrentChar
 * stack, and Update calls OnRaise when the mouse is released. OnRaise turns the stack into a word
 * and then either scores it, warns about a repeat or plays the wrong-answer shake. Reaching the
 * level's target score saves progress and shows either the level-clear panel or the chapter reward
 * panel, whose coins are paid out when the player continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.SocialPlatforms.Impl;

namespace SolitaireGame
{
   /// <summary>
   /// A UI panel driven by UICtrlBase, which supplies the OnCreated, OnOpen and OnClose lifecycle
   /// that the overrides below extend.
   /// </summary>
   public class UICtrlDaily:UICtrlBase
    {
        #region Property
        public override string UIName
        {
            get
            {
                return "UICtrlDaily";
            }
        }

        public override int Depth
        {
            get
            {
                return 2;
            }
        }
        #endregion
        #region SerializeField
        public GameObject CharBtn;
        public GameObject Char;
        public GameObject Word;
        public GameObject ChperGameObject;
        public GameObject LevelClearGameObject;

        public GameObject[] BgVedioGroup;

        public Text ChapterReward;

        public GameObject ChapterPackageOpened;
        public GameObject ChapterPackagePreOpen;

        public Button TaptoOpenPacket;
        public Button DoubleUpBtn;
        public Button ContinueNextChapter;


        public GameObject GoldPrefab;
        public GameObject BeginPrefab1;
        public GameObject BeginPrefab2;
        public Button PromptBtn;
        public Button ChangeBtn;
        public GameObject LevelClear;
        public Button GotoNextLevel;
        public Button SettingBtn;
        public Button ShowVedio;
        public Button MoneyBtn;
        public Button AskFriendBtn;
        public RectTransform WordPanel;
        public RectTransform UICenterPanel;
        public RectTransform OptionalCharPanel;
        public RectTransform RotateCenter;
        public RectTransform GoldPosition;
        #endregion
        #region Field
        /// <summary>
        /// The daily level being played, copied from AppMain when the panel is created and when the
        /// level starts. It is not advanced by FinishLevel, so after a win it still holds the level
        /// just cleared.
        /// </summary>
        private int CurDailyLevel = 10;
        public Text GameInfo;
        public Image InfoPanel;
        public Text Gold;
        public Text Level;
        public Text PromptPrice;
        /// <summary>
        /// Compared against CurDailyLevel to choose between the level-clear panel and the chapter
        /// panel. Level numbers start at 1, so a value of 3 gives two level-clear screens before
        /// the chapter screen.
        /// </summary>
        public int MaxDailyLevel = 3;
        /// <summary>
        /// The number of letter slots on the dial. OnOpen overwrites it with the letter count of
        /// the current level before InitPanel and the shuffle read it.
        /// </summary>
        public int MaxCharCount = 4;
        public List<string> _curPrompt = new List<string> ();
        public int CurDailyScore;
        public int MinDailyWord;
        /// <summary>
        /// Maps each word shown in the answer columns to its UIWord cell. Keys must be unique,
        /// because RefreshAnwers fills it with Add.
        /// </summary>
        private Dictionary<string, UIWord> _dicLevelWord = new Dictionary<string, UIWord>();
        /// <summary>
        /// The same cells as _dicLevelWord, kept in display order (shortest word first), so Prompt
        /// can find the first unfinished one.
        /// </summary>
        private List<UIWord> _allLevelWordList = new List<UIWord>();
        public Text CurScore;
        public Dictionary<int,List<List<string>>> _dicGame = new Dictionary<int, List<List<string>>>();
        /// <summary>
        /// The letter indices selected in the current drag, with the most recent on top. A
        /// non-empty stack is what makes Update watch for the release.
        /// </summary>
        public Stack<int> CurrentChar = new Stack<int>();
        private bool _hasOpen;
        /// <summary>
        /// Set when the target score is first reached, so FinishLevel runs only once per level even
        /// if more words are found afterwards.
        /// </summary>
        private bool _hasFinish;
        /// <summary>
        /// Counts consecutive wrong words. It is cleared by a correct word and after every third
        /// miss.
        /// </summary>
        private int _wrongCombo;
        public Vector3 MousePoint = new Vector3();

        public Material CmMaterial;
        public GameObject RectTran;
        public GameObject[] BG;
        public GameObject[] Manual;
        public UIWordCol LeftCol;
        public UIWordCol RightCol;
        private Vector2 _wordPanelSize;
        /// <summary>
        /// Coins earned on the chapter screen. They are added to the player's money only in
        /// WaitForEnd.
        /// </summary>
        private int _getMoney;

        public List<string> _wordListPre = new List<string>();
        /// <summary>
        /// The level's valid words, copied from the sorted common list. OnRaise checks each
        /// released selection against it.
        /// </summary>
        public List<string> _wordList = new List<string>();
        public List<string> _BonusList = new List<string>();
        string _lettersDisplay = null;
        LevelData _wordListLevel = new LevelData();
        /// <summary>
        /// Words the player has found. The list is sorted in place by RefreshAnwers and is the
        /// source of the odd/even count used by ShowAnimation.
        /// </summary>
        List<string> _answeredwordList = new List<string>();
        List<string> _answeredBonus = new List<string>();
        //charIndex 按start顺序挂在的index
        public Dictionary<int, GameObject> _dicCharInGame = new Dictionary<int, GameObject>();
        //rotate
        private Dictionary<GameObject, int> _dicCharInPanel = new Dictionary<GameObject, int>();

        /// <summary>
        /// Maps each dial slot index to the slot's transform. RandomChangeCharPosition rebuilds it,
        /// and Rotate uses it as each button's destination.
        /// </summary>
        private Dictionary<int, Transform> _dicRotateTargetPos = new Dictionary<int, Transform>();
        public Text ShowStack;

        /// <summary>
        /// The dial slot transforms for the current letter count, chosen by InitPanel; index i is
        /// where letter i starts.
        /// </summary>
        RectTransform[] _charTransfor;
        public static string ScreenshotName = "screenshot.png";

        public GameObject[] CorrectAnimation;
        int _currentAnim;
        private bool _haveWatchVedio;

        public string screenShotPath = string.Empty;
        public string Title = "Could you help me find out the word? #wordcracker";
        public static string UrlPath;
        #endregion


        #region FunctionTools
        /// <summary>
        /// Turns on the background whose index equals the saved theme and turns off the rest. It
        /// then places the letter dial at a theme-specific anchor. It reads _wordListLevel, so it
        /// gives the intended layout only after StartDaily has loaded the level.
        /// </summary>
        public void SetTheme()

        {
            for (int i = 0; i < BG.Length; i++)
            {
                if (i == AppMain.Instance.UserData.Theme)
                {
                    BG[i].SetActive(true);
                }
                else {
                    BG[i].SetActive(false);
                }
            }

            if (AppMain.Instance.UserData.Theme == 1)
            {
                OptionalCharPanel.anchoredPosition = new Vector3(715, 138, 0);
            }



            if (AppMain.Instance.UserData.Theme == 2)
            {
                OptionalCharPanel.anchoredPosition = new Vector3(720, 65, 0);
            }


            if (AppMain.Instance.UserData.Theme == 0)
            {
                OptionalCharPanel.anchoredPosition = new Vector3(715, 138, 0);
            }


            if (AppMain.Instance.UserData.Theme == 3)
            {
                OptionalCharPanel.anchoredPosition = new Vector3(695, 138, 0);
            }
            if (WordPanel)
            {
                
            }
            // Three-letter levels move the dial 40 units left of the theme position. For example,
            // theme 2 moves it from (720, 65) to (680, 65).
            if (_wordListLevel.SortLetter.Length == 3)
            {
                OptionalCharPanel.anchoredPosition = new Vector3(OptionalCharPanel.anchoredPosition.x -40, OptionalCharPanel.anchoredPosition.y,0);
            }
           
        }

        




        public void PassLevelAnim()
        {
            Rotate();
        }
        /// <summary>
        /// Opens the between-levels screen in daily mode after the delay, unless the level just
        /// played was the last daily level.
        /// </summary>
        IEnumerator WaitAnDestory(float second)
        {
            yield return new WaitForSeconds(second);
            if (CurDailyLevel < MaxDailyLevel)
            {
                UIManager.Instance.OpenUI("GameInterval", "_dailyMode");
            }
        }


        /// <summary>
        /// Copies the current daily level from AppMain into _wordListLevel, joining its letter list
        /// into one string. It then shows or hides the tutorial for this level. It must run before
        /// CreatGameListByDicLevel, which reads _wordListLevel.
        /// </summary>
        public void StartDaily()
        {
            CurDailyLevel = AppMain.Instance._CurDailyLvel;
            LevelData LD = new LevelData();
            LD.CommonWord = AppMain.Instance._CurDailyLevelData.CommonWordList;
            string CharSort = new string(AppMain.Instance._CurDailyLevelData.SortLetter.ToArray());
            LD.SortLetter = CharSort;
            _wordListLevel = LD;
            ShowManualPanel(CurDailyLevel);
        }

        /// <summary>
        /// Hides every tutorial page first, then shows the first page only on level 1 or lower.
        /// </summary>
        public void ShowManualPanel(int Level)
        {
            CloseManualPanel();
            if (Level > 1)
            {
                return;
            }
            Manual[0].gameObject.SetActive(true);
        }

        public void CloseManualPanel()
        {
            for (int i = 0; i < Manual.Length; i++)
            {
                Manual[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Shuffles which slot each letter occupies and animates the change. Each button flies to
        /// RotateCenter in 0.5 s and then to its new slot. In parallel it spins four full turns
        /// (1440 degrees) over 0.8 s and then settles back to zero rotation.
        /// </summary>
        public void Rotate()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            RandomChangeCharPosition();
            foreach (KeyValuePair<int, GameObject> item in _dicCharInGame)
            {
                // The second leg looks up the slot through _dicCharInPanel, which
                // RandomChangeCharPosition has already replaced, so each button lands on its newly
                // assigned slot.
                item.Value.transform.DOMove(RotateCenter.position, 0.5f).OnComplete(
                delegate ()
                {
                    item.Value.transform.DOMove(_dicRotateTargetPos[_dicCharInPanel[item.Value]].position, 0.5f);
                });
                item.Value.transform.DORotate(new Vector3(0, 0, 1440), 0.8f, RotateMode.LocalAxisAdd).OnComplete(
                delegate ()
                {
                    item.Value.transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
                });
            }
        }


        public void OnGoldChange(int currentGold)
        {
            Gold.text = currentGold.ToString();
        }

        /// <summary>
        /// Shows a message that fades out over three seconds. The panel and text are reset to
        /// opaque first, so a new message restarts the fade even if an old one is still fading.
        /// </summary>
        public void ShowInfo(string info)
        {
            InfoPanel.color = new Color(0, 0, 0, 1);
            InfoPanel.DOColor(new Color(156, 156, 156, 0f), 3f).SetEase(Ease.Linear);
            GameInfo.text = info;
            GameInfo.color = new Color(1, 1, 1, 1);
            GameInfo.DOColor(new Color(1, 1, 1f, 0), 3f).SetEase(Ease.Linear);
        }

        public void AnswerRepetition()
        {
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceWrongWord();
            ShowInfo("You Have Answered this Word！");
        }
        /// <summary>
        /// Handles a released selection that is not a level word. It tints the preview panel red,
        /// clears it after half a second, and shakes every letter button.
        /// </summary>
        public void AnswerWrong()
        {
            _wrongCombo++;
            // Every third consecutive miss suggests the hint button and restarts the count, so the
            // hint message appears on the 3rd, 6th, 9th and later misses in a row.
            if (_wrongCombo == 3)
            {
                _wrongCombo = 0;
                ShowInfo("Use “Hints” button to get clues！");
            }
            gameObject.GetComponent<LineRenderControler>().AnwerWrong();
            UICenterPanel.GetComponent<Image>().color = new Color(0.79f, 0.06f, 0.06f, 1f);
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceWrongWord();
            foreach (KeyValuePair<int, GameObject> item in _dicCharInGame)
            {
                // The shake is a chain of 0.07 s tweens: rotate 25 degrees, then to -20 degrees,
                // then back to 0, about 0.21 s in all.
                item.Value.transform.DORotate(new Vector3(0, 0, 25), 0.07f, RotateMode.WorldAxisAdd).OnComplete(
                delegate ()
                {
                    item.Value.transform.DORotate(new Vector3(0, 0, -20), 0.07f, RotateMode.Fast).OnComplete(
                        delegate ()
                        {
                            item.Value.transform.DORotate(new Vector3(0, 0, 0), 0.07f, RotateMode.Fast);
                        });
                });
            }
        }
        /// <summary>
        /// Clears the letters spelled in the preview panel and hides it, after a delay so the
        /// player can see the result.
        /// </summary>
        IEnumerator WaitToDisableShowWordPanel(float second)
        {
            yield return new WaitForSeconds(second);
            // Unity defers Destroy to the end of the frame, so childCount does not shrink while
            // this loop runs and indexing by i reaches every child.
            for (int i = 0; i < UICenterPanel.transform.childCount; i++)
            {
                GameObject.Destroy(UICenterPanel.transform.GetChild(i).gameObject);
            }
            UICenterPanel.gameObject.SetActive(false);
        }


        /// <summary>
        /// Waits one second after the winning word, then plays the success sound and the dial
        /// animation. It moves the daily progress on one level, stores that progress under the
        /// current day and saves user data.
        /// </summary>
        IEnumerator FinishLevel()
        {
            yield return new WaitForSeconds(1.0f);
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceSuccess();
            PassLevelAnim();
            // level receives the incremented value. For example, finishing level 2 stores 3 as the
            // day's progress.
            int level = AppMain.Instance._CurDailyLvel += 1;
            // Loads the next level's data, with the list index clamped to 2. Finishing level 1
            // loads entry 1, finishing level 2 loads entry 2, and finishing level 3 also loads
            // entry 2.
            AppMain.Instance._CurDailyLevelData = AppMain.Instance._DailyLevelDic[AppMain.Instance._CurDailyDay].DailyLevelList[Mathf.Min(AppMain.Instance._CurDailyLvel - 1, 2)];

            // Progress is kept per day. The day's entry is overwritten if it exists and added
            // otherwise.
            if (AppMain.Instance.UserData.DailyDate.ContainsKey(AppMain.Instance._CurDailyDay))
            {
                AppMain.Instance.UserData.DailyDate[AppMain.Instance._CurDailyDay] = level;
            }
            else
            {
                AppMain.Instance.UserData.DailyDate.Add(AppMain.Instance._CurDailyDay, level);
            }

            // Every cleared daily level adds one star. OnOpen checks this total for the collection
            // milestones.
            AppMain.Instance.UserData.DailyGetStar += 1;
            AppMain.Instance.Save();
            // CurDailyLevel still holds the level just cleared. With MaxDailyLevel at 3, levels 1
            // and 2 show the level-clear panel and level 3 shows the chapter panel.
            if (CurDailyLevel < MaxDailyLevel)
            {
                LevelClear.SetActive(true);
                
                LevelClear.GetComponent<FinishLevel>().SetStar(CurDailyLevel);
            }
            else
            {
                ChperGameObject.gameObject.SetActive(true);

            }
        }

        /// <summary>
        /// Maps word length to points through EnumDailyRules. Only lengths 2 to 7 score; any other
        /// length yields 0.
        /// </summary>
        public int GetLetterScore(string word)
        {
            int Score = 0;
            switch (word.Length)
            {
                case 2:
                    Score = (int)EnumDailyRules._2Letter;
                    break;
                case 3:
                    Score = (int)EnumDailyRules._3Letter;
                    break;
                case 4:
                    Score = (int)EnumDailyRules._4Letter;
                    break;
                case 5:
                    Score = (int)EnumDailyRules._5Letter;
                    break;
                case 6:
                    Score = (int)EnumDailyRules._6Letter;
                    break;
                case 7:
                    Score = (int)EnumDailyRules._7Letter;
                    break;
            }
            return Score;
        }

        public int NecessaryScore()
        {
            return AppMain.Instance._CurDailyLevelData.TargetPoint;
        }
        /// <summary>
        /// Looks up the minimum word length for daily levels 1 to 5 from EnumDailyMinWord. Any
        /// other level gives 0.
        /// </summary>
        public int MinWordLength()
        {
            int MinWordLength = 0;
            switch (CurDailyLevel)
            {
                case 1:
                    MinWordLength = (int)EnumDailyMinWord._DailyLevel1;
                    break;
                case 2:
                    MinWordLength = (int)EnumDailyMinWord._DailyLevel2;
                    break;
                case 3:
                    MinWordLength = (int)EnumDailyMinWord._DailyLevel3;
                    break;
                case 4:
                    MinWordLength = (int)EnumDailyMinWord._DailyLevel4;
                    break;
                case 5:
                    MinWordLength = (int)EnumDailyMinWord._DailyLevel5;
                    break;
            }
            return MinWordLength;
        }

        /// <summary>
        /// Picks a random celebration index from 0 to 9. The animations are switched only on an odd
        /// number of found words or on the winning word, and only the entry at the chosen index is
        /// turned on. If CorrectAnimation has fewer than ten entries, a roll past its end hides
        /// them all.
        /// </summary>
        public void ShowAnimation(bool islast)
        {
            _currentAnim = UnityEngine.Random.Range(0, 10);
            if (_answeredwordList.Count % 2 == 1 || islast)
            {
                for (int i = 0; i < CorrectAnimation.Length; i++)
                {
                    CorrectAnimation[i].SetActive(i == _currentAnim);
                }
            }
        }



        /// <summary>
        /// Handles a newly found word, which the caller has already added to _answeredwordList. It
        /// resets the miss counter, redraws the answer columns and adds the word's points. It then
        /// updates the score label and starts FinishLevel the first time the score meets the
        /// target.
        /// </summary>
        void ShowWordIfBingo(string word)
        {
            _wrongCombo = 0;
            CloseManualPanel();
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceCorrect();
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));
            this.RefreshAnwers(_answeredwordList);
            CurDailyScore += GetLetterScore(word);
            CurScore.text = string.Format("{0}/{1}", CurDailyScore, NecessaryScore());
            // Once the score reaches the level target, the level is finished, once; later words
            // keep adding to the score.
            if (CurDailyScore >= NecessaryScore() && !_hasFinish)
            {
                _hasFinish = true;

                ShowAnimation(true);
                StartCoroutine(FinishLevel());
                
            }
            else
            {
                ShowAnimation(false);
            }
        }

        /// <summary>
        /// Lays out the found words in one or two columns, sorted by length so the longest is last.
        /// An empty list has no last word to size the column, so callers pass at least one word.
        /// Words must be distinct, since each one becomes a dictionary key.
        /// </summary>
        void RefreshAnwers(List<string> wordList)
        {
            // The sort changes the caller's list in place. When _answeredwordList is passed, the
            // found-word list itself ends up in length order.
            wordList.Sort((a, b)=>a.Length - b.Length);
            LeftCol.setEmpty();
            RightCol.setEmpty();
            
            // Up to MaxColWordCount words use only the left column, at the full panel width and
            // sized by the longest word.
            if(wordList.Count <= ConstDefine.MaxColWordCount){
                LeftCol.Set(wordList.Count, wordList[wordList.Count - 1].Length, _wordPanelSize.x, _wordPanelSize.y, true, true, wordList.Count);
                RightCol.Hide();
            }else{
                // With an overflow, the left column's last entry and the list's last entry are the
                // longest words in each column, because the list is sorted.
                int leftcount = wordList[ConstDefine.MaxColWordCount - 1].Length;
                int rightcount = wordList[wordList.Count - 1].Length;
                
                // The panel width minus 40 is split in proportion to those two lengths. For
                // example, a width of 640 with longest words of 5 and 7 letters gives a rate of
                // 600 / 12 = 50, so the columns are 250 and 350 wide.
                float rate = (_wordPanelSize.x - 40) / (leftcount + rightcount);
                LeftCol.Set(ConstDefine.MaxColWordCount, leftcount, rate*leftcount, _wordPanelSize.y, true, false, ConstDefine.MaxColWordCount);
                RightCol.Set(wordList.Count - ConstDefine.MaxColWordCount, rightcount, rate*rightcount, _wordPanelSize.y, false, false, wordList.Count - ConstDefine.MaxColWordCount);
                RightCol.Show();
            }
            
            _allLevelWordList.Clear();
            _dicLevelWord.Clear();
            // The first MaxColWordCount words fill the left column's cells in order. The rest
            // continue in the right column starting from its cell 0.
            for(int i = 0; i < Mathf.Min(ConstDefine.MaxColWordCount, wordList.Count); i++){
                string word = wordList[i];
                
                UIWord animWord = LeftCol.WordList[i];
                _allLevelWordList.Add(animWord);
                animWord.Set(word);
                animWord.ShowAll();
                _dicLevelWord.Add(word, animWord);
            }
            for(int i = ConstDefine.MaxColWordCount; i < wordList.Count; i++){
                
                int idx = i - ConstDefine.MaxColWordCount;
                string word = wordList[i];
                
                UIWord animWord = RightCol.WordList[idx];
                _allLevelWordList.Add(animWord);
                animWord.Set(word);
                animWord.ShowAll();
                _dicLevelWord.Add(word, animWord);
            }
        }

        public void OpenSettingPanel()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UISetting", EnumPanelType._gamePanel);
        }


        #region RandomChangeCharPosition
        /// <summary>
        /// Gives every letter button a new random slot, different from its current one, and records
        /// the slot in TempCharPanel and _dicRotateTargetPos. It then hands the new positions to
        /// the line renderer.
        /// </summary>
        public void RandomChangeCharPosition()
        {
            _dicRotateTargetPos.Clear();
            List<int> ChangeOrder = new List<int>();
            Dictionary<GameObject, int> TempCharPanel = new Dictionary<GameObject, int>();
            System.Random random = new System.Random();
            foreach (KeyValuePair<int, GameObject> char1 in _dicCharInGame)
            {
                // Once all but one slot are taken, the last button gets the one free slot even if
                // it is its current slot. Without this, the retry loop below could spin forever
                // when the only slot left is the button's own.
                if (ChangeOrder.Count == (MaxCharCount - 1))
                {
                    for (int i = 0; i < MaxCharCount; i++)
                    {
                        if (!ChangeOrder.Contains(i))
                        {
                            ChangeOrder.Add(i);
                            TempCharPanel.Add(char1.Value, i);
                            _dicRotateTargetPos.Add(i, _charTransfor[i].transform);
                            break;
                        }
                    }

                    break;
                }

                // The loop retries until it draws a slot that is neither taken nor the button's
                // current one. Order always ends in the range 0 to MaxCharCount - 1, so it is
                // stored every time.
                int Order = 10;
                do
                {
                    Order = random.Next(0, MaxCharCount);
                } while (Order == _dicCharInPanel[char1.Value] || ChangeOrder.Contains(Order));
                if (Order != 10)
                {
                    ChangeOrder.Add(Order);
                    TempCharPanel.Add(char1.Value, Order);
                    _dicRotateTargetPos.Add(Order, _charTransfor[Order].transform);
                }

            }
            // The new mapping replaces the old one only after every button is placed, so the retry
            // loop above compares against the old slots throughout.
            _dicCharInPanel = TempCharPanel;
            gameObject.GetComponent<LineRenderControler>().InitButtonPosList();
        }
        #endregion


        #region Prompt
        /// <summary>
        /// Spends coins on a hint. The hint reveals one letter of the first unfinished word shown,
        /// or, if every shown word is finished, adds the next unlisted level word as a hidden entry
        /// and reveals one of its letters.
        /// </summary>
        public void Prompt()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("ClickHitsInDaily");
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            // The price is taken before any hint is given. With too few coins, the player gets a
            // message and the shop opens three seconds later.
            if (AppMain.Instance.UserData.Money >= (int)EnumGoldChange._prompt)
            {
                AppMain.Instance.UserData.Money -= (int)EnumGoldChange._prompt;
                bool hasOpen = false;
                // The cells are in shortest-first order, so the hint goes to the shortest word
                // that is not yet complete.
                for(int i = 0; i < _allLevelWordList.Count; i++){
                    UIWord word = _allLevelWordList[i];
                    if(!word.Successs){
                        word.Show();
                        CloseManualPanel();
                        word.TipOne();
                        hasOpen = true;
                        // If this reveal completes the word, it is counted exactly as if the
                        // player had spelled it, including score and level completion.
                        if(word.Successs){
                            _answeredwordList.Add(word.Word);
                            ShowWordIfBingo(word.Word);
                        }
                        break;
                    }else if(hasOpen){
                        break;
                    }
                }
                // Runs when all shown words are solved. It picks the first word in _wordList that
                // has no cell yet.
                if(!hasOpen){
                    string nWord = null;
                    for(int i = 0; i < _wordList.Count; i++){
                        if(!_dicLevelWord.ContainsKey(_wordList[i])){
                            nWord = _wordList[i];
                            break;
                        }
                    }
                    CloseManualPanel();
                    // The columns are rebuilt from a copy that includes the new word, so the word
                    // gets a cell without being marked as answered. The later HideAll blanks it
                    // before one letter is revealed.
                    List<string> wordList = new List<string>(_answeredwordList);
                    wordList.Add(nWord);
                    RefreshAnwers(wordList);
                    _dicLevelWord[nWord].HideAll();
                    _dicLevelWord[nWord].TipOne();
                }
            }
            else
            {
                ShowInfo("No enough coins!");
                StartCoroutine(OpenMark());
            }
        }

        /// <summary>
        /// Opens the shop three seconds after the "not enough coins" message, which matches the
        /// message's fade time.
        /// </summary>
        IEnumerator OpenMark()
        {
            yield return new WaitForSeconds(3);
            UIManager.Instance.OpenUI("Mark",null);
        }
        #endregion
        #region touch and show line
        /// <summary>
        /// While a drag is in progress, the preview panel stays visible. The selection is judged on
        /// the first frame the left mouse button or touch is no longer held.
        /// </summary>
        void Update()
        {
            if (CurrentChar.Count != 0)
            {
                UICenterPanel.gameObject.SetActive(true);
                if (!Input.GetMouseButton(0))
                {
                    OnRaise();
                }
            }
        }

        /// <summary>
        /// Rebuilds the preview of the letters selected so far. It removes the old preview children
        /// and spawns one Char object per letter.
        /// </summary>
        public void ShowTheStack()
        {
            UICenterPanel.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            for (int i = 0; i < UICenterPanel.transform.childCount; i++)
            {
                GameObject.Destroy(UICenterPanel.transform.GetChild(i).gameObject);
            }
            // Stack.ToArray lists the newest selection first, so the string is reversed afterwards
            // to read in the order the letters were dragged.
            int[] charOut = CurrentChar.ToArray();
            string displayResult = string.Empty;
            foreach (var item in charOut)
            {
                displayResult += _lettersDisplay.Substring(item, 1);
            }
            char[] outCharArray = displayResult.ToCharArray();
            Array.Reverse(outCharArray);
            displayResult = new string(outCharArray);
            foreach (char c in displayResult)
            {
                GameObject go = GameObject.Instantiate(Char);
                Transform nwordTransform = go.transform;
                CommonTools.SetParent(nwordTransform, UICenterPanel.transform);
                nwordTransform.localPosition = new Vector3(go.GetComponent<RectTransform>().localPosition.x, go.GetComponent<RectTransform>().localPosition.y, 0);
                go.GetComponent<UIChar>().Set(c);
            }
        }
        #endregion
        #endregion

        #region unity API
        /// <summary>
        /// One-time setup: it shows the hint price and the zero score against the target, wires
        /// every button, and subscribes to gold and theme changes. The word panel size is cached
        /// here because RefreshAnwers later divides that width between the columns.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            PromptPrice.text = ((int)EnumGoldChange._prompt).ToString();
            CurDailyLevel = AppMain.Instance._CurDailyLvel;
            CurScore.text = string.Format("0/{0}", NecessaryScore());
            SolitaireUserData.onGoldChange += OnGoldChange;
            SolitaireUserData.onThemeChange += SetTheme;
            Gold.text = AppMain.Instance.UserData.Money.ToString();
            ChangeBtn.onClick.AddListener(Rotate);
            PromptBtn.onClick.AddListener(Prompt);
            SettingBtn.onClick.AddListener(OpenSettingPanel);
            AskFriendBtn.onClick.AddListener(OnAskFriend);
            MoneyBtn.onClick.AddListener(OnMoneyBtn);
            ShowVedio.onClick.AddListener(OnShowVedio);
            GotoNextLevel.onClick.AddListener(OnContinueNextLevelClick);
            ContinueNextChapter.onClick.AddListener(OnContinueNextChapter);
            TaptoOpenPacket.onClick.AddListener(OpenPacket);
            DoubleUpBtn.onClick.AddListener(OnDoubleUpClick);
            _wordPanelSize = WordPanel.rect.size;
        }



        /// <summary>
        /// Removes the two static event handlers added in OnCreated.
        /// </summary>
        private void OnDisable()
        {
            SolitaireUserData.onGoldChange -= OnGoldChange;
            SolitaireUserData.onThemeChange -= SetTheme;
        }

        void BeginGame()
        {
            var TempPos = BeginPrefab1.transform.position;
            BeginPrefab1.transform.DOMove(BeginPrefab2.transform.position, 2f);
            BeginPrefab2.transform.DOMove(TempPos, 2f);
        }

        /// <summary>
        /// Runs each time the panel opens. It resets the fading info panel, plays the opening mask
        /// and rebuilds the board only on the first open. It then hides the result panels, checks
        /// the star milestones and reapplies the theme.
        /// </summary>
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            Level.text = string.Format("Daily{0}", AppMain.Instance._CurDailyLvel);
            InfoPanel.color = new Color(156, 156, 156, 0f);
            GameInfo.color = new Color(255, 255, 255, 0);
            UICenterPanel.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            OnOpenAni();
            if (!_hasOpen)
            {
                // The order matters. MaxCharCount must be set before InitPanel picks the slot
                // array, StartDaily must fill _wordListLevel before CreatGameListByDicLevel reads
                // it, and InitPanel must run before the buttons are placed on its slots.
                MaxCharCount = AppMain.Instance._CurDailyLevelData.SortLetter.Count;
                gameObject.GetComponent<LineRenderControler>().GameMode = EnumGameMode._dailyMode;
                StartDaily();
                InitPanel();
                CreatGameListByDicLevel();
            }
            _hasOpen = true;

            LevelClear.gameObject.SetActive(false);
            ChperGameObject.gameObject.SetActive(false);

            // Opens the star collection screen at exactly 30 or 60 stars, and at every open once
            // the total reaches 90.
            if (AppMain.Instance.UserData.DailyGetStar == 30 || AppMain.Instance.UserData.DailyGetStar == 60 || AppMain.Instance.UserData.DailyGetStar >= 90)
            {
                UIManager.Instance.OpenUI("ColltionStar", null);
            }
            SetTheme();
            InfoPanel.gameObject.SetActive(true);
        }


        /// <summary>
        /// Selects the dial slot transforms for 3 to 7 letters. Any other count leaves
        /// _charTransfor unchanged.
        /// </summary>
        void InitPanel()
        {
            switch (MaxCharCount)
            {
                case 3:
                    _charTransfor = OptionalCharPanel.gameObject.GetComponent<UISpellPanel>().Char3;
                    break;
                case 4:
                    _charTransfor = OptionalCharPanel.gameObject.GetComponent<UISpellPanel>().Char4;

                    break;
                case 5:
                    _charTransfor = OptionalCharPanel.gameObject.GetComponent<UISpellPanel>().Char5;

                    break;
                case 6:
                    _charTransfor = OptionalCharPanel.gameObject.GetComponent<UISpellPanel>().Char6;

                    break;
                case 7:
                    _charTransfor = OptionalCharPanel.gameObject.GetComponent<UISpellPanel>().Char7;

                    break;
            }
        }
        /// <summary>
        /// 圆形转盘上单个字符
        /// </summary>
        /// <param name="letterStr"></param>
        void DisplayLetters(string letterStr)
        {
            // Button i shows letter i. It is keyed by i in _dicCharInGame, starts in slot i and
            // reports i as its CharIndex, so CurrentChar entries index both the letter string and
            // the buttons.
            _dicCharInGame.Clear();
            _dicCharInPanel.Clear();

            for (int i = 0; i < letterStr.Length; i++)
            {
                GameObject go = GameObject.Instantiate(CharBtn);
                go.GetComponent<UIButton>().CharIndex = i;
                go.GetComponent<ButtonInfo>().Pos = i + 1;
                // Each button is registered with the line renderer, and both pointer-enter and
                // pointer-down call CharOnEnter, so a drag can both start on a letter and pass
                // over letters.
                gameObject.GetComponent<LineRenderControler>().Buttons.Add(go.GetComponent<Button>());
                EventTriggerListener.Get(go.GetComponent<Button>().gameObject).onEnter += CharOnEnter;
                EventTriggerListener.Get(go.GetComponent<Button>().gameObject).onDown += CharOnEnter;
                go.GetComponent<UIButton>().Set(letterStr[i]);
                go.transform.SetParent(OptionalCharPanel.transform);
                _dicCharInGame.Add(i, go);
                go.GetComponent<RectTransform>().position = _charTransfor[i].transform.position;
                _dicCharInPanel.Add(go, i);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            }
            gameObject.GetComponent<LineRenderControler>().InitButtonPosList();
        }

        /// <summary>
        /// 抬手
        /// </summary>
        void OnRaise()
        {
            foreach (KeyValuePair<int, GameObject> item in _dicCharInGame)
            {
                item.Value.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
            }
            string display = string.Empty;
            // The stack holds the newest letter first, so the built string is reversed. For
            // example, letters "CAT" dragged as indices 1, 0, 2 give ToArray [2, 0, 1], which
            // reads "TCA" and reverses to "ACT".
            int[] charOut = CurrentChar.ToArray();
            foreach (var item in charOut)
            {
                display += _lettersDisplay[item];
            }
            char[] outCharArray = display.ToCharArray();
            Array.Reverse(outCharArray);
            display = new string(outCharArray);
            // A level word already found counts as a repeat. A new one is recorded before
            // ShowWordIfBingo runs, so RefreshAnwers already includes it.
            if (_wordList.Contains(display))
            {
                if (_answeredwordList.Contains(display))
                {
                    AnswerRepetition();
                }
                else
                {
                    _answeredwordList.Add(display);
                    ShowWordIfBingo(display);
                }
            }
            else
            {
                AnswerWrong();
            }
            // Clearing the stack ends the drag, so Update stops calling OnRaise until a new
            // selection begins.
            CurrentChar.Clear();
        }

        /// <summary>
        /// Extends or trims the current drag when the pointer reaches a letter while the button is
        /// held. A new letter is pushed and enlarged. Returning to the letter just before the top
        /// undoes the last step.
        /// </summary>
        void CharOnEnter(GameObject go)
        {
            UICenterPanel.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
            if (Input.GetMouseButton(0))
            {
                // 100 marks that there is no previous letter. With two or more selected, lastChar
                // becomes the second entry from the top, read by popping and pushing back the top.
                int lastChar = 100;
                if (CurrentChar.Count >= 2)
                {
                    int curChar = CurrentChar.Peek();
                    CurrentChar.Pop();
                    lastChar = CurrentChar.Peek();
                    CurrentChar.Push(curChar);
                }
                int charIndex = 0;
                if (go.GetComponent<UIButton>() != null)
                {
                    charIndex = go.GetComponent<UIButton>().CharIndex;
                    // Letters already in the selection are not added again. Only the previous
                    // letter acts as a step back: with indices 0, 2, 3 selected, entering 2
                    // removes 3, while entering 0 does nothing.
                    if (!CurrentChar.Contains(charIndex))
                    {
                        CurrentChar.Push(charIndex);
                        go.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);
                    }
                    else if (charIndex == lastChar && lastChar != 100)
                    {
                        // Stepping back from two letters to one also clears the recorded line
                        // points.
                        if (CurrentChar.Count == 2)
                        {
                            gameObject.GetComponent<LineRenderControler>().ClearPosIdxs();
                        }
                        _dicCharInGame[CurrentChar.Peek()].transform.DOScale(new Vector3(1, 1, 1), 0.5f);

                        CurrentChar.Pop();
                    }
                }
            }
            // The preview is redrawn on every enter or down event, even when the selection did not
            // change.
            ShowTheStack();
        }
        /// <summary>
        /// create index array wordList base index level
        /// </summary>
        void CreatGameListByDicLevel()
        {
            // The letter string and the word list both come from the data set by StartDaily. The
            // list is copied entry by entry into _wordList, which OnRaise checks against.
            _lettersDisplay = _wordListLevel.SortLetter;
            _wordListPre = _wordListLevel.SortCommonList();
            _wordList.Clear();
            foreach (string str in _wordListPre)
            {
                _wordList.Add(str);
            }
            DisplayLetters(_lettersDisplay);

        }


        /// <summary>
        /// Builds one letter tile under a word row. It loads the letter's sprite from the Resources
        /// folder for the current theme, with a path made of the theme number and the character,
        /// and starts with the image disabled.
        /// </summary>
        void CreatCharInWord(char singleChar, Transform wordRect)
        {
            GameObject go = GameObject.Instantiate(Char);
            string spritePath = string.Format("Sprites/Letter" + AppMain.Instance.UserData.Theme.ToString() + "/{0}", singleChar);
            Sprite loadTemp = Resources.Load<Sprite>(spritePath);
            go.GetComponent<UIChar>().Set(singleChar);
            go.transform.parent = wordRect.transform;
            go.GetComponent<RectTransform>().localPosition = new Vector3(go.GetComponent<RectTransform>().localPosition.x, go.GetComponent<RectTransform>().localPosition.y, 0f);
            go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            go.transform.GetChild(0).GetComponent<Image>().sprite = loadTemp;
            go.transform.GetChild(0).GetComponentInChildren<Image>().enabled = false;
        }


        protected override void OnClose()
        {
            base.OnClose();
            Debug.LogFormat("{0} closed", UIName);
        }



        void OnQuickGameBtn()
        {
            Debug.Log("On click quick game btn");
        }



        /// <summary>
        /// Asks for a rewarded video. Coins and the hidden button follow only if
        /// HandleShowResultFreeHits receives a finished result.
        /// </summary>
        void OnShowVedio()
        {
            UnityAdVideo.Instance.ShowRewardedAdMark(HandleShowResultFreeHits);
            Firebase.Analytics.FirebaseAnalytics.LogEvent("ClickVedioInDaily");
        }


        void OnShowInter()
        {
            GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
        }
        void OnAskFriend()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("ClickAsKFriendInDaily");
            ScreenShotSare();
        }
        public void ScreenShotSare()
        {
            StartCoroutine(TestAndScreenShot());
        }

        /// <summary>
        /// Captures the screen, writes it as a PNG to the app's persistent data folder, hands it to
        /// the Android side to save, and then shares it. It waits one frame between the steps.
        /// </summary>
        IEnumerator TestAndScreenShot()
        {
            // ReadPixels must run after the frame is rendered, so the capture waits for the end of
            // the frame.
            yield return new WaitForEndOfFrame();
            screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
            Debug.Log("takescreenshot");
            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            UIManager.Instance.OpenUI("UIMaskImage", null);
            tex.Apply();
            byte[] screenshot = tex.EncodeToPNG();
            tex.Compress(false);
            Destroy(tex);
            // The file is written before ScreenShotSave runs, because the Android method receives
            // this path.
            System.IO.File.WriteAllBytes(screenShotPath, screenshot);
            yield return null;
            ScreenShotSave();
            yield return null;
            Share();
        }

        /// <summary>
        /// Calls a static Java method with the file path and keeps the string it returns in UrlPath
        /// for Share. Any exception is logged, and UrlPath then keeps its previous value.
        /// </summary>
        void ScreenShotSave()
        {
            Debug.Log("screenshotsave");
            try
            {
                AndroidJavaClass activityClass = new AndroidJavaClass("com.dalnofen.words.connect.MainActivity");
                Debug.LogWarning("screenShot in android");
                if (activityClass != null)
                {
                    Debug.LogWarning("testActivityClass note null");
                    object[] parameters = new object[1] { screenShotPath };
                    UrlPath = activityClass.CallStatic<string>("SaveImageToGallery", parameters);
                    Debug.Log(UrlPath + "000000");
                }
                Debug.Log("savefinish");
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Calls the current Android activity's share method with the saved image path and the
        /// share title. It runs outside any try block, unlike the save step.
        /// </summary>
        void Share()
        {
            Debug.Log("share");
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("shareBySms", UrlPath, Title);
            Debug.Log("sharefinish");
        }

        void  OnMoneyBtn()
        {
            UIManager.Instance.OpenUI("Mark", null);
        }
        void OnOpenAni()
        {

            StartCoroutine(ChangeOpenMask());
            
        }

        /// <summary>
        /// Shows an interstitial ad, then opens the between-levels screen at once unless the last
        /// daily level was the one played.
        /// </summary>
        public void OnContinueNextLevelClick()
        {
          GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
        StartCoroutine(WaitAnDestory(0));

        }

        /// <summary>
        /// Animates the shader's circle radius from 1 down past 0 in steps of 0.04, holds for 0.7
        /// s, then back up past 1 in steps of 0.05. Each step waits at least 0.01 s, and the mask
        /// object is hidden at the end.
        /// </summary>
        IEnumerator ChangeOpenMask()
        {
            RectTran.gameObject.SetActive(true);
            float CircleRediusRatio = 1;
            yield return null;
            while (CircleRediusRatio >= 0)
            {
                CircleRediusRatio -= 0.04f;
                CmMaterial.SetFloat("_CircleRadiusRatio", CircleRediusRatio);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.7f);

            while (CircleRediusRatio < 1)
            {
                CircleRediusRatio += 0.05f;
                CmMaterial.SetFloat("_CircleRadiusRatio", CircleRediusRatio);
                yield return new WaitForSeconds(0.01f);
            }

            RectTran.gameObject.SetActive(false);
        }

        public void OnContinueNextChapter()
        {
            StartCoroutine(WaitForEnd());
        }

        /// <summary>
        /// After half a second it returns to the daily menu and pays the chapter coins collected in
        /// _getMoney. It then plays the coin animation and destroys this panel.
        /// </summary>
        IEnumerator WaitForEnd()
        {
            yield return new WaitForSeconds(0.5f);
            UIManager.Instance.OpenUI("DailyChanglleMenu", null);
            AppMain.Instance.UserData.Money += _getMoney;
            MoneyMove._instance.FlyCoins();
            UIManager.Instance.DestoryUI("UICtrlDaily");
        }

        /// <summary>
        /// Shows the opened package with the base chapter reward R and adds R to the pending coins.
        /// </summary>
        public void OpenPacket()
        {
            ChapterPackageOpened.SetActive(true);
            ChapterPackagePreOpen.SetActive(false);
            ChapterReward.text = string.Format("+ {0}", (int)EnumGoldChange._finishDailyLevel);
            _getMoney += (int)EnumGoldChange._finishDailyLevel;
            
        }

       /// <summary>
       /// Offers a rewarded video, and the doubled chapter reward is granted only from
       /// HandleShowResult.
       /// </summary>
       public  void OnDoubleUpClick()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("ClickDoubleUpInDaily");
            UnityAdVideo.Instance.ShowRewardindaily(HandleShowResult);

        }

        /// <summary>
        /// Only a finished video pays out. A skipped or failed video leaves the reward unchanged.
        /// </summary>
        private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    //reward player
                    OnDoubleUpBtnGetGold();
                    
                    break;
                case UnityEngine.Advertisements.ShowResult.Skipped:

                    break;
                case UnityEngine.Advertisements.ShowResult.Failed:

                    break;
            }


        }

        /// <summary>
        /// A finished video gives the free-coin reward once: it records the view in user data and
        /// on this panel, hides the video button and its backgrounds, and adds the coins.
        /// </summary>
        private void HandleShowResultFreeHits(UnityEngine.Advertisements.ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    //reward player
                    AppMain.Instance.UserData.HaveHitsWatchVedio = true;
                    _haveWatchVedio = true;
                    ShowVedio.gameObject.SetActive(false);
                    foreach (GameObject item in BgVedioGroup)
                    {
                        item.SetActive(false);
                    }

                    AppMain.Instance.UserData.Money += ConstField.UnityVedioCoins;

                    break;
                case UnityEngine.Advertisements.ShowResult.Skipped:

                    break;
                case UnityEngine.Advertisements.ShowResult.Failed:

                    break;
            }


        }

        /// <summary>
        /// Adds a second R to the pending coins, so after OpenPacket the total is 2R and the label
        /// reads "+ 2R". It then hides the button so it cannot be used again.
        /// </summary>
        public void OnDoubleUpBtnGetGold()
        {
            ChapterReward.text = string.Format("+ {0}", (int)EnumGoldChange._finishDailyLevel + (int)EnumGoldChange._finishDailyLevel);
            _getMoney += (int)EnumGoldChange._finishDailyLevel;
            DoubleUpBtn.gameObject.SetActive(false);
            // Moves the continue button up 350 units into the space left by the hidden double-up
            // button.
            ContinueNextChapter.transform.localPosition += Vector3.up * 350;
        }
        #endregion
    }
}
