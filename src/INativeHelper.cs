/*
 * Contract for platform-native features: dialogs, the app version, posting text, screenshots or
 * images to Twitter and Facebook, and battery monitoring.
 */
using UnityEngine;

public interface INativeHelper
{
	/// <summary>
	/// Only title and text are required; the rest default to null or empty strings.
	/// </summary>
	void ShowDialogCustomButtonLable(string title, string text,  GameObject callbackTargetGameObject = null, string callbackMethod = "", string buttonLabel1 = "", string buttonLabel2 = "");
	void ShowDialogWithOKCacelCustomButtonLabel(string title, string text, GameObject callbackTargetGameObject, string callbackMethod, string buttonLabel1, string buttonLabel2);

	string GetAppVersion();

	/// <summary>
	/// Results come back by naming a target GameObject and a method as strings; the paired
	/// overloads differ only by an extra url parameter.
	/// </summary>
	void TweetWithCallback(string text, string callbackTargetGameObjectName, string callbackMethod);
	void TweetScreenshotWithCallback(string text, string callbackTargetGameObjectName, string callbackMethod);
	void TweetScreenshotWithCallback(string text, string url, string callbackTargetGameObjectName, string callbackMethod);
	void TweetImageWithCallback(string text, string imgName, string callbackTargetGameObjectName, string callbackMethod);
	void TweetImageWithCallback(string text, string url, string imgName, string callbackTargetGameObjectName, string callbackMethod);
	void FacebookWithCallback(string text, string callbackTargetGameObjectName, string callbackMethod);
	void FacebookScreenshotWithCallback(string text, string callbackTargetGameObjectName, string callbackMethod);
	void FacebookImageWithCallback(string text, string image, string callbackTargetGameObjectName, string callbackMethod);

	/// <summary>
	/// Registers the target and method names for battery level and state callbacks; GetBatteryLevel
	/// and GetBatteryState return strings.
	/// </summary>
	void InitBatteryListener(string callbackTargetGameObjectName, string callbackBatteryLevelMethod, string callbackBatteryStateMethod);
	string GetBatteryLevel();
	string GetBatteryState();
}
