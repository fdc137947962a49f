/*
 * PlayerPrefs key names for guide flags, booleans stored as PlayerPrefs integers, and thin
 * wrappers around MyCryptography.AES string encryption.
 */
using MyCryptography;
using UnityEngine;

public class MyPrefs
{
    public const string PREFS_GUIDE_QUEST_MODE = "guide_quest_mode";
    public const string PREFS_GUIDE_SORT_MODE = "guide_sort_mode";
    public const string PREFS_GUIDE_USE_ITEM = "guide_use_item";
    public const string PREFS_GUIDE_TRASH_INFO = "guide_trash_info";

    public static string MabeyEncrypt(string value) {
        return AES.AESEncrypt(value);
    }

    public static string MabeyDecrypt(string value) {
        return AES.AESDecrypt(value);
    }

    public static void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        if (!PlayerPrefs.HasKey(key))
            return defaultValue;
        // Only a stored 1 reads as true. A missing key yields defaultValue.
        return PlayerPrefs.GetInt(key) == 1;
    }
}
