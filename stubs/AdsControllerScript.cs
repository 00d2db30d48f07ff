// Stand-in for the ad service's controller: it logs which ads would show when the set changes,
// and shows none.
using UnityEngine;

public class AdsControllerScript {
	public static AdsControllerScript instance = new AdsControllerScript();
	string shown;

	public void SwitchMainmenuAds() { Switch("main menu"); }
	public void SwitchPauseAds() { Switch("pause"); }
	public void SwitchGameOverAds() { Switch("game over"); }

	void Switch(string ads) {
		if (ads == shown) return;
		shown = ads;
		Debug.Log("Ad: " + ads + " ads");
	}
}
