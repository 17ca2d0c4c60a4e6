/*
 * Runs one level of a letter-linking word game: it loads a level's letters, target words and bonus
 * words, places one button per letter on a ring of slots, and fills left, right and bottom word
 * columns. While the pointer is held, CharOnEnter pushes letter indices onto CurrentChar. When the
 * pointer is released, Update calls OnRaise, which reads the stack as a word, routes it to the
 * target-word, bonus, repeat or wrong-answer handlers, and then clears the stack. OnOpen must run
 * first, because it sets MaxCharCount, picks the slot array in InitPanel and only then builds the
 * buttons and columns. Once every target word is found, FinishLevel updates saved progress,
 * shuffles the letters and shows a level or chapter clear panel whose buttons lead on to the
 * interval screen. The same component also sells hints for coins and shares a screenshot through
 * Android native calls.
 */
using Facebook.Unity;
using Firebase.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

namespace SolitaireGame
{
    public class UICtrlGame : UICtrlBase
    {
        public TipPanelCtrl TipPanel;
        /// <summary>
        /// Letter count of the current level, which OnOpen overwrites from SortLetter;
        /// RandomChangeCharPosition uses it as the range of slot indices, and InitPanel only has
        /// slot arrays for 3 to 7.
        /// </summary>
        public int MaxCharCount = 4;

        public GameObject CharBtn;
        public GameObject Char;
        public GameObject Word;
        public GameObject UIAwardChar;
        public GameObject BonusEffect;
        public GameObject GoldPrefab;
        public GameObject ChapterClear;
        public GameObject LevelClear;
        public GameObject ChapterPackageOpened;
        public GameObject ChapterPackagePreOpen;

        public GameObject[] CorrectAnimation;
        public Button GotoNextLevel;
        public Button TaptoOpenPacket;
        public Button ContinueNextChapter;
        public Button PromptBtn;
        public Button ChangeBtn;
        public Button SettingBtn;
        public Button BonusPrize;
        public Button VedioBtn;
        public Button DoubleUpBtn;
        public Button AskFriendBtn;
        public Button MoneyBtn;

        public RectTransform WordPanel;
        public RectTransform UICenterPanel;
        public RectTransform OptionalCharPanel;
        public RectTransform RotateCenter;
        public RectTransform GoldPosition;

        public Dictionary<int, List<List<string>>> _dicGame = new Dictionary<int, List<List<string>>>();
        /// <summary>
        /// Indices into _lettersDisplay in the order the player selected them, so the top is the
        /// latest letter; ToArray returns top first, which is why readers reverse the built string.
        /// </summary>
        public Stack<int> CurrentChar = new Stack<int>();

        public Text GameInfo;
        public Text PromptPrice;

        public Image InfoPanel;

        public UnityEngine.Vector3 MousePoint = new Vector3();
        public Text Gold;
        public Text Level;
        public Text ChapterReward;

        public Text ShowStack;
        public GameObject FireWork;
        public Button ScoreBtn;

        private int _currentAnim;
        public int CurLevel=0;

        /// <summary>
        /// The same name appears in the open and close log lines.
        /// </summary>
        public override string UIName
        {
            get { return "QuickGame"; }
        }

        public override int Depth
        {
            get { return 2; }
        }

        /// <summary>
        /// Handles SolitaireUserData.onThemeChange and also runs at the end of OnOpen. It refreshes
        /// the background through ChangeTheme and keeps that background's video button hidden once
        /// a video was watched. It hides every full-bonus marker, and only after the opening wipe
        /// has finished does it pick the marker matching the theme index and show it when Bonus
        /// equals _bonusMaxCount exactly.
        /// </summary>
        public void SetTheme()
        {

            for (int i = 0; i < BG.Length; i++)
            {
                gameObject.GetComponent<ChangeTheme>().ChangeThemeBg();
                gameObject.GetComponent<ChangeTheme>().curBg.GetComponent<bgPanel>().VedioBtn.SetActive(!_haveWatchVedio);
            }
            foreach (GameObject FullBonusInGroup in FullBonusGroup)
            {
                FullBonusInGroup.SetActive(false);
            }
            if (HaveFinishOpen)
            {
                for (int i = 0; i < FullBonusGroup.Length; i++)
                {
                    if (i == AppMain.Instance.UserData.Theme)
                    {
                        FullBonus = FullBonusGroup[i];
                    }
                }
                FullBonus.SetActive(AppMain.Instance.UserData.Bonus == (int)EnumCommonModeRules._bonusMaxCount);
            }
        }
        public bool _wetherDoubleUp = false;
        /// <summary>
        /// Set by OpenPacket and cleared by OnDoubleUpBtnGetGold, so the double-up ad can only be
        /// requested after the packet is opened and not again once doubling has been applied.
        /// </summary>
        public bool _isOpenPackget;
        public GameObject FullBonus;
        public GameObject[] FullBonusGroup;

        public UIWordCol LeftCol;
        public UIWordCol RightCol;
        public UIWordCol BottomCol;

        private UnityEngine.Vector2 _wordPanelSize;

        /// <summary>
        /// Set by HaveWatchVedio; OnVedioBtn and SetTheme read it to stop offering the rewarded
        /// video a second time.
        /// </summary>
        public bool _haveWatchVedio = false;
        /// <summary>
        /// Consecutive wrong attempts. Finding a target or bonus word resets it to 0, and
        /// AnswerWrong resets it after the third miss in a row.
        /// </summary>
        private int _wrongCombo = 0;
        public RectTransform RectTran;
        public Material CmMaterial;
        public GameObject[] BG;
        /// <summary>
        /// Set only by FinishLevel when the level just played was the player's furthest level; it
        /// decides between the chapter packet and the plain level clear, and gates the rate and
        /// remove-ad prompts.
        /// </summary>
        private bool _curChapter = false;
        /// <summary>
        /// Set by OnDoubleUpBtnGetGold; OnContinueNextChapter then pays 40 coins instead of the
        /// _finishChapter amount.
        /// </summary>
        private bool _isDoubleUp = false;
        private bool _isAward;

        public ControlMainPanel ConMainPanel;

        /// <summary>
        /// Becomes true at the end of ChangeOpenMask; until then SetTheme leaves FullBonus alone.
        /// </summary>
        private bool HaveFinishOpen;

