/// <summary>
/// 弹窗类型，数值即 DialogController.dialogs 的下标
/// </summary>
public enum DialogType
{
    Pause,
    GameOver,
    LevelClear,
    Shop,
    RewardVideo,
    TrashInfo,
    Skill,
    YesNo
}
