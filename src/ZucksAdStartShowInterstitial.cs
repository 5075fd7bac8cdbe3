/*
 * Shows the inherited interstitial on Start with null arguments; hides it when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial
{
	private void Start()
	{
		ShowInterstitial(null, null);
	}
	private void OnDestroy()
	{
		HideInterstitial();
	}
}
