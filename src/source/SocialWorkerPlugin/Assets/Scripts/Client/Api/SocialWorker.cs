// Stand-in for the SocialWorker plug-in's native share bridge (SWorker.SocialWorker), the device's share sheet, which
// these machines lack. It sits beside the plug-in's SocialWorkerResult, which is in the game's tree. Each post writes
// what it was given to the log and answers Success.
using System;
using UnityEngine;

namespace SWorker
{
	public static class SocialWorker
	{
		public static void PostTwitter(string message, string url, Action<SocialWorkerResult> onResult = null) => Share("Twitter", message, url, onResult);

		public static void PostLine(string message, string imagePath, Action<SocialWorkerResult> onResult = null) => Share("LINE", message, imagePath, onResult);

		public static void PostMail(string[] to, string[] cc, string[] bcc, string subject, string message, string imagePath, Action<SocialWorkerResult> onResult = null) => Share("mail", subject + "\n" + message, imagePath, onResult);

		static void Share(string app, string message, string attachment, Action<SocialWorkerResult> onResult)
		{
			Debug.Log("SocialWorker share to " + app + ": " + message + (attachment == null ? "" : "\n" + attachment));
			onResult?.Invoke(SocialWorkerResult.Success);
		}
	}
}
