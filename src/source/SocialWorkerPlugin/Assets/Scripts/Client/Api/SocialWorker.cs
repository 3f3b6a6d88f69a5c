// Stand-in for the SocialWorker plug-in's native share bridge (SWorker.SocialWorker). It sits beside the plug-in's
// SocialWorkerResult, which is in the game's tree. No share app exists here, so each post answers NotAvailable.
using System;

namespace SWorker
{
	public static class SocialWorker
	{
		public static void PostTwitter(string message, string url, Action<SocialWorkerResult> onResult = null) => onResult?.Invoke(SocialWorkerResult.NotAvailable);

		public static void PostLine(string message, string imagePath, Action<SocialWorkerResult> onResult = null) => onResult?.Invoke(SocialWorkerResult.NotAvailable);

		public static void PostMail(string[] to, string[] cc, string[] bcc, string subject, string message, string imagePath, Action<SocialWorkerResult> onResult = null) => onResult?.Invoke(SocialWorkerResult.NotAvailable);
	}
}
