using UnityEngine;

/// <summary>
/// Base of the scene controllers: creates the persistent GameMaster once and saves the game
/// when the app is paused or quits.
/// </summary>
public class BaseController : MonoBehaviour
{
    // GameMaster 预制体（声音、广告、Toast 等常驻对象）
    public GameObject gameMaster;

    protected virtual void Awake()
    {
        // 只在第一次进入时创建，之后由 DonotDestroyOnLoad 跨场景保留。
        // The clone keeps Instantiate's default name "GameMaster(Clone)", which DummyAd looks up.
        if (DonotDestroyOnLoad.instance == null)
        {
            Instantiate(gameMaster);
        }
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnApplicationPause(bool pause)
    {
        // 切到后台时保存存档
        if (pause)
        {
            DataManager.GetInstance().Save();
        }
    }

    protected virtual void OnApplicationQuit()
    {
        // 退出时保存存档
        DataManager.GetInstance().Save();
    }
}
