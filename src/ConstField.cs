/// <summary>
/// Coin amounts and limits of the game.
/// </summary>
public static class ConstField
{
    public const int UnityVedioCoins = 25;
    // 发布的章节数
    public const int MaxChapter = 3;
    public const int SendToFriendCoins = 10;
    public const int LoginAddMoney = 100;
    public const int ThirtyStarCoins = 50;
    public const int SixtyStarCoins = 100;
    public const int NinetyStarCoins = 200;
}
