using System.Collections.Generic;

namespace SolitaireGame
{
    /// <summary>
    /// One daily puzzle: its letters, the words that score, and the points needed to clear it.
    /// </summary>
    public class DailyLevel
    {
        public List<string> CommonWordList = new List<string>();
        public List<char> SortLetter = new List<char>();
        public int TargetPoint;
    }

    /// <summary>
    /// One day's three daily puzzles.
    /// </summary>
    public class NewDailyLevelData
    {
        public List<DailyLevel> DailyLevelList = new List<DailyLevel>();
    }
}