        /// <summary>
        /// Target words from SortCommonList. ShowWordIfBingo pays the award coins for the last
        /// entry, and the level is complete when _answeredwordList reaches the same count.
        /// </summary>
        public List<string> _wordList = new List<string>();
        public List<string> _BonusList = new List<string>();

        public void OnDoubleUpClick()
        {
            FirebaseAnalytics.LogEvent("ClickDoubleUpInGame");
            if (_isOpenPackget)
            {
                UnityAdVideo.Instance.ShowRewardedAdInGame();
            }
        }

        private LevelData _wordListLevel = new LevelData();
        private List<string> _answeredwordList = new List<string>();
        private List<string> _answeredBonus = new List<string>();

        /// <summary>
        /// Maps each letter index, as used in CurrentChar, to its button; the key never changes
        /// after DisplayLetters.
        /// </summary>
        public Dictionary<int, GameObject> _dicCharInGame = new Dictionary<int, GameObject>();
        /// <summary>
        /// Maps each button to the slot it currently sits in; RandomChangeCharPosition replaces the
        /// whole map on each shuffle.
        /// </summary>
        private Dictionary<GameObject, int> _dicCharInPanel = new Dictionary<GameObject, int>();
        /// <summary>
        /// Maps a slot index to that slot's transform and is rebuilt by RandomChangeCharPosition;
        /// the shuffle tween reads it when its first move completes.
        /// </summary>
        private Dictionary<int, Transform> _dicRotateTargetPos = new Dictionary<int, Transform>();
        private string _lettersDisplay;

        private HandleDictionary _handle;

        /// <summary>
        /// Word text to its UIWord, used to reveal a found word; Add throws if a level repeats a
        /// word.
        /// </summary>
        private Dictionary<string, UIWord> _dicLevelWord = new Dictionary<string, UIWord>();
        /// <summary>
        /// UIWords in left-column, right-column, bottom-column order; Prompt hints the first
        /// unsolved one in this order, and the award star goes on the last one.
        /// </summary>
        private List<UIWord> _allLevelWordList = new List<UIWord>();

        /// <summary>
        /// CurLevel is still the level just played here, because WaitSecondForEndingPanel only
        /// advanced AppMain.Instance.CurLevel. For example, level 1 shows the Facebook interstitial
        /// and skips the other one since 1 % 5 == 1; level 2 shows the Google one; levels 6 and 11
        /// skip it.
        /// </summary>
        public void OnContinueNextLevelClick()
        {
            if (CurLevel == 1)
            {
                FBInterstitialAdOpen.Intance.ShowInterstitial();
            }

            if (CurLevel%5!=1)
            {
                GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
                StartCoroutine(WaitAnDestory(0));
            }
            else
            {
                StartCoroutine(WaitAnDestory(0));
            }
        }

        /// <summary>
        /// Pays the chapter reward, 40 coins if doubled or the _finishChapter amount otherwise, and
        /// waits 1.5 s so the coin flight plays before the interval screen opens.
        /// </summary>
        public void OnContinueNextChapter()
        {
            MoneyMove._instance.FlyCoins();

            if (_isDoubleUp)
            {
                AppMain.Instance.UserData.Money += 40;
            }
            else
            {
                AppMain.Instance.UserData.Money += (int)EnumGoldChange._finishChapter;
            }

            StartCoroutine(WaitAnDestory(1.5f));
        }

        /// <summary>
        /// Shuffles the letters as a finishing flourish, then shows the clear panel 2 s later,
        /// after the 0.8 s spin and the follow-up moves have ended.
        /// </summary>
        public void PassLevelAnim()
        {
            Rotate();
            StartCoroutine(WaitSecondForEndingPanel(2f));
        }

        /// <summary>
        /// After the delay it may open the rate prompt or the remove-ad tip, and it always opens
        /// GameInterval. When _curChapter is true, FinishLevel has already raised UserData.Level,
        /// so Level 6 here means level 5 was just completed for the first time.
        /// </summary>
        private IEnumerator WaitAnDestory(float second)
        {
            yield return new WaitForSeconds(second);
            if (!AppMain.Instance.UserData.isRateUs)
            { 
                if (AppMain.Instance.UserData.Level == 6 && _curChapter)
                {
                    UIManager.Instance.OpenUI("UICtrlRateus", OpenRate.Auto);
                }
                else if (AppMain.Instance.UserData.openAppNum > 1)
                {
                    if (AppMain.Instance.UserData.Level == 31 || AppMain.Instance.UserData.Level == 101)
                    {
                        UIManager.Instance.OpenUI("UICtrlRateus", OpenRate.Auto);
                    }
                }
            }

            // Shown only for first-time completions, on the checks where UserData.Level reads 12,
            // 37 or 77.
            if (AppMain.Instance.UserData.isShowAd && _curChapter)
            {
                if (AppMain.Instance.UserData.Level == 12 || AppMain.Instance.UserData.Level == 37 || AppMain.Instance.UserData.Level == 77)
                {
                    UIManager.Instance.OpenUI("UITipRemoveAd", null);
                }
            }

            UIManager.Instance.OpenUI("GameInterval", null);
        }

