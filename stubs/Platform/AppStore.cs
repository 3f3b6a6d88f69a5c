// Stand-in for the SDK's store bridge (AppStore.Open: opens the game's page in the platform store for an update):
// there is no store, so it only logs.
using UnityEngine;

namespace Dorroto.PriveFenClient.Sdk.Net
{
	public static class AppStore
	{
		public static void Open() => Debug.Log("AppStore: open the store page");
	}
}
