/*
 * Holds the player's profile as a protobuf-net contract whose property setters announce changes
 * through static events, while plain fields change silently. The events are static, so a setter on
 * any instance, not only the live profile, reaches every listener. Each raise is null-checked, so
 * a change with no subscriber raises nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace SolitaireGame
{
    /// <summary>
    /// The player's profile, saved with protobuf-net. Setting Money, Theme or MusicState raises its
    /// event; Bonus reaching the bonus cap raises onBonusMax. Levels and chapters count from 1.
    /// Members whose start value is not zero are required, so that a saved false or zero is kept.
    /// </summary>
    [ProtoContract]
    public class SolitaireUserData
    {
        public delegate void GoldEventHandler(int currentGold);
        public delegate void BonusEventHandler();
        public delegate void ThemeEventHandler();

        public static event GoldEventHandler onGoldChange;
        public static event BonusEventHandler onBonusMax;
        public static event ThemeEventHandler onThemeChange;
        public static event Action<bool> onMusicSwitchChange;

        private int _money;
        private int _bonus;
        private int _theme;
        private bool _musicState = true;

        [ProtoMember(1)]
        public int Money
        {
            get { return _money; }
            set
            {
                _money = value;
                // Raised with the new amount on every assignment, even one that leaves the amount
                // unchanged.
                if (onGoldChange != null) onGoldChange(value);
            }
        }

        [ProtoMember(2)]
        public int Bonus
        {
            get { return _bonus; }
            set
            {
                // True only when this assignment crosses the cap from below. If the cap were 10,
                // going from 9 to 10 or from 4 to 15 raises onBonusMax, but going from 10 to 12
                // does not. Falling back under the cap lets the next crossing raise it again.
                bool reached = value >= (int)EnumCommonModeRules._bonusMaxCount && _bonus < (int)EnumCommonModeRules._bonusMaxCount;
                _bonus = value;
                if (reached && onBonusMax != null) onBonusMax();
            }
        }

        [ProtoMember(3)]
        public int Theme
        {
            get { return _theme; }
            set
            {
                _theme = value;
                // Passes no value, so listeners read Theme themselves; it fires on every
                // assignment.
                if (onThemeChange != null) onThemeChange();
            }
        }

        [ProtoMember(4, IsRequired = true)]
        public bool MusicState
        {
            get { return _musicState; }
            set
            {
                _musicState = value;
                if (onMusicSwitchChange != null) onMusicSwitchChange(value);
            }
        }

        /// <summary>
        /// TipPanelCtrl shows the hint hand only while Level is at most 1.
        /// </summary>
        [ProtoMember(5, IsRequired = true)] public int Level = 1;
        [ProtoMember(6, IsRequired = true)] public int Chapter = 1;
        [ProtoMember(7)] public int DailyGetStar;
        [ProtoMember(8)] public int openAppNum;
        [ProtoMember(9, IsRequired = true)] public bool SoundState = true;
        [ProtoMember(10, IsRequired = true)] public bool Notification = true;
        [ProtoMember(11, IsRequired = true)] public bool isShowAd = true;
        [ProtoMember(12)] public bool isRateUs;
        [ProtoMember(13)] public bool HaveHitsWatchVedio;
        /// <summary>
        /// A newly constructed profile holds the time it was made.
        /// </summary>
        [ProtoMember(14, IsRequired = true)] public DateTime Time = DateTime.Now;
        /// <summary>
        /// These three stay default(DateTime), that is DateTime.MinValue, until assigned.
        /// </summary>
        [ProtoMember(15)] public DateTime PopSaleStartTime;
        [ProtoMember(16)] public DateTime LastShareTime;
        [ProtoMember(17)] public DateTime PreWatchVedio;
        // 某天的星数 + 1
        [ProtoMember(18)] public Dictionary<DateTime, int> DailyDate = new Dictionary<DateTime, int>();
        // 月份第一天 → 已领取的星数档
        [ProtoMember(19)] public Dictionary<DateTime, int> ColltionDic = new Dictionary<DateTime, int>();
        [ProtoMember(20)] public List<DateTime> SaleTimes = new List<DateTime>();
        /// <summary>
        /// UpdateMess adds each opened screen name here once and skips names already present.
        /// </summary>
        [ProtoMember(21)] public List<string> ReadMessList = new List<string>();
    }

    /// <summary>
    /// The FileType.LevelInfo save.
    /// </summary>
    [ProtoContract]
    public class LevelInfoSaveData
    {
    }
}
