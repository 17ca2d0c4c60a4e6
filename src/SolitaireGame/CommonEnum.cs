using AudienceNetwork;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// text font of word
/// </summary>
public enum EnumLevelFormat
{
    _23 = 0,
    _223,
    _234,
}

/// <summary>
/// common gold
/// </summary>
public enum EnumGoldChange
{
    /// <summary>
    /// bonus
    /// </summary>
    _bonusWord = 20,
    /// <summary>
    ///  plaza 跑图 完成一个关卡
    /// </summary>
    _finishLevel = 0,     
    /// <summary>
    /// plaza 跑图 完成一个章节
    /// </summary>
    _finishChapter = 20,   
    /// <summary>
    /// prompt
    /// </summary>
    _prompt = 100,   
    /// <summary>
    /// 完成daily 一个关卡
    /// </summary>
    _finishDailyLevel = 35,   
    /// <summary>
    /// 发现隐藏词
    /// </summary>
    _awardWord = 5, 

}

namespace SolitaireGame
{
    /// <summary>
    /// variable of game mode(current)
    /// </summary>
    public enum EnumGameMode
    {
        /// <summary>
        /// Zero makes regular mode the default value of EnumGameMode.
        /// </summary>
        _regularMode = 0,   // plaza
        _dailyMode,       // daily
    }

    /// <summary>
    /// 每日挑战模式每关的分数
    /// </summary>
    public enum EnumDailyLevelScore
    {
        /// <summary>
        /// Scores rise with level, from 30 at level 0 to 160 at level 5.
        /// </summary>
        _DailyLevel0 = 30,
        _DailyLevel1 = 45,
        _DailyLevel2 = 60,
        _DailyLevel3 = 80,
        _DailyLevel4 = 120,
        _DailyLevel5 = 160,
    }

    /// <summary>
    /// 日常挑战模式的规则
    /// </summary>
    public enum EnumCommonModeRules
    {
        /// <summary>
        /// bonus
        /// </summary>
        _bonusMaxCount = 10,   // max count of bonus
    }

    /// <summary>
    /// 日挑战模式规则 
    /// </summary>
    public enum EnumDailyRules
    {
        /// <summary>
        /// Values rise with letter count, from 15 for two letters to 75 for seven.
        /// </summary>
        _2Letter = 15,
        _3Letter = 20,
        _4Letter = 25,
        _5Letter = 35,
        _6Letter = 55,
        _7Letter = 75,
    }

    /// <summary>
    /// //每日挑战模式一组给几个字
    /// </summary>
    public enum EnumDailyMaxLetter
    {
        /// <summary>
        /// Levels 1 and 2 share 4, so converting 4 back to a name cannot tell them apart. This enum
        /// has no level 0.
        /// </summary>
        _DailyLevel1 = 4,
        _DailyLevel2 = 4,
        _DailyLevel3 = 5,
        _DailyLevel4 = 6,
        _DailyLevel5 = 7,
    }

    /// <summary>
    /// //每日挑战模式必须要解决的词
    /// </summary>
    public enum EnumDailyMinWord
    {
        /// <summary>
        /// Values 2 and 3 are each shared by two levels, so names are ambiguous here too.
        /// </summary>
        _DailyLevel1 = 2,
        _DailyLevel2 = 2,
        _DailyLevel3 = 3,
        _DailyLevel4 = 3,
        _DailyLevel5 = 4,
    }
    /// <summary>
    /// messageevent 
    /// </summary>
    public enum MessListenEven
    {
        Openui,
        CloseUI,
        OpenSale,
    }
    /// <summary>
    /// keyboard input call back
    /// </summary>
    public delegate void CallBack();
    /// <summary>
    ///保存文件的类型
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// 玩家的信息 
        /// </summary>
        UserInfo,
        /// <summary>
        /// 关卡和游戏数据 
        /// </summary>
        LevelInfo,
    }
}

/// <summary>
/// Auto is 0, the default value.
/// </summary>
public enum OpenRate
{
    Auto,
    Setting
}
