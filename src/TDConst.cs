/// <summary>
/// These strings are the event ids passed to TalkingDataGA.OnEvent. The bracketed names in each
/// note are the parameter keys that TalkingDataUtil sends with that id.
/// </summary>
class TDConst
{
	/// 最高通关纪录 
	///	
	/// eventId标记
	/// 牌库模式最高关卡 - [QUEST]
	/// 排序模式最高关卡 - [SORT]
	public const string EVENT_HIGHEST_LEVEL = "highest_level";

	/// 使用道具
	///	
	/// eventId标记
	/// 道具类型 - [type]
	public const string EVENT_ITEM_USE = "item_use";
	
	/// 免费领取金币
	///	
	/// eventId标记
	/// 点击 click
	/// 观看广告后 feedback
	public const string EVENT_FREE_COIN = "free_coin";

	/// 开启宝箱
	///	
	/// eventId标记
	/// 点击开启宝箱 - [click]
	public const string EVENT_CHEST_CLICK = "chest_click";

	/// 技能升级
	///	
	/// eventId标记
	/// 技能升级 - [upgrade]
	public const string EVENT_SKILL_UPGRADE = "skill_upgrade";

	/// 进入商城
	///	
	/// eventId标记
	/// 进入商城 - [shop]
	public const string EVENT_SHOP_CLICK = "shop_click";
	
	/// 广告观看
	///	
	/// eventId标记
	/// 完成广告观看 - [rewardVideoWatched]
	public const string EVENT_REWARD_VIDEO_WATCH = "reward_video_watch";

	/// 游戏结束
	/// eventId标记
	/// 牌库模式关卡 - [QUEST]
	/// 排序模式关卡 - [SORT]
	public const string EVENT_GAMEOVER_LEVEL = "game_over_level";

	/// 重置游戏
	///	
	/// eventId标记
	/// 牌库模式关卡 - [QUEST]
	/// 排序模式关卡 - [SORT]
	public const string EVENT_RESET_GAME = "reset_game";

	/// 游戏复活
	///	
	/// eventId标记
	/// 牌库模式关卡 - [QUEST]
	/// 排序模式关卡 - [SORT]
	public const string EVENT_REVIVE = "revive";
}
