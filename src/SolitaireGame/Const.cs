namespace SolitaireGame
{
    public static class Const
    {
        /// <summary>
        /// Screen depths; UIManager has containers 0 to 5.
        /// </summary>
        public enum EUIDepth
        {
            PAUSEDIALOG_BACK = 3,
        }
    }

    public enum SortingOrder
    {
        Level1 = 1,
        Level4 = 4,
        Level5 = 5,
    }

    public enum EnumPanelType
    {
        _gamePanel,
    }
}
