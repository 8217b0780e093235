/*
 * Sends one Application_Version analytics event at Start, carrying the app's version string under
 * the Version key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class YP_VersionNumber : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		string analyticsName = "Application_Version";
		Dictionary<string, object> analyticsProperties = new Dictionary<string, object>();
		analyticsProperties.Add("Version", Application.version);
		Analytics.CustomEvent(analyticsName, analyticsProperties);
	}
}
