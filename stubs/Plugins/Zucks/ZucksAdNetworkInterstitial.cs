// Stands in for the Zucks ad SDK's interstitial component: it reports the full-screen ad it would show.
using System;
using UnityEngine;

public class ZucksAdNetworkInterstitial : MonoBehaviour {
	bool showing;
	Action closed;

	// onShown runs once the ad is up, onClosed when it is hidden; either may be null.
	public void ShowInterstitial (Action onShown, Action onClosed) {
		showing = true;
		closed = onClosed;
		Engine.Report("ad: interstitial");
		if (onShown != null) onShown();
	}

	public void HideInterstitial () {
		if (!showing) return;
		showing = false;
		Engine.Report("ad: interstitial hidden");
		Action done = closed;
		closed = null;
		if (done != null) done();
	}
}
