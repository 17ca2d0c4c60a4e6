/*
 * Holds compile-time limits on word length and on word counts per column and line, plus spacing
 * values.
 */
namespace SolitaireGame
{
    public class ConstDefine
    {
        public const int MaxWordCharCount = 7;
        public const int MaxColWordCount = 5;
        public const float CharSeperatorRatio = 0.1f;

        public const int WordMaxHeight = 160;
        public const int ColSeperatorWidth = 40;
        public const int WordSeperatorHeight = 20;

        public const int ExceedLenght = 6;

        public const int MaxLine = 5;
    }
}