        /// <summary>
        /// Compares CurLevel with the last level of its chapter, levelStart + levelCounts - 1; for
        /// example, start 6 and count 5 give level 10. Only a first-time finish of that last level
        /// shows the unopened chapter packet, and every other case shows LevelClear.
        /// </summary>
        private IEnumerator WaitSecondForEndingPanel(float second)
        {
            yield return new WaitForSeconds(second);
            AppMain.Instance.CurLevel++;
            if (CurLevel == AppMain.Instance.GetLeveltoChapter[CurLevel].levelStart + AppMain.Instance.GetLeveltoChapter[CurLevel].levelCounts - 1)
            {
                if (_curChapter)
                {
                    ChapterClear.SetActive(true);
                    ChapterPackageOpened.SetActive(false);
                    ChapterPackagePreOpen.SetActive(true);
                }
                else
                {
                    LevelClear.gameObject.SetActive(true);
                }
            }
            else
            {
                LevelClear.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Swaps the closed packet for the open one and shows the reward text; setting
        /// _isOpenPackget then enables the double-up ad.
        /// </summary>
        public void OpenPacket()
        {
            ChapterPackageOpened.SetActive(true);
            ChapterPackagePreOpen.SetActive(false);
            if (_curChapter)
            {
                ChapterReward.text = string.Format("+ {0}", (int)EnumGoldChange._finishChapter);
            }
            else
            {
                ChapterReward.text = string.Format("+ 0", 20);
            }

            _isOpenPackget = true;
        }

        /// <summary>
        /// Clears _isOpenPackget so OnDoubleUpClick will not request another ad, records the
        /// doubling for OnContinueNextChapter, hides the double button and raises the continue
        /// button by 350 local units.
        /// </summary>
        public void OnDoubleUpBtnGetGold()
        {
            _isOpenPackget = false;
            ChapterReward.text = string.Format("+ {0}", 40);
            _isDoubleUp = true;

            DoubleUpBtn.gameObject.SetActive(false);

            ContinueNextChapter.transform.localPosition += Vector3.up * 350;
        }

        /// <summary>
        /// RandomChangeCharPosition must run before the tweens start, because the move callbacks
        /// look up the new slot through _dicCharInPanel and _dicRotateTargetPos when the first 0.5
        /// s move to RotateCenter finishes. Each letter also spins 1440 degrees, four full turns,
        /// over 0.8 s and then eases back to 0.
        /// </summary>
        public void Rotate()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            RandomChangeCharPosition();
            foreach (var item in _dicCharInGame)
            {
                item.Value.transform.DOMove(RotateCenter.position, 0.5f).onComplete = delegate
                {
                    item.Value.transform.DOMove(_dicRotateTargetPos[_dicCharInPanel[item.Value]].position, 0.5f);
                };
                item.Value.transform.DORotate(new Vector3(0, 0, 1440), 0.8f, RotateMode.LocalAxisAdd).onComplete = delegate { item.Value.transform.DORotate(new Vector3(0, 0, 0), 0.5f); };
            }
        }

        public void OnGoldChange(int currentGold)
        {
            StartCoroutine(MoneyChange(currentGold));
        }

        /// <summary>
        /// Waits 1 s, parses the shown amount and counts up in five steps 0.1 s apart before
        /// showing the exact value. For example, going from 100 to 150 shows 100, 110, 120, 130,
        /// 140 and then 150.
        /// </summary>
        private IEnumerator MoneyChange(int currentGold)
        {
            yield return new WaitForSeconds(1f);
            float oldMoney = Convert.ToSingle(Gold.text);
            float addMoney = (currentGold - oldMoney) / 5;
            for (int i = 0; i < 5; i++)
            {
                Gold.text = ((int)(oldMoney + addMoney * i)).ToString();
                yield return new WaitForSeconds(0.1f);
            }
            Gold.text = currentGold.ToString();
            yield break;
        }

        /// <summary>
        /// Each call restarts both the panel and the text at full alpha and fades them linearly to
        /// zero over 3 s, so a newer message replaces an older one that is still fading.
        /// </summary>
        public void ShowInfo(string info)
        {
            InfoPanel.color = new Color(0, 0, 0, 1);
            InfoPanel.DOColor(new Color(156, 156, 156, 0), 3f).SetEase(Ease.Linear);
            GameInfo.text = info;
            GameInfo.color = new Color(1, 1, 1, 1);
            GameInfo.DOColor(new Color(1, 1, 1, 0), 3f).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Draws an index from 0 to 9 and activates only the matching CorrectAnimation entry, or
        /// none if the array is shorter. It fires on the first word, on the last word, and at the
        /// midpoint (n + 1) / 2 when that is above 3. For example, 7 words trigger at the 4th
        /// answer, while 6 words give a midpoint of 3, which is not above 3, so no effect plays.
        /// </summary>
        public void ShowAnimation()
        {
            _currentAnim = UnityEngine.Random.Range(0, 10);

            if (_answeredwordList.Count == 1 || _answeredwordList.Count == _allLevelWordList.Count)
            {
                for (int i = 0; i < CorrectAnimation.Length; i++)
                {
                    CorrectAnimation[i].SetActive(i == _currentAnim);
                }
            }
            if (_answeredwordList.Count > 3 && _answeredwordList.Count == (_allLevelWordList.Count + 1) / 2)
            {
                for (int i = 0; i < CorrectAnimation.Length; i++)
                {
                    CorrectAnimation[i].SetActive(i == _currentAnim);
                }
            }

            if (TipPanel.gameObject.activeSelf)
            {
                TipPanel.WinEnd();
            }
        }

        /// <summary>
        /// Turns every correct-answer effect off after the given delay.
        /// </summary>
        private IEnumerator WaitDisableAnimation(float second)
        {
            yield return new WaitForSeconds(second);

            foreach (GameObject anim in CorrectAnimation)
            {
                anim.SetActive(false);
            }
        }

        /// <summary>
        /// Handles SolitaireUserData.onBonusMax by adding the _bonusWord coin amount.
        /// </summary>
        public void BonusMax()
        {
            AppMain.Instance.UserData.Money += (int)EnumGoldChange._bonusWord;
        }

        /// <summary>
        /// Plays the bonus sound, shows the found word in upper case, resets the miss streak,
        /// clears the center word after 0.5 s and increments the saved bonus count. The full-bonus
        /// marker appears only when that count equals _bonusMaxCount exactly.
        /// </summary>
        public void AnswerBonus(string BonusWord)
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceBonus();
            string info = string.Format("You found an extra word：{0}", BonusWord.ToUpper());
            ShowInfo(info);
            _wrongCombo = 0;
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));

            AppMain.Instance.UserData.Bonus++;

            FullBonus.SetActive(AppMain.Instance.UserData.Bonus == (int)EnumCommonModeRules._bonusMaxCount);
            
            BonusEffect.gameObject.SetActive(true);

            BonusEffect.gameObject.GetComponentInChildren<ParticleSystem>().Play();

            GameObject.Instantiate(Word);
        }

        public void AnswerRepetition()
        {
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceWrongWord();

            ShowInfo("You Have Answered this Word！");
        }

