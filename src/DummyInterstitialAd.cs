/*
 * Fake interstitial that removes its whole GameObject when its close handler runs.
 */
using UnityEngine;

public class DummyInterstitialAd : MonoBehaviour {

    public void OnCloseClick()
    {
	    Destroy(gameObject);
    }
}
