/*
 * Shows the inherited banner on Start and hides it when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowBanner : ZucksAdNetworkBanner
{
	private void Start()
	{
		Show();
	}
	private void OnDestroy()
	{
		Hide();
	}
}
