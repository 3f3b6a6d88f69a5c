// Stand-in for the native bridge that reads the device's Android ID: one id made at first use and kept in PlayerPrefs.
using System;
using UnityEngine;

public static class AndroidIdRetriever
{
	const string KEY = "AndroidIdRetriever.id";

	public static string Retrieve()
	{
		if (!PlayerPrefs.HasKey(KEY))
		{
			PlayerPrefs.SetString(KEY, Guid.NewGuid().ToString("N").Substring(0, 16));
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetString(KEY);
	}
}
