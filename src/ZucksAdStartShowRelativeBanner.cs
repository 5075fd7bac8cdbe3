/*
 * Shows the inherited banner via ShowRelative on Start; hides it when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner
{
	private void Start()
	{
		ShowRelative();
	}
	private void OnDestroy()
	{
		Hide();
	}
}
