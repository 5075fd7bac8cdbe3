// Stands in for the Zucks ad SDK's banner component: it reports the banner it would show.
using UnityEngine;

public class ZucksAdNetworkBanner : MonoBehaviour {
	bool showing;

	public void Show () {
		showing = true;
		Engine.Report("ad: banner");
	}

	public void ShowRelative () {
		showing = true;
		Engine.Report("ad: banner (relative)");
	}

	public void Hide () {
		if (!showing) return;
		showing = false;
		Engine.Report("ad: banner hidden");
	}
}
