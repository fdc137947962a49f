/*
 * Stands in for an ad service. An interstitial is a prefab instance, and a reward video is a toast
 * followed by a delayed reward message.
 */
using UnityEngine;

public class DummyAd : MonoBehaviour {

    public static DummyAd instance;

	void Awake () 
    {
        // Each Awake overwrites the instance, so the most recent DummyAd wins.
        instance = this;
	}
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void ShowInterstitial()
    {
        Instantiate(interstitialAdPrefab);
    }

    // 激励视频一次性广告
    public void ShowRewardVideo()
    {
        ToastManager.GetInstance().CreatToast("激励视频播放中(模拟广告)...");

        Timer.Schedule(this, 2, () => {
            // GameObject.Find only returns active objects, so the reward is delivered only if that
            // path exists and is active when the two-second timer fires.
            GameObject.Find("GameMaster(Clone)/AdController").SendMessage("OnRewardVideoRewarded");
        });
    }

    public DummyInterstitialAd interstitialAdPrefab;
}