        /// <summary>
        /// Tints the center panel red, clears it after 0.5 s and shakes each letter through three
        /// 0.07 s rotations: +25 degrees around the world axis, then to -20, then back to 0. The
        /// third miss in a row also shows the hint message.
        /// </summary>
        public void AnswerWrong()
        {
            _wrongCombo++;
            if (_wrongCombo == 3)
            {
                _wrongCombo = 0;
                ShowInfo("Use “Hints” button to get clues！");
            }
            gameObject.GetComponent<LineRenderControler>().AnwerWrong();
            UICenterPanel.GetComponent<Image>().color = new Color(0.79f, 0.06f, 0.06f, 1f);
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceWrongWord();

            //晃动字母 
            foreach (var item in _dicCharInGame)
            {
                item.Value.transform.DORotate(new Vector3(0, 0, 25f), 0.07f, RotateMode.WorldAxisAdd).onComplete = delegate
                {
                    item.Value.transform.DORotate(new Vector3(0, 0, -20), 0.07f).onComplete = delegate
                    {
                        item.Value.transform.DORotate(new UnityEngine.Vector3(0, 0, 0), 0.07f);
                    };
                };
            }
        }

        /// <summary>
        /// Progress changes only when the level played is the player's furthest one. Reaching the
        /// last level of a chapter also advances Chapter, and Save persists the result before the
        /// finishing animation starts.
        /// </summary>
        public void FinishLevel()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceSuccess();

            if (CurLevel == AppMain.Instance.UserData.Level)
            {
                _curChapter = true;
                if (CurLevel == AppMain.Instance.GetLeveltoChapter[CurLevel].levelStart + AppMain.Instance.GetLeveltoChapter[CurLevel].levelCounts - 1)
                {
                    AppMain.Instance.UserData.Level++;
                    AppMain.Instance.UserData.Chapter++;
                    
                }
                else
                {
                    AppMain.Instance.UserData.Level++;

                    if (CurLevel >= AppMain.Instance.UserData.Level)
                    {
                        AppMain.Instance.UserData.Money += (int)EnumGoldChange._finishLevel;
                    }
                }
                AppMain.Instance.Save();
            }

