/*
 * Loads and saves the one shared GameData object as JSON, written to two files under the
 * persistent data path that take turns, and encrypts the text with AES unless isDevelopPlatform is
 * set. The singleton is created lazily and reads on construction. It starts from the slot index
 * remembered in PlayerPrefs, falls back to the other slot, and writes fresh default data if both
 * reads fail. Each Save switches to the other slot before writing and records that index, so the
 * previous save stays on disk as a backup. Callers reach the data through GetInstance().GetData().
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class DataManager
{
    /// <summary>
    /// Exactly two slots, so curSavePathIndex only ever holds 0 or 1 and ToogleSavePath flips
    /// between them.
    /// </summary>
    private string[] SAVE_PATHS = new string[] { Application.persistentDataPath + "/data1.json", Application.persistentDataPath + "/data2.json" };
    private static string PREFS_KEY_LAST_SAVE_PATH_INDEX = "last_save_path_index";

    private GameData gameData = null;
    /// <summary>
    /// After a Save this names the file just written; Read starts from whatever it holds.
    /// </summary>
    private int curSavePathIndex = 0;
    private bool isDevelopPlatform = false; // 是否是编辑器或者PC电脑平台，不需要对存档加密
    private static DataManager instance = null;

    private static object _lock = new object();

    private DataManager()
    {
        Init();
    }

    /// <summary>
    /// Double-checked locking: the outer null test skips the lock once the instance exists, and the
    /// inner test stops two threads that both saw null from building two instances.
    /// </summary>
    public static DataManager GetInstance()
    {
        if (instance == null)
        {
            lock (_lock)
            {
                if (instance == null)
                {
                    instance = new DataManager();
                }
            }
        }

        return instance;
    }

    private void Init()
    {
        Debug.Log("DataManager-Init()");
        // Nothing else sets this field, so Save and DoRead always go through AES.
        isDevelopPlatform = false;
        Debug.Log("定义的存档文件路径: \n" + SAVE_PATHS[0] + "\n" + SAVE_PATHS[1]);
        // -1 means no save index was ever recorded, and slot 0 is then tried first.
        int lastSavePathIndex = PlayerPrefs.GetInt(PREFS_KEY_LAST_SAVE_PATH_INDEX, -1);
        if (lastSavePathIndex != -1)
        {
            curSavePathIndex = lastSavePathIndex;
        }
        Debug.Log("上次存档索引位置: " + curSavePathIndex);

        // Read may leave curSavePathIndex on the backup slot, and it stays there. Example: stored
        // index 0, slot 0 fails, slot 1 loads, so the index is 1 and the next Save switches to 0,
        // writing over the file that failed.
        gameData = Read();
        // 没有找到存档
        if (gameData == null)
        {
            Debug.Log("存档不存在，创建初始化存档！");
            // 重建数据
            gameData = new GameData();
            Save();
        }
    }

    public void ResetSaveData()
    {
        Debug.LogWarning("重置存档：ResetSaveData()");
        // Replaces the object in memory and on disk at once; references obtained from an earlier
        // GetData still point at the old object.
        gameData = new GameData();
        Save();
    }

    private void ToogleSavePath()
    {
        if (curSavePathIndex == 0)
        {
            curSavePathIndex = 1;
        } else
        {
            curSavePathIndex = 0;
        }
    }

    private string GetSavePath()
    {
        return SAVE_PATHS[curSavePathIndex];
    }

    // 保存游戏数据到硬盘上
    public bool Save()
    {
        Debug.Log("DataManager-Save()");

        // 1 序列化
        string json = JsonConvert.SerializeObject(gameData);

        // 2 加密
        if (!isDevelopPlatform)
        {
            json = MyCryptography.AES.AESEncrypt(json);
        }

        // 3 准备保存的路径，之后改变路径
        ToogleSavePath();

        // 4. 存储
        File.WriteAllBytes(GetSavePath(), Encoding.UTF8.GetBytes(json));

        // 记录保存的路径
        PlayerPrefs.SetInt(PREFS_KEY_LAST_SAVE_PATH_INDEX, curSavePathIndex);

        // Every normal exit returns true; a write failure arrives as an exception from
        // File.WriteAllBytes rather than as false.
        return true;
    }
        
    // 从硬盘读取游戏数据
    private GameData Read()
    {
        Debug.Log("DataManager-Read()");
        // 1. 尝试读取最后一次保存的数据
        string savepath = GetSavePath();
        Debug.Log("尝试读取最后一次保存的存档: " + savepath);
        GameData result = DoRead(savepath);

        if (result != null)
        {
            Debug.Log("读取游戏存档成功");
            return result;
        }

        Debug.Log("第1次尝试读取游戏存档失败，更换路径");

        // 2,如果读取失败导致出现错误，尝试另外一个路径的备份数据
        ToogleSavePath();
        savepath = GetSavePath();
        Debug.Log("尝试读取备份存档: " + savepath);
        result = DoRead(savepath);

        if (result != null)
        {
            Debug.Log("读取游戏*备份*存档成功");
        } else
        {
            Debug.Log("两次读取存档都失败！");
        }
        return result;
    }

    /// <summary>
    /// Any exception thrown while reading, decrypting or parsing is logged and turned into null, so
    /// Read treats a missing file and a corrupt one the same way.
    /// </summary>
    public GameData DoRead(string savePath)
    {
        try
        {
            // 1 读取存档文件
            byte[] data = File.ReadAllBytes(savePath);
            string dataStr = Encoding.UTF8.GetString(data);

            // 2 解密
            if (!isDevelopPlatform)
            {
                dataStr = MyCryptography.AES.AESDecrypt(dataStr);
            }

            // 3 反序列化
            return JsonConvert.DeserializeObject<GameData>(dataStr);
        }
        catch (FileNotFoundException e)
        {
            Debug.Log(e.Message);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

        return null;
    }

    /// <summary>
    /// Returns the shared object itself; callers change it in place, and those changes reach disk
    /// only when Save runs.
    /// </summary>
    public GameData GetData()
    {
        return gameData;
    }
}
