/*
 * Builds word-game levels from two word lists and picks daily levels from them. LoadLevelDicAyc
 * reads both TextAssets' text, then hands LoadDic to Loom.RunAsync. LoadDic splits each list into
 * words of 2 to 7 letters grouped by length, then runs three steps in order: MakeGameDic picks
 * random root words per length, MakeGame turns each root into a level whose common and bonus words
 * are drawn from all letter arrangements of the root, and MakeDailyLevel scores those levels to
 * fill the daily slots. Every step reads and writes public dictionaries on the one shared
 * instance. The remaining members count words or write text files under Assets/dataText.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SolitaireGame;

public class HandleDictionary
{
    private HandleDictionary()
    {

    }
    private static readonly HandleDictionary _instance = new HandleDictionary();
    public static HandleDictionary Instance
    {
        get
        {
            return _instance;
        }
    }

    public TextAsset DicText;
    public TextAsset DicCommonText;
    public ArrayList[] _gamePuzzle;
    public List<string> _gameList;
    /// <summary>
    /// Sum of the target counts in _dicWordCountsForLength, 5 + 20 + 10 + 0 + 0 = 35 with the
    /// values set in InitWordCounsForLength. It is added before clamping and before roots are
    /// skipped, so it counts targets, not levels actually built.
    /// </summary>
    public int LevelCount;
    public void LoadLevelDicAyc(TextAsset dicCommonText, TextAsset dicText)
    {
        // Both texts are read here, before RunAsync, so the work handed to Loom captures plain
        // strings rather than the Unity assets.
        string dicCommonTextStr = dicCommonText.text;
        string dicTextStr = dicText.text;
        Loom.RunAsync(() =>
        {
            this.LoadDic(dicCommonTextStr, dicTextStr);
        });
    }
    /// <summary>
    /// For each root length, one level per distinct SortLetter key. SortByLetterOrder fills it, and
    /// the first level met with a given key is the one kept.
    /// </summary>
    Dictionary<int, Dictionary<string, LevelData>> _dicOrderByChar = new Dictionary<int, Dictionary<string, LevelData>>();
    /// <summary>
    /// Built levels by root length, then by level number. Numbers start at 1 and follow the order
    /// in which MakeGame accepts roots.
    /// </summary>
    public Dictionary<int, Dictionary<int, LevelData>> _primaryDicLevel = new Dictionary<int, Dictionary<int, LevelData>>();
    public Dictionary<int, LevelData> _dicLevel = new Dictionary<int, LevelData>();
    /// <summary>
    /// For each word length, how many times StatisticWord has been given each word.
    /// </summary>
    public Dictionary<int, Dictionary<string, int>> _dicStatisticData = new Dictionary<int, Dictionary<string, int>>();
    /// <summary>
    /// Words of the first (common) list, grouped by length. This list supplies both the root words
    /// and the filter for each level's common words.
    /// </summary>
    public Dictionary<int, List<string>> _dicGetRidOfOutRange = new Dictionary<int, List<string>>();
    /// <summary>
    /// Words of the second list, grouped by length, used only to filter bonus words.
    /// </summary>
    public Dictionary<int, List<string>> _dicBonusRange = new Dictionary<int, List<string>>();
    /// <summary>
    /// Root words drawn at random per length by GenRandomRootWords. MakeGame turns each one into at
    /// most one level.
    /// </summary>
    public Dictionary<int, List<string>> _dicGameRootSingleWord = new Dictionary<int, List<string>>();
    public Dictionary<int, List<string>> _SingleWordSubset = new Dictionary<int, List<string>>();
    /// <summary>
    /// Target number of roots per length. A 0 means the length is never sampled, and MakeGame
    /// builds levels only where the count is above 1.
    /// </summary>
    public Dictionary<int, int> _dicWordCountsForLength = new Dictionary<int, int>();
    public Dictionary<int, List<LevelData>> _dicFormat = new Dictionary<int, List<LevelData>>();
    /// <summary>
    /// Daily slot number mapped to its chosen level. A slot for which no level passes gets no
    /// entry.
    /// </summary>
    public Dictionary<int, LevelData> _dicDailyLevel = new Dictionary<int, LevelData>();
    int _maxDailyLevel = 3;
    int _beginFindDaily = 3;
    private void LoadDic(string dicCommonText, string dicText)
    {
        _dicGetRidOfOutRange = DicReader(dicCommonText, true);
        _dicBonusRange = DicReader(dicText, true);
        // The order matters: MakeGame reads the roots that MakeGameDic picks, and MakeDailyLevel
        // reads the levels that MakeGame builds.
        MakeGameDic();
        MakeGame();
        MakeDailyLevel();
    }

    /// <summary>
    /// For daily slots 1..3, takes the first level from index _beginFindDaily on whose score
    /// passes, and skips levels already used so two slots never share a level.
    /// </summary>
    public void MakeDailyLevel()
    {
        List<LevelData> usedLevels = new List<LevelData>();
        // MaxlitterCount(a) must return a length whose count in _dicWordCountsForLength is above
        // 1, because only those lengths get an entry in _primaryDicLevel.
        for (int a = 1; a <= _maxDailyLevel; a++)
        {
            // Levels are keyed from 1 to Count, so starting at 3 skips levels 1 and 2. Slots 1 and
            // 2 both read length 4 and need the used-level check.
            for (int i = _beginFindDaily; i <= _primaryDicLevel[MaxlitterCount(a)].Count; i++)
            {
                if (CountScore(_primaryDicLevel[MaxlitterCount(a)][i], a) && !usedLevels.Contains(_primaryDicLevel[MaxlitterCount(a)][i]))
                {
                    _dicDailyLevel.Add(a, _primaryDicLevel[MaxlitterCount(a)][i]);
                    usedLevels.Add(_primaryDicLevel[MaxlitterCount(a)][i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps daily slots 1 to 5 to their letter count in EnumDailyMaxLetter. Any other slot gives 0.
    /// </summary>
    public int MaxlitterCount(int CurDailyLevel)
    {
        int returnCount = 0;
        switch (CurDailyLevel)
        {
            case 1:
                returnCount = (int)EnumDailyMaxLetter._DailyLevel1;
                break;
            case 2:
                returnCount = (int)EnumDailyMaxLetter._DailyLevel2;
                break;
            case 3:
                returnCount = (int)EnumDailyMaxLetter._DailyLevel3;
                break;
            case 4:
                returnCount = (int)EnumDailyMaxLetter._DailyLevel4;
                break;
            case 5:
                returnCount = (int)EnumDailyMaxLetter._DailyLevel5;
                break;
        }
        return returnCount;
    }

    /// <summary>
    /// Minimum length a common word needs to count toward a slot's score, taken from
    /// EnumDailyMinWord. Slots outside 1 to 5 give 0, so every word counts.
    /// </summary>
    public int MinWordLength(int CurDailyLevel)
    {
        int returnCount = 0;
        switch (CurDailyLevel)
        {
            case 1:
                returnCount = (int)EnumDailyMinWord._DailyLevel1;
                break;
            case 2:
                returnCount = (int)EnumDailyMinWord._DailyLevel2;
                break;
            case 3:
                returnCount = (int)EnumDailyMinWord._DailyLevel3;
                break;
            case 4:
                returnCount = (int)EnumDailyMinWord._DailyLevel4;
                break;
            case 5:
                returnCount = (int)EnumDailyMinWord._DailyLevel5;
                break;
        }
        return returnCount;
    }

    /// <summary>
    /// Adds the EnumDailyRules points for each common word at least MinWordLength(dailyLevel) long,
    /// then passes when the total reaches the slot's EnumDailyLevelScore threshold. For example,
    /// two 4-letter words and one 5-letter word score 2 × _4Letter + _5Letter. Two-letter words add
    /// nothing, lengths over 7 match no case, and a slot outside 1 to 5 has threshold 0, so it
    /// always passes.
    /// </summary>
    public bool CountScore(LevelData leveldata, int dailyLevel)
    {
        int score = 0;
        int basicScore = 0;
        foreach (string item in leveldata.CommonWord)
        {
            if (item.Length >= MinWordLength(dailyLevel))
            {
                switch (item.Length)
                {
                    case 2:
                        score += 0;
                        break;
                    case 3:
                        score += (int)EnumDailyRules._3Letter;
                        break;
                    case 4:
                        score += (int)EnumDailyRules._4Letter;
                        break;
                    case 5:
                        score += (int)EnumDailyRules._5Letter;
                        break;
                    case 6:
                        score += (int)EnumDailyRules._6Letter;
                        break;
                    case 7:
                        score += (int)EnumDailyRules._7Letter;
                        break;
                }
            }
        }
        switch (dailyLevel)
        {
            case 1:
                basicScore = (int)EnumDailyLevelScore._DailyLevel1;
                break;
            case 2:
                basicScore = (int)EnumDailyLevelScore._DailyLevel2;
                break;
            case 3:
                basicScore = (int)EnumDailyLevelScore._DailyLevel3;
                break;
            case 4:
                basicScore = (int)EnumDailyLevelScore._DailyLevel4;
                break;
            case 5:
                basicScore = (int)EnumDailyLevelScore._DailyLevel5;
                break;
        }
        if (basicScore <= score)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Calls MakeTextList on every level grouped in _dicFormat, so it writes nothing until
    /// InputDicFormat has filled that dictionary.
    /// </summary>
    void OutputLetterOrderFormat()
    {
        foreach (KeyValuePair<int, List<LevelData>> item in _dicFormat)
        {
            foreach (LevelData item2 in item.Value)
            {
                item2.MakeTextList();
            }
        }
    }

    /// <summary>
    /// Writes each word counted for length i with its count, most frequent first, one per line,
    /// appending when the file already exists. Length i must already be a key in _dicStatisticData,
    /// since the lookup is unguarded.
    /// </summary>
    private void OutputHignFrequencyWord(int i)
    {
        var returnData = _dicStatisticData[i];
        var data = from s in returnData
                   orderby s.Value descending
                   select s;
        string PathStr = string.Format("Assets/dataText/HignFrequency{0}Letter.txt", i);
        StreamWriter streamWriter;
        if (!File.Exists(PathStr))
        {
            streamWriter = File.CreateText(PathStr);
        }
        else
        {
            streamWriter = File.AppendText(PathStr);
        }
        foreach (var item in data)
        {
            streamWriter.WriteLine(item.Key + "出现:" + item.Value + "次");
        }
        streamWriter.Close();
        streamWriter.Dispose();
    }

    /// <summary>
    /// For each sampled length, keys that length's levels by SortLetter, so anagram roots collapse
    /// to the first level seen, then calls MakeTextList on them in ascending key order. A length
    /// whose count is exactly 1 is sampled but gets no _primaryDicLevel entry, so that lookup needs
    /// the count above 1.
    /// </summary>
    private void SortByLetterOrder()
    {
        foreach (var item in _dicWordCountsForLength)
        {
            if (item.Value > 0)
            {
                foreach (var item2 in _primaryDicLevel[item.Key])
                {
                    if (!_dicOrderByChar.ContainsKey(item.Key))
                    {
                        _dicOrderByChar.Add(item.Key, new Dictionary<string, LevelData>());
                    }
                    if (!_dicOrderByChar[item.Key].ContainsKey(item2.Value.SortLetter))
                    {
                        _dicOrderByChar[item.Key].Add(item2.Value.SortLetter, item2.Value);
                    }
                }
                var returnData = from s in _dicOrderByChar[item.Key]
                                 orderby s.Key ascending
                                 select s;
                foreach (var itemr in returnData)
                {
                    itemr.Value.MakeTextList();
                }
            }
        }
    }

    /// <summary>
    /// Groups the levels of one root length by a code describing how many common words of each
    /// length they hold.
    /// </summary>
    void InputDicFormat(int wordLength)
    {
        foreach (KeyValuePair<int, LevelData> item in _primaryDicLevel[wordLength])
        {
            int formatCode = 0;
            foreach (var item2 in item.Value.CommonWord)
            {
                // Each word adds 10^(length-1), so each decimal digit counts the words of one
                // length. Words of lengths 3, 3 and 4 give 100 + 100 + 1000 = 1200. A digit
                // carries into the next once ten words share a length.
                formatCode += (int)System.Math.Pow(10, item2.Length - 1);
            }
            if (!_dicFormat.ContainsKey(formatCode))
            {
                _dicFormat.Add(formatCode, new List<LevelData>());
            }
            _dicFormat[formatCode].Add(item.Value);
            item.Value.FormatCode = formatCode;
        }
    }


    /// <summary>
    /// Appends one line to WordGameLevel.txt, creating the file first if it does not exist; the
    /// path is relative.
    /// </summary>
    void MakeTextList(string word)
    {
        StreamWriter streamWriter;
        string PathStr = "Assets/dataText/WordGameLevel.txt";
        if (!File.Exists(PathStr))
        {
            streamWriter = File.CreateText(PathStr);
        }
        else
        {
            streamWriter = File.AppendText(PathStr);
        }
        streamWriter.WriteLine(word);
        streamWriter.Close();
        streamWriter.Dispose();
    }
    /// <summary>
    /// First gives each length whose count is above 1 an empty level dictionary, then turns each
    /// root of that length into a LevelData numbered from 1.
    /// </summary>
    void MakeGame()
    {
        foreach (var item in _dicWordCountsForLength)
        {
            if (item.Value > 1)
            {
                _primaryDicLevel.Add(item.Key, new Dictionary<int, LevelData>());
            }
        }
        foreach (var item in _dicWordCountsForLength)
        {
            if (item.Value > 1)
            {
                int level = 1;
                int wordLength = item.Key;
                if (_dicGameRootSingleWord.ContainsKey(wordLength))
                    for (int i = 0; i < _dicGameRootSingleWord[wordLength].Count; i++)
                    {
                        //去除主词就下不了也就无需生成关卡
                        List<string> countWordsList = MakeList(_dicGameRootSingleWord[wordLength][i]);
                        // The root was drawn from the common list, and FindAllWords includes the
                        // root itself, so a count of 1 means no other common word can be formed.
                        // Skipping such a root leaves level unchanged, so level numbers have no
                        // gaps.
                        if (countWordsList.Count == 1)
                            continue;
                        List<string> bonusList = MakeList(_dicGameRootSingleWord[wordLength][i], true);
                        LevelData levelData = new LevelData();
                        levelData.Letter = _dicGameRootSingleWord[wordLength][i];
                        levelData.Level = level;
                        // Sorting the characters gives anagram roots the same key: "tea" and "eat"
                        // both become "aet".
                        var tempStr = _dicGameRootSingleWord[wordLength][i].ToCharArray();
                        System.Array.Sort(tempStr);
                        levelData.SortLetter = new string(tempStr);
                        levelData.CommonWord = countWordsList;
                        levelData.Bonus = bonusList;
                        _primaryDicLevel[wordLength].Add(level, levelData);
                        level++;
                    }
            }
        }
    }

    void InitWordCounsForLength()
    {
        //wordcrack版本每个字母数需要的词库容量
        _dicWordCountsForLength.Add(3, 5);
        _dicWordCountsForLength.Add(4, 20);
        _dicWordCountsForLength.Add(5, 10);
        // Lengths 6 and 7 are kept with 0, so they add nothing to LevelCount and are never
        // sampled.
        _dicWordCountsForLength.Add(6, 0);
        _dicWordCountsForLength.Add(7, 0);
    }
    void MakeGameDic()
    {
        InitWordCounsForLength();
        foreach (var item in _dicWordCountsForLength)
        {
            LevelCount += item.Value;
            if (item.Value > 0)
            {
                GenRandomRootWords(item.Key, item.Value);
            }
        }
    }
    /// <summary>
    /// Draws wordCount distinct words of the given length from the common list. The count is
    /// clamped to the number of words available, so getNum can finish. A length absent from the
    /// list adds no roots and only logs.
    /// </summary>
    void GenRandomRootWords(int wordLength, int wordCount)
    {
        if (_dicGetRidOfOutRange.ContainsKey(wordLength))
        {
            if (wordCount > _dicGetRidOfOutRange[wordLength].Count)
            {
                wordCount = _dicGetRidOfOutRange[wordLength].Count;
                Debug.LogFormat("the default wordCount of the the {0} wordLength has Changed to {1}!", wordLength, wordCount);
            }
            List<int> randomNumList = getNum(wordCount, 0, _dicGetRidOfOutRange[wordLength].Count);
            if (!_dicGameRootSingleWord.ContainsKey(wordLength))
            {
                _dicGameRootSingleWord.Add(wordLength, new List<string>());
            }
            foreach (var item in randomNumList)
            {
                _dicGameRootSingleWord[wordLength].Add(_dicGetRidOfOutRange[wordLength][item]);
            }
        }
        else
        {
            Debug.LogFormat("the default wordCount of the the {0} wordLength has Changed to {1}!", wordLength, 0);
        }
    }

    /// <summary>
    /// 获取从minValue（包含）开始到maxValue结束（不包含）范围内n个不重复的数值
    /// </summary>
    /// <param name="wordCount">表示要获取的随机且不重复的数量</param>
    /// <param name="minValue">返回随机值的最小值</param>
    /// <param name="maxValue">返回随机数的最大值</param>
    /// <returns>不重复随机数</returns>
    public List<int> getNum(int wordCount, int minValue, int maxValue)
    {//产生不重复随机数
        List<int> list = new List<int>();
        // Duplicates are drawn again until the list holds wordCount distinct values, so wordCount
        // must not exceed maxValue - minValue or the loop never ends. For example, taking 3 from
        // [0, 10) might draw 4, 7, 4, 1 and keep 4, 7, 1.
        System.Random ran = new System.Random();
        int temp = 0;
        while (list.Count < wordCount)
        {
            temp = ran.Next(minValue, maxValue);
            if (!list.Contains(temp))
            {
                list.Add(temp);// 如果没包含这个数叫此数加进去如果包含就不添加
            }
        }
        return list;
    }
    /// <summary>
    /// Removes every space from each line and keeps entries of 2 to 7 characters, grouped by length
    /// in file order, with duplicates kept.
    /// </summary>
    Dictionary<int, List<string>> DicReader(string text, bool NeedSpecial = false)
    {
        string[] lines = null;
        if (NeedSpecial)
        {
            lines = text.Split('\r', '\n');//注意\r的意思是回车符不要丢了，因为使用UWP去掉BOM头会使换行符变成/n使用时候要注意
        }
        else
        {
            lines = text.Split('\n');
        }
        Dictionary<int, List<string>> returnList = new Dictionary<int, List<string>>();
        foreach (var item in lines)
        {
            string temp = item.Replace(" ", string.Empty);
            // The empty strings left between \r and \n, and entries longer than 7, are dropped
            // here.
            if (temp.Length <= 7 && temp.Length >= 2)
            {
                if (returnList.ContainsKey(temp.Length))
                {
                    returnList[temp.Length].Add(temp);
                }
                else
                {
                    returnList.Add(temp.Length, new List<string> { temp });
                }
            }
        }
        return returnList;
    }
    /// <summary>
    /// Counts each occurrence of a word under its length, for OutputHignFrequencyWord to report.
    /// </summary>
    void StatisticWord(string word)
    {
        if (!_dicStatisticData.ContainsKey(word.Length))
        {
            _dicStatisticData.Add(word.Length, new Dictionary<string, int>());
        }
        if (_dicStatisticData[word.Length].ContainsKey(word))
        {
            _dicStatisticData[word.Length][word]++;
        }
        else
        {
            _dicStatisticData[word.Length].Add(word, 1);
        }
    }
    /// <summary>
    /// Keeps the strings from FindAllWords that appear in the common list, or in the bonus list
    /// when bonus is true. A word in both lists ends up in both of a level's lists. Each check is a
    /// linear List.Contains, and the output follows HashSet enumeration order.
    /// </summary>
    List<string> MakeList(string word, bool bonus = false)
    {
        List<string> handleList = new List<string>();
        HashSet<string> getHashSet = FindAllWords(word);
        if (!bonus)
        {
            foreach (var item in getHashSet)
            {
                if (_dicGetRidOfOutRange.ContainsKey(item.Length) && _dicGetRidOfOutRange[item.Length].Contains(item))
                {
                    handleList.Add(item);
                }
            }
        }
        else
        {
            foreach (var item in getHashSet)
            {
                if (_dicBonusRange.ContainsKey(item.Length) && _dicBonusRange[item.Length].Contains(item))
                {
                    handleList.Add(item);
                }
            }
        }
        return handleList;
    }
    /// <summary>
    /// Returns every ordering of every non-empty subset of the letters. It removes each letter in
    /// turn, recurses on the rest, and adds both the rest's results and those results prefixed with
    /// the removed letter. For "ab": removing 'a' yields "ab" and "b", removing 'b' yields "ba" and
    /// "a", giving {ab, b, ba, a}. A 7-letter root with distinct letters gives 7 + 42 + 210 + 840 +
    /// 2520 + 5040 + 5040 = 13699 strings.
    /// </summary>
    HashSet<string> FindAllWords(string word)
    {
        HashSet<string> HandList = new HashSet<string>();
        if (word.Length > 1)
        {
            for (var i = 0; i < word.Length; i++)
            {
                var rest = word.Substring(0, i) + word.Substring(i + 1);
                var restwords = FindAllWords(rest);
                foreach (var c in restwords)
                {
                    HandList.Add(word[i] + c);
                    HandList.Add(c);
                }
            }
        }
        else
        {
            HandList.Add(word);
        }
        return HandList;
    }
}
