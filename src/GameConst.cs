/*
 * Holds game-wide tuning values: the time penalty and bonus per answer, item and reward amounts,
 * ad timing, and analytics identifiers.
 */
using UnityEngine;

public class GameConst
{
    /// <summary>
    /// Unlike the constants, this is a mutable static field and can be switched at runtime.
    /// </summary>
    public static bool DEBUG = false;

    public const int MISTAKE_REDUCE_TIME = 5; // 每答错一次减少 5s 时间
    public const int LEVEL_ONE_ANSWER_BONUS = 1; // 关卡每答对一次增加奖励

    public const int ITEM_TIME_ADD = 30;  // 道具：增加时间（单位：秒）
    public const int REWARD_VIDEO_BONUS = 50; // 奖励视频奖励（单位：金币）

    /// <summary>
    /// Works out to 120 seconds between interstitials.
    /// </summary>
    public const int POPUP_AD_SHOW_INTERVAL = 2 * 60; // 插屏广告显示时间间隔（单位：秒）
    public const int REWARD_VIDEO_SHOW_RATE = 4; // 奖励视频显示的几率
    public const int REWARD_VIDEO_SHOW_INTERVAL = 10; // 奖励视频显示的时间间隔（单位：秒）

    #region 第三方 SDK

    public const string TALKING_DATA_APP_ID = "YOUR_TALKING_DATA_APP_ID";
    public const string TALKING_DATA_CHANNEL_NAME = "Develop";

    #endregion
}
