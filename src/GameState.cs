/*
 * Static fields shared between scenes and dialogs for the current play session.
 */
using UnityEngine;

public class GameState {

    public static int curLevel;
    public static GameMode curMode;

    public static long lastPopupAdShowTime; // 上一次插屏广告显示时间

    /// <summary>
    /// Set before opening TrashInfoDialog, which reads it in its Start.
    /// </summary>
    public static RubbishType curDialogRubbishType; // 当前关于垃圾属性说明弹窗，传递的垃圾类型

    public static int curLevelBonus; // 当前关卡的奖励（金币）
    public static int curLevelStar; // 当前关卡的星星数
}
