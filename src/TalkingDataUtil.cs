/*
 * Sends analytics events through TalkingDataGA.OnEvent, with one static method per event. Each
 * method builds a new string-to-object dictionary and uses an event id from TDConst. Level events
 * key the value by the GameMode name, while the simple counters send a single fixed key with the
 * value 1.
 */
using System.Collections.Generic;
using UnityEngine;

class TalkingDataUtil
{
    public static void OnEventHighestLevel()
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        // Reads both modes' saved highest levels on each call, giving for example {"QUEST": 12,
        // "SORT": 4}; the two enum names are distinct keys, so Add does not throw.
        Params.Add(GameMode.QUEST.ToString(), DataManager.GetInstance().GetData().GetLevelHighest(GameMode.QUEST));
        Params.Add(GameMode.SORT.ToString(), DataManager.GetInstance().GetData().GetLevelHighest(GameMode.SORT));
        TalkingDataGA.OnEvent(TDConst.EVENT_HIGHEST_LEVEL, Params);
    }


    public static void OnEventFreeCoin(string action)
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        // ButtonFreeCoin passes "click"; the action string is sent unchanged.
        Params.Add("action", action);
        TalkingDataGA.OnEvent(TDConst.EVENT_FREE_COIN, Params);
    }


    /// <param name="type">道具类型</param>
    public static void OnEventUseItem(ItemType type)
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        // Sends the enum name as a string, not its number.
        Params.Add("type", type.ToString());
        TalkingDataGA.OnEvent(TDConst.EVENT_ITEM_USE, Params);
    } 

    public static void OnEventChestClick()
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        // The value 1 marks one occurrence; the skill, shop and reward-video events follow the
        // same pattern.
        Params.Add("click", 1);
        TalkingDataGA.OnEvent(TDConst.EVENT_CHEST_CLICK, Params);
    }

    public static void OnEventSkillUpgrade()
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        Params.Add("upgrade", 1);
        TalkingDataGA.OnEvent(TDConst.EVENT_SKILL_UPGRADE, Params);
    }

    public static void OnEventShopClick()
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        Params.Add("shop", 1);
        TalkingDataGA.OnEvent(TDConst.EVENT_SHOP_CLICK, Params);
    }
	
	public static void OnEventRewardVideoWatched()
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        Params.Add("rewardVideoWatched", 1);
        TalkingDataGA.OnEvent(TDConst.EVENT_REWARD_VIDEO_WATCH, Params);
    }

    /// <param name="mode">游戏模式</param>
    /// <param name="level">游戏关卡</param>
    public static void OnEventGameOver(GameMode mode, int level)
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        // For mode SORT and level 5 the event carries {"SORT": 5}; the reset and revive events
        // have the same shape.
        Params.Add(mode.ToString(), level);
        TalkingDataGA.OnEvent(TDConst.EVENT_GAMEOVER_LEVEL, Params);
    }

    /// <param name="mode">游戏模式</param>
    /// <param name="level">游戏关卡</param>
    public static void OnEventResetGame(GameMode mode, int level)
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        Params.Add(mode.ToString(), level);
        TalkingDataGA.OnEvent(TDConst.EVENT_RESET_GAME, Params);
    }

    /// <param name="mode">游戏模式</param>
    /// <param name="level">游戏关卡</param>
    public static void OnEventRevive(GameMode mode, int level)
    {
        Dictionary<string, object> Params = new Dictionary<string, object>();
        Params.Add(mode.ToString(), level);
        TalkingDataGA.OnEvent(TDConst.EVENT_REVIVE, Params);
    }
}
