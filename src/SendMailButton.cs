/*
 * Opens the device's mail client with a support message: the localized body template is filled
 * with the player UID, bundle version, device model and operating system, and a second localized
 * text is appended.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SendMailButton : MonoBehaviour
{
	public void OnClick()
	{
		ClickHandler();
	}

	
	public static void ClickHandler()
	{
		string operatingSystem = SystemInfo.operatingSystem;
		string deviceModel = SystemInfo.deviceModel;
		string uID = PlayerInfo.UID;
		string bundleVersion = BundleUtilities.BundleVersion;

		string subject = Localization.Get("EmailSubjectKey");
		string body = Localization.Get("EmailBodyKey1");
		body = string.Format(body, uID, bundleVersion, deviceModel, operatingSystem);
		string passedParams = Localization.Get("EmailBodyKey2");
		SendMail("support@studio.example", subject, body + passedParams);
	}

	public static void SendMail(string email, string subject, string body)
	{
		string addr = "mailto:" + email + "?subject=" + WWW.EscapeURL(subject) + "&body=" + WWW.EscapeURL(body);
		// EscapeURL writes spaces as '+', which is replaced with %20 so mail clients show spaces.
		addr = addr.Replace("+", "%20");
		Application.OpenURL(addr);
	}
}