            PassLevelAnim();
        }

        /// <summary>
        /// Text of the award-starred word, set in RefreshWordPanel; OnRaise flies coins when it is
        /// spelled.
        /// </summary>
        private string StarWord = "";
        /// <summary>
        /// Callers add the word to _answeredwordList first, so ShowAnimation's counts already
        /// include it. ShowAll then reveals the matching column entry.
        /// </summary>
        private void ShowWordIfBingo(string word)
        {
            _wrongCombo = 0;
            if (word == _wordList[_wordList.Count - 1]&&CurLevel>=AppMain.Instance.UserData.Level)
            {
                AppMain.Instance.UserData.Money += (int)EnumGoldChange._awardWord;
            }
            ShowAnimation();
            StartCoroutine(WaitToDisableShowWordPanel(0.5f));
            UIWord uiWord = null;
            if (_dicLevelWord.TryGetValue(word, out uiWord))
            {
                uiWord.ShowAll();
            }
        }

        /// <summary>
        /// Joins the bonus words found this session, each followed by a space (for example "cat dog
        /// "), and passes the result to the UIBonus screen.
        /// </summary>
        public void OpenBonusPanel()
        {
            FullBonus.gameObject.SetActive(false);
            string ans = string.Empty;
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            if (_answeredBonus.Count != 0)
            {

                foreach (string item in _answeredBonus)
                {
                    ans = ans + item + ' ';
                }
            }
            UIManager.Instance.OpenUI("UIBonus", ans);
        }

        public void OpenSettingPanel()
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            UIManager.Instance.OpenUI("UISetting", 0);
        }

        /// <summary>
        /// Gives every letter button a new slot different from its current one and from slots
        /// already taken. Once MaxCharCount - 1 slots are taken, the last button gets the single
        /// free slot, which may be its own. Before that point at least two slots are always free,
        /// so the do-while always finds a valid slot. This assumes _dicCharInGame holds exactly
        /// MaxCharCount buttons.
        /// </summary>
        public void RandomChangeCharPosition()
        {
            _dicRotateTargetPos.Clear();
            List<int> resultList = new List<int>();
            Dictionary<GameObject, int> resultDic = new Dictionary<GameObject, int>();
            System.Random random = new System.Random();
            foreach (var item in _dicCharInGame)
            {
                if (resultList.Count == MaxCharCount - 1)
                {
                    for (int i = 0; i < MaxCharCount; i++)
                    {
                        if (!resultList.Contains(i))
                        {
                            resultList.Add(i);
                            resultDic.Add(item.Value, i);
                            _dicRotateTargetPos.Add(i, _charTransfor[i].transform);
                            break;
                        }
                    }
                    break;
                }
                int nextPosIndex = 10;
                do
                {
                    nextPosIndex = random.Next(0, MaxCharCount);
                }
                while (nextPosIndex == _dicCharInPanel[item.Value] || resultList.Contains(nextPosIndex));

                if (nextPosIndex != 10)
                {
                    resultList.Add(nextPosIndex);
                    resultDic.Add(item.Value, nextPosIndex);
                    _dicRotateTargetPos.Add(nextPosIndex, _charTransfor[nextPosIndex].transform);
                }
            }
            // The new map replaces the old one, and InitButtonPosList runs after it so
            // LineRenderControler works from the shuffled layout.
            _dicCharInPanel = resultDic;
            gameObject.GetComponent<LineRenderControler>().InitButtonPosList();
        }

        /// <summary>
        /// Costs _prompt coins and applies TipOne to the first unsolved word in column order, one
        /// word per click. If that hint completes the word, the word is recorded and revealed, and
        /// completing the last word finishes the level. Without enough coins it shows a message and
        /// opens the Mark screen 3 s later.
        /// </summary>
        public void Prompt()
        {
            FirebaseAnalytics.LogEvent("ClickHitsInGame");
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioManager>().OnceOnBtn();
            if (AppMain.Instance.UserData.Money >= (int)EnumGoldChange._prompt)
            {
                AppMain.Instance.UserData.Money -= (int)EnumGoldChange._prompt;
                var needOpenPromptAssociatedList = false;
                for (int i = 0; i < _allLevelWordList.Count; i++)
                {
                    var levelInfo = _allLevelWordList[i];
                    if (!levelInfo.Successs)
                    {
                        levelInfo.TipOne();
                        needOpenPromptAssociatedList = true;
                        if (levelInfo.Successs)
                        {
                            _answeredwordList.Add(levelInfo.Word);
                            ShowWordIfBingo(levelInfo.Word);
                        }
                        break;
                    }
                    if (needOpenPromptAssociatedList)
                    {
                        break;
                    }
                }

                if (_answeredwordList.Count == _wordList.Count)
                {
                    FinishLevel();
                }
            }
            else
            {
                ShowInfo("No enough coins!");
                StartCoroutine(OpenMark());
            }
        }
        /// <summary>
        /// The 3 s wait matches the ShowInfo fade, so the message finishes before Mark opens.
        /// </summary>
        private IEnumerator OpenMark()
        {
            yield return new WaitForSeconds(3f);
            UIManager.Instance.OpenUI("Mark", null);
        }
        /// <summary>
        /// A selection is in progress whenever the stack is non-empty. OnRaise clears the stack, so
        /// it runs once per release of the primary button.
        /// </summary>
        private void Update()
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
        /// Rebuilds the center word from the stack. Unity's Destroy is deferred to the end of the
        /// frame, so childCount stays stable during the loop. For example, with letters "TAC"
        /// selected as C, T, A, the stack gives [1,0,2], which reads "ATC" and reverses to "CTA".
        /// </summary>
        public void ShowTheStack()
        {
            UICenterPanel.GetComponent<Image>().color = new Color(0, 0, 0,255);
            for (int i = 0; i < UICenterPanel.transform.childCount; i++)
            {
                Destroy(UICenterPanel.transform.GetChild(i).gameObject);
            }
            int[] stackToArray = CurrentChar.ToArray();
            string CenterWord = string.Empty;
            foreach (int item in stackToArray)
            {
                CenterWord += _lettersDisplay.Substring(item, 1);
            }

            char[] charArray = CenterWord.ToCharArray();
            Array.Reverse(charArray);
            CenterWord = new string(charArray);

            foreach (var item in CenterWord)
            {
                GameObject chara = GameObject.Instantiate(Char);
                Transform trans = chara.transform;
                CommonTools.SetParent(trans, UICenterPanel.transform);
                trans.localPosition = new Vector3(chara.GetComponent<RectTransform>().localPosition.x, chara.GetComponent<RectTransform>().localPosition.y, 0);
                chara.GetComponent<UIChar>().Set(item);
            }
        }

        public static string ScreenshotName = "screenshot.png";

        /// <summary>
        /// Feeds the mask shader the rect size and a maximum radius of half the diagonal; for
        /// example, 1080 by 1920 gives about 1101.5. It then hides the mask, subscribes to the
        /// user-data events and wires every button.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            Rect rect = RectTran.rect;
            CmMaterial.SetFloat("_Width", rect.width);
            CmMaterial.SetFloat("_Height", rect.height);
            CmMaterial.SetFloat("_MaxRadius", (rect.size * 0.5f).magnitude);
            RectTran.gameObject.SetActive(false);

            SolitaireUserData.onGoldChange += OnGoldChange;
            SolitaireUserData.onBonusMax += BonusMax;
            SolitaireUserData.onThemeChange += SetTheme;

            Gold.text = AppMain.Instance.UserData.Money.ToString();
            PromptPrice.text = ((int)EnumGoldChange._prompt).ToString();
            _handle = HandleDictionary.Instance;
            ChangeBtn.onClick.AddListener(Rotate);

            PromptBtn.onClick.AddListener(Prompt);

            SettingBtn.onClick.AddListener(OpenSettingPanel);

            BonusPrize.onClick.AddListener(OpenBonusPanel);

            VedioBtn.onClick.AddListener(OnVedioBtn);

            TaptoOpenPacket.onClick.AddListener(OpenPacket);

            GotoNextLevel.onClick.AddListener(OnContinueNextLevelClick);

            ContinueNextChapter.onClick.AddListener(OnContinueNextChapter);

            DoubleUpBtn.onClick.AddListener(OnDoubleUpClick);

            AskFriendBtn.onClick.AddListener(OnAskFriend);

            MoneyBtn.onClick.AddListener(OnMoneyBtn);

            _wordPanelSize = WordPanel.rect.size;

            UICenterPanel.GetComponent<Image>().color = new Color(0, 0, 0, 255);
            BonusEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Removing the same method works because delegates with the same target and method
        /// compare equal.
        /// </summary>
        private void OnDisable()
        {
            SolitaireUserData.onGoldChange -= OnGoldChange;
            SolitaireUserData.onThemeChange -= SetTheme;
            SolitaireUserData.onBonusMax -= BonusMax;
        }

        /// <summary>
        /// A non-null param between 0 and UserData.Level replays that level, and anything else
        /// opens the player's current level. For example, with Level 10, param 3 opens level 3 and
        /// param 12 opens level 10. MaxCharCount must be set before InitPanel, because InitPanel
        /// chooses the slots that DisplayLetters uses.
        /// </summary>
        protected override void OnOpen(object param)
        {
            base.OnOpen(param);
            OnOpenAni();
            bool validParam = param != null && (int)param >= 0 && (int)param <= AppMain.Instance.UserData.Level;
            MaxCharCount = AppMain.Instance.GetLevelDic(validParam ? (int)param : AppMain.Instance.UserData.Level).SortLetter.Length;
            foreach (GameObject anim in CorrectAnimation)
            {
                anim.SetActive(false);
            }
            LevelClear.gameObject.SetActive(false);
            ChapterClear.gameObject.SetActive(false);
            gameObject.GetComponent<LineRenderControler>().GameMode = EnumGameMode._regularMode;
            Debug.LogFormat("{0} opened", UIName);
            if (validParam)
            {
                InitPanel();
                CreatGameListByDicLevel((int)param);
                CurLevel = (int)param;
                AppMain.Instance.CurLevel = CurLevel;
            }
            else
            {
                InitPanel();
                CreatGameListByDicLevel(AppMain.Instance.UserData.Level);
                CurLevel = AppMain.Instance.UserData.Level;
                AppMain.Instance.CurLevel = CurLevel;
            }

            Level.text = string.Format("Level{0}", CurLevel);
            InfoPanel.color = new Color(156, 156, 156, 0);
            GameInfo.color = new Color(1, 1, 1, 1);
            SetTheme();
            FirebaseAnalytics.LogEvent("NewGame", "Theme", ThemeSort.GetThemeName(AppMain.Instance.UserData.Theme));//埋点统计
        }

        /// <summary>
        /// Picks the slot array for 3 to 7 letters; any other count keeps the previous array.
        /// </summary>
        private void InitPanel()
        {
            switch (MaxCharCount)
            {
                case 3:
                    _charTransfor = OptionalCharPanel.GetComponent<UISpellPanel>().Char3;
                    break;
                case 4:
                    _charTransfor = OptionalCharPanel.GetComponent<UISpellPanel>().Char4;
                    break;
                case 5:
                    _charTransfor = OptionalCharPanel.GetComponent<UISpellPanel>().Char5;
                    break;
                case 6:
                    _charTransfor = OptionalCharPanel.GetComponent<UISpellPanel>().Char6;
                    break;
                case 7:
                    _charTransfor = OptionalCharPanel.GetComponent<UISpellPanel>().Char7;
                    break;
                default:
                    break;
            }
        }

        private RectTransform[] _charTransfor;
        /// <summary>
        /// For each letter it creates a button with CharIndex i and Pos i + 1, registers it with
        /// LineRenderControler, sends both pointer-enter and pointer-down to CharOnEnter, places it
        /// on slot i and records it in both maps. Levels with 5 to 7 letters use 1.1 for SetRect
        /// instead of 1.
        /// </summary>
        private void DisplayLetters(string letterStr)
        {
            int count = letterStr.Length;
            Debug.Log(letterStr);
            for (int i = 0; i < letterStr.Length; i++)
            {
                GameObject go = Instantiate(CharBtn);

                go.GetComponent<UIButton>().CharIndex = i;
                go.GetComponent<ButtonInfo>().Pos = i + 1;

                gameObject.GetComponent<LineRenderControler>().Buttons.Add(go.GetComponent<Button>());

                EventTriggerListener.Get(go.GetComponent<Button>().gameObject).onEnter += CharOnEnter;
                EventTriggerListener.Get(go.GetComponent<Button>().gameObject).onDown += CharOnEnter;
                Debug.Log(Char);
                go.GetComponent<UIButton>().Set(letterStr[i]);
                go.transform.SetParent(OptionalCharPanel.transform);
                _dicCharInGame.Add(i, go);
                go.GetComponent<RectTransform>().position = _charTransfor[i].transform.position;
                _dicCharInPanel.Add(go, i);
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                float rectTranFloat = 1;
                switch (count)
                {
                    case 3:
                        rectTranFloat = 1;
                        break;
                    case 4:
                        rectTranFloat = 1;
                        break;
                    case 5:
                        rectTranFloat = 1.1f;
                        break;
                    case 6:
                        rectTranFloat = 1.1f;
                        break;
                    case 7:
                        rectTranFloat = 1.1f;
                        break;
                    default:
                        break;
                }
                go.GetComponent<UIButton>().SetRect(rectTranFloat);
                go.GetComponent<UIButton>().OnThemeChange();
            }
            gameObject.GetComponent<LineRenderControler>().InitButtonPosList();
        }

        /// <summary>
        /// Clears the center word after the result has been visible for the given delay.
        /// </summary>
        private IEnumerator WaitToDisableShowWordPanel(float second)
        {
            yield return new WaitForSeconds(second);
            for (int i = 0; i < UICenterPanel.transform.childCount; i++)
            {
                Destroy(UICenterPanel.transform.GetChild(i).gameObject);
            }
            UICenterPanel.gameObject.SetActive(false);
        }
        /// <summary>
        /// Resets letter scales and reads the stack the same way as ShowTheStack. Target words are
        /// checked first. A bonus word not yet found this session also checks ReadAnsBonus, so a
        /// bonus saved for this level in an earlier play counts as a repeat. Anything else is
        /// wrong. After clearing the stack, an open tip panel restarts its hand motion unless a new
        /// target word was found.
        /// </summary>
        private void OnRaise()
        {
            bool itemfind = false;
            bool isOnlyBonus = false;

            foreach (var item in _dicCharInGame)
            {
                item.Value.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f);
            }

            string result = string.Empty;
            int[] stackToArray = CurrentChar.ToArray();
            foreach (int item in stackToArray)
            {
                result += _lettersDisplay[item];
            }
            char[] charArray = result.ToCharArray();
            Array.Reverse(charArray);
            result = new string(charArray);
            if (_wordList.Contains(result))
            {
                if (_answeredwordList.Contains(result))
                {
                    AnswerRepetition();
                }
                else
                {
                    _answeredwordList.Add(result);
                    ShowWordIfBingo(result);
                    itemfind = true;

                    if (result == StarWord)
                    {
                        MoneyMove._instance.FlyCoins();
                    }

                    if (_answeredwordList.Count == _wordList.Count)
                    {
                        FinishLevel();
                    }
                }
            }
            else if (_BonusList.Contains(result) && !_answeredBonus.Contains(result))
            {

                if (!ReadAnsBonus.Intance.IsHaveAns(CurLevel, result))
                {
                    AnswerBonus(result);
                    _answeredBonus.Add(result);
                    isOnlyBonus = true;

                    ReadAnsBonus.Intance.SaveBonus(CurLevel, result);
                }
                else
                {
                    AnswerRepetition();
                }
            }
            else if ((_answeredBonus.Contains(result)) && !isOnlyBonus)
            {
                AnswerRepetition();
            }
            else
            {
                AnswerWrong();
            }
            CurrentChar.Clear();
            if (!itemfind && TipPanel.gameObject.activeSelf)
            {
                TipPanel.StartMove();
            }
            TipPanel.HandRect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Acts only while the primary button is held. deIndex is the letter below the top, or 100
        /// if fewer than two are selected. A new letter is pushed and grows to 1.3, and moving back
        /// onto deIndex pops the top letter. For example, with stack 0,2,3 (top 3), entering 2
        /// drops 3, while entering 0 changes nothing. The line positions are cleared when the
        /// selection falls back to one letter.
        /// </summary>
        private void CharOnEnter(GameObject go)
        {
            UICenterPanel.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            if (Input.GetMouseButton(0))
            {
                if (TipPanel.gameObject.activeSelf)
                {
                    TipPanel.EndMoveHand();
                }
                TipPanel.HandRect.gameObject.SetActive(false);
                int deIndex = 100;
                if (CurrentChar.Count >= 2)
                {
                    int temporaryIndex = CurrentChar.Peek();
                    CurrentChar.Pop();
                    deIndex = CurrentChar.Peek();
                    CurrentChar.Push(temporaryIndex);
                }

                int index = 0;
                if (go.GetComponent<UIButton>() != null)
                {
                    index = go.GetComponent<UIButton>().CharIndex;

                    if (!CurrentChar.Contains(index))
                    {
                        CurrentChar.Push(index);
                        go.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);
                    }
                    else if (index == deIndex && deIndex != 100)
                    {
                        if (CurrentChar.Count == 2)
                        {
                            gameObject.GetComponent<LineRenderControler>().ClearPosIdxs();
                        }
                        _dicCharInGame[CurrentChar.Peek()].transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f);
                        CurrentChar.Pop();
                    }
                }
            }
            ShowTheStack();
        }

        /// <summary>
        /// InitPanel must already have set _charTransfor, because DisplayLetters positions each
        /// button on those slots.
        /// </summary>
        private void CreatGameListByDicLevel(int posIdx)
        {
            _wordListLevel = AppMain.Instance.GetLevelDic(posIdx);
            _lettersDisplay = _wordListLevel.SortLetter;
            _wordList = _wordListLevel.SortCommonList();
            _isAward = _wordListLevel.awardWord;
            _BonusList = _wordListLevel.Bonus;
            DisplayLetters(_lettersDisplay);//初始化赋值
            RefreshWordPanel(_wordList, _wordListLevel.awardWord);
        }

        /// <summary>
        /// When there are more than MaxColWordCount words, words of at least ExceedLenght letters
        /// go to a bottom column and the rest split into a left column of (n + 1) / 2 words and a
        /// right column. Otherwise all words share the left column. Column widths come from each
        /// column's last word length. For example, a width of 800 with last lengths 4 and 5 gives
        /// per = 720 / 9 = 80, so the columns get 320 and 400.
        /// </summary>
        private void RefreshWordPanel(List<string> wordList, bool award)
        {
            int bottomStart = 0;
            int leftEnd = ConstDefine.MaxColWordCount;
            int total = wordList.Count;
            bool hasBottom = false;

            List<string> onlyTarget = new List<string>();
            List<string> bottomList = new List<string>();

            if (wordList.Count > ConstDefine.MaxColWordCount)
            {
                for (int i = 0; i < wordList.Count; i++)
                {
                    string str = wordList[i];
                    if (wordList[i].Length >= ConstDefine.ExceedLenght)
                    {
                        bottomList.Add(str);
                        continue;
                    }
                    onlyTarget.Add(str);
                }
                wordList = onlyTarget;

                if (bottomList.Count == 0)
                {
                    BottomCol.Hide();
                }
                else
                {
                    // Passed to every column Set call; it counts the bottom words plus the
                    // left-column rows.
                    bottomStart = bottomList.Count + (wordList.Count + 1) / 2;

                    int bottomLen = bottomList[bottomList.Count - 1].Length;
                    float perWidth = (_wordPanelSize.x - 40) / (wordList.Count / 2 + bottomList.Count);
                    BottomCol.Set(bottomList.Count, bottomLen, _wordPanelSize.x, perWidth * bottomLen, true, true, bottomStart);
                    hasBottom = true;
                }
            }
            else
            {
                BottomCol.Hide();
            }

            if (hasBottom)
            {
                leftEnd = (wordList.Count + 1) / 2;

                int firstLen = wordList[leftEnd - 1].Length;
                int secondLen = wordList[wordList.Count - 1].Length;

                float per = (_wordPanelSize.x - 80) / (firstLen + secondLen);

                LeftCol.Set(leftEnd, firstLen, per * firstLen, _wordPanelSize.y, true, false, bottomStart);
                RightCol.Set(wordList.Count - leftEnd, secondLen, per * secondLen, _wordPanelSize.y, false, false, bottomStart);
                RightCol.Show();

                ConMainPanel.SetPanelPos();
            }
            else
            {
                // leftEnd stays at MaxColWordCount on this path, which is why the fill loop below
                // stops at the smaller of leftEnd and the word count.
                if (wordList.Count <= ConstDefine.MaxColWordCount)
                {
                    int firstLen = wordList[wordList.Count - 1].Length;
                    float per = (_wordPanelSize.x - 40) / firstLen;
                    LeftCol.Set(wordList.Count, wordList[wordList.Count - 1].Length, firstLen * per, _wordPanelSize.y, true, true, wordList.Count);
                    RightCol.Hide();
                }
                else
                {
                    leftEnd = (wordList.Count + 1) / 2;

                    int firstLen = wordList[leftEnd - 1].Length;
                    int secondLen = wordList[wordList.Count - 1].Length;

                    float per = (_wordPanelSize.x - 80) / (firstLen + secondLen);

                    LeftCol.Set(leftEnd, firstLen, per * firstLen, _wordPanelSize.y, true, false, bottomStart);
                    RightCol.Set(wordList.Count - leftEnd, secondLen, per * secondLen, _wordPanelSize.y, false, false, bottomStart);
                    RightCol.Show();
                    ConMainPanel.SetRightWordPanel();
                }
            }

            // Fills the columns in left, right, bottom order, which sets both the hint order and
            // which entry is last.
            _allLevelWordList.Clear();
            _dicLevelWord.Clear();
            for (int i = 0; i < Mathf.Min(leftEnd, wordList.Count); i++)
            {
                string str = wordList[i];
                UIWord word = LeftCol.WordList[i];
                _allLevelWordList.Add(word);
                word.Set(str);
                _dicLevelWord.Add(str, word);
            }

            for (int i = leftEnd; i < wordList.Count; i++)
            {
                int index = i - leftEnd;
                string str = wordList[i];
                UIWord word = RightCol.WordList[index];
                _allLevelWordList.Add(word);
                word.Set(str);
                _dicLevelWord.Add(str, word);
            }

            for (int i = 0; i < bottomList.Count; i++)
            {
                string str = bottomList[i];
                UIWord word = BottomCol.WordList[i];
                _allLevelWordList.Add(word);
                word.Set(str);
                _dicLevelWord.Add(str, word);
            }

            // The star and StarWord go to the last UIWord placed, which is the bottom column's
            // last word when one exists.
            if (award)
            {
                StarWord = _allLevelWordList[_allLevelWordList.Count - 1].Word;
                _allLevelWordList[_allLevelWordList.Count - 1].SetStar();
            }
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
        /// Requests the rewarded ad only if none was watched this session; the click is logged
        /// either way.
        /// </summary>
        private void OnVedioBtn()
        {
            if (!_haveWatchVedio)
            {
                UnityAdVideo.Instance.ShowRewardedAd();
            }
            FirebaseAnalytics.LogEvent("ClickVedioInGame");//埋点统计
        }
        /// <summary>
        /// Hides both the panel's video button and the one on the current theme background.
        /// </summary>
        public void HaveWatchVedio()
        {
            _haveWatchVedio = true;
            VedioBtn.gameObject.SetActive(false);
            gameObject.GetComponent<ChangeTheme>().curBg.GetComponent<bgPanel>().VedioBtn.SetActive(false);
        }

        /// <summary>
        /// Posts a fixed score of 100 through FBShare.
        /// </summary>
        public void TestScoreBtn()
        {
            FBShare.PostScore(100, null);
        }
        public void OnMoneyBtn()
        {
            UIManager.Instance.OpenUI("Mark", null);
        }
        private void OnAskFriend()
        {
            FirebaseAnalytics.LogEvent("ClickAskFriendInGme");//埋点统计
            Debug.Log("AskFriend");
            ScreenShotSare();
            
        }

        /// <summary>
        /// Logs the Facebook result by checking, in order, for an error, then a cancel, then a raw
        /// payload, then nothing.
        /// </summary>
        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                Debug.Log("result null");
                return;
            }
            Debug.Log(result.ToString());

            // Some platforms return the empty string instead of null.
            if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("empty");
            }
            else if (result.Cancelled)
            {
                Debug.Log("Cancelled");
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                Debug.Log("Success");
            }
            else
            {
                Debug.Log("Empty Response");
            }
        }

        void OnOpenAni()
        {
            StartCoroutine(ChangeOpenMask());
        }
        /// <summary>
        /// Circle wipe: after one frame the radius ratio drops by 0.05 per step until it falls
        /// below 0, holds for 0.6 s, then grows back to at least 1 before the mask is hidden.
        /// WaitForSeconds(0.01f) lasts at least one frame, so the speed follows the frame rate.
        /// Afterwards it picks the full-bonus marker for the current theme.
        /// </summary>
        IEnumerator ChangeOpenMask()
        {
            RectTran.gameObject.SetActive(true);
            float radius = 1;
            yield return null;
            while (radius >= 0)
            {
                radius -= 0.05f;
                CmMaterial.SetFloat("_CircleRadiusRatio", radius);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(.6f);
            while (radius < 1)
            {
                radius += 0.05f;
                CmMaterial.SetFloat("_CircleRadiusRatio", radius);
                yield return new WaitForSeconds(0.01f);
            }
            RectTran.gameObject.SetActive(false);

            HaveFinishOpen = true;
            for (int i = 0; i < FullBonusGroup.Length; i++)
            {
                if (i == AppMain.Instance.UserData.Theme)
                {
                    FullBonus = FullBonusGroup[i];
                }
            }
            FullBonus.SetActive(AppMain.Instance.UserData.Bonus == (int)EnumCommonModeRules._bonusMaxCount);
        }

        /// <summary>
        /// Overwritten by each capture; Share itself uses UrlPath returned by the native save.
        /// </summary>
        public string screenShotPath = string.Empty;

        public static string UrlPath;

        /// <summary>
        /// Message passed with the image to the native share call.
        /// </summary>
        public string Title = "Could you help me find out the word? #wordcracker";

        public void ScreenShotSare()
        {
            StartCoroutine(TestAndScreenShot());
        }

        public void Save()
        {
            StartCoroutine(SaveScreenShot());
        }

        /// <summary>
        /// Waits for the end of the frame because ReadPixels needs the rendered frame. The flag on
        /// CreateLevelpreview is held true during the capture. The file name is prefixed with the
        /// player's level; for example, level 12 gives "12screenshot.png" under the images folder.
        /// </summary>
        IEnumerator SaveScreenShot()
        {
            CreateLevelpreview.Intance.FinshScreenShot = true;
            yield return new WaitForEndOfFrame();

            String filepath = Application.persistentDataPath + "/images";

            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }
            screenShotPath = Application.persistentDataPath + "/images/" + AppMain.Instance.UserData.Level.ToString() + ScreenshotName;
            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();
            byte[] screenshot = tex.EncodeToPNG();
            tex.Compress(false);
            File.WriteAllBytes(screenShotPath, screenshot);
            
            CreateLevelpreview.Intance.FinshScreenShot = false;
        }

        /// <summary>
        /// Reads the frame before opening UIMaskImage, so the mask is not in the picture. It writes
        /// the PNG, then calls the native gallery save one frame later and the share a frame after
        /// that, so UrlPath is set before Share reads it.
        /// </summary>
        IEnumerator TestAndScreenShot()
        {
            yield return new WaitForEndOfFrame();

            String filepath = Application.persistentDataPath + "/images";
            
            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }
            screenShotPath = Application.persistentDataPath + "/images/" + ScreenshotName;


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
            File.WriteAllBytes(screenShotPath, screenshot);
            Debug.Log(screenShotPath + "压缩后的路径");
            yield return null;

            ScreenShotSave();
            yield return null;
            Share();
        }

        /// <summary>
        /// Passes the PNG path to a native static method and stores its returned string in UrlPath;
        /// any exception, such as when the Java class cannot be found, is logged instead of thrown.
        /// </summary>
        private void ScreenShotSave()
        {
            Debug.Log("screenshotsave");
            try
            {
                AndroidJavaClass activityClass = new AndroidJavaClass("com.dalnofen.words.connect.MainActivity");
                Debug.LogWarning("screenShot in android");
                if (activityClass != null)
                {
                    Debug.LogWarning("testActivityClass note null");
                    string[] parameters = new string[] { screenShotPath};
                    UrlPath = activityClass.CallStatic<string>("SaveImageToGallery",parameters);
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
        /// Calls shareBySms on the current Unity activity with UrlPath and Title; unlike the save
        /// step, nothing here catches exceptions.
        /// </summary>
        private void Share()
        {
            Debug.Log("share");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("shareBySms",UrlPath,Title);
            Debug.Log("sharefinish");
        }
    }
}
