using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolitaireGame;

/// <summary>
/// The level, chapter and daily tables. Level tables are built from LevelDataObj on first use; the
/// daily table from the JSON handed to LoadLevelDataAsy, for every day of the current month.
/// </summary>
public class LevelDataManager
{
    private static LevelDataManager _intance;

    public Dictionary<int, LevelData> _levelDic = new Dictionary<int, LevelData>();
    public Dictionary<int, ShowChatpers.ChaperInfo> _chapterDic = new Dictionary<int, ShowChatpers.ChaperInfo>();
    public Dictionary<int, ShowChatpers.ChaperInfo> _leveltoChapter = new Dictionary<int, ShowChatpers.ChaperInfo>();
    public List<int> IndexList = new List<int>();
    public Dictionary<DateTime, NewDailyLevelData> _DailyLevelDic = new Dictionary<DateTime, NewDailyLevelData>();

    public static LevelDataManager Intance
    {
        get
        {
            if (_intance == null)
            {
                _intance = new LevelDataManager();
            }
            return _intance;
        }
    }

    private LevelDataManager()
    {
        foreach (SerLevelData ser in LevelDataObj.Instance._LevelDatas.OrderBy(l => l.Level))
        {
            LevelData level = new LevelData();
            level.Level = ser.Level;
            level.Chapter = ser.Chapter;
            level.Letter = ser.SortLetter;
            level.SortLetter = ser.SortLetter;
            level.LetterCount = ser.SortLetter.Length;
            level.CommonWord = ser.CommonWord;
            level.Bonus = ser.Bonus;
            level.awardWord = ser.awardWord;
            _levelDic.Add(level.Level, level);
            IndexList.Add(level.Level);

            ShowChatpers.ChaperInfo chapter;
            if (!_chapterDic.TryGetValue(level.Chapter, out chapter))
            {
                chapter = new ShowChatpers.ChaperInfo();
                chapter.ChapterName = level.Chapter;
                chapter.levelStart = level.Level;
                _chapterDic.Add(level.Chapter, chapter);
            }
            chapter.levelData.Add(level);
            chapter.levelCounts = chapter.levelData.Count;
            _leveltoChapter.Add(level.Level, chapter);
        }
    }

    /// <summary>
    /// The JSON is a list of days, each with its three puzzles; day N of the month takes entry
    /// (N - 1) modulo the list's length.
    /// </summary>
    public void LoadLevelDataAsy(string json)
    {
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        List<NewDailyLevelData> days = JsonSerializer.Deserialize<List<NewDailyLevelData>>(json, options);
        DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        int count = DateTime.DaysInMonth(first.Year, first.Month);
        _DailyLevelDic.Clear();
        for (int i = 0; i < count; i++)
        {
            _DailyLevelDic[first.AddDays(i)] = days[i % days.Count];
        }
    }
}
