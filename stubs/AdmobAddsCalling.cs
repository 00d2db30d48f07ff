// Stand-in for the ad service's banner and interstitial calls: it logs which ad would show and
// shows none.
using UnityEngine;

public static class AdmobAddsCalling {
	public static void InitBannerTopLeft() { Debug.Log("Ad: banner top left"); }
	public static void showInterstitail() { Debug.Log("Ad: interstitial"); }
}
