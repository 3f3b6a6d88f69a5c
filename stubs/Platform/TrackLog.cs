// Stand-in for the game's analytics bridge (TrackLog, events sent to a tracking SDK): writes each event to the log.
using UnityEngine;

public static class TrackLog
{
	public static void EventTutorial() => Debug.Log("TrackLog: tutorial");
	public static void EventStage5() => Debug.Log("TrackLog: stage 5");
	public static void EventStage10() => Debug.Log("TrackLog: stage 10");
	public static void EventStage20() => Debug.Log("TrackLog: stage 20");
	public static void EventStage30() => Debug.Log("TrackLog: stage 30");
	public static void EventLevel10() => Debug.Log("TrackLog: level 10");
	public static void SendPayment(string productName, int price) => Debug.Log("TrackLog: payment " + productName + " " + price);
}
