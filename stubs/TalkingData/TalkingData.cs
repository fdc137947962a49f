// Stand-in for the TalkingData Game Analytics SDK: only the members the game's scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Nothing is sent anywhere: each call logs one line.
public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingData OnStart " + appId + " " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingData OnEnd");
    }

    public static string GetDeviceId()
    {
        const string id = "stub-device-0001";
        Debug.Log("TalkingData GetDeviceId " + id);
        return id;
    }

    public static void OnEvent(string eventId, Dictionary<string, object> eventData)
    {
        string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
        Debug.Log("TalkingData OnEvent " + eventId + " {" + data + "}");
    }
}

public class TDGAAccount
{
    public string accountId { get; private set; }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData SetAccount " + accountId);
        return new TDGAAccount { accountId = accountId };
    }
}
