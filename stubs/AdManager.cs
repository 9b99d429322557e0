// Stand-in for the ad service (AdManager): answers its two inspector settings and logs where an
// interstitial would show. No ad network.
using UnityEngine;

public class AdManager : BMBSingleton<AdManager> {

	public bool interstitialOnWin;
	public bool interstitialOnFailed;

	public bool IsInterstitialOnWin () {
		return interstitialOnWin;
	}

	public bool IsInterstitialOnFailed () {
		return interstitialOnFailed;
	}

	public void DisplayInterstitial () {
		Debug.Log("AdManager: an interstitial would show here");
	}
}
