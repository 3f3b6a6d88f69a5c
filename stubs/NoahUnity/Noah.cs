// Stand-in for the Noah ad/offer-wall SDK (NoahUnity): no ad network. A connect answers on the next frame that it is
// connected, and an offer wall asked for answers that it has no offer: nothing is ever shown or rewarded.
using System.Collections;

namespace NoahUnity
{
	public delegate void NoahCallback(Hashtable json);
	public delegate void NoahStringCallback(string arg);

	public class Noah
	{
		public enum ResultState { Success, Failure }

		static Noah instance;
		public static Noah Instance => instance ?? (instance = new Noah());

		public NoahCallback commitCallback, connectCallback, deleteCallback, getPointCallback, GUIDCallback, purchasedCallback,
			usedPointCallback, getBannerViewCallback, showBannerViewCallback, reviewCallback, getRewardViewCallback,
			showRewardViewCallback, offerCallback, shopCallback;
		public NoahStringCallback noahBannerWallViewControllerDidFnishCallback, noahOfferViewControllerDidDisappearCallback;

		public void Connect(string consumerKey, string secretKey, string actionId)
		{
			UnityEngine.StandIn.Player.Post(() =>
			{
				connectCallback?.Invoke(new Hashtable { { "result", true } });
			});
		}
		public void Offer()
		{
			UnityEngine.StandIn.Player.Post(() =>
			{
				offerCallback?.Invoke(new Hashtable { { "result", false }, { "retry", 0 } });
				offerCallback = null;
			});
		}
		public void Close() { }
		public void Suspend() { }
		public void Resume() { }
		public void CloseBanner() { }
	}

	/// <summary>What the native SDK calls (by UnitySendMessage) on the game's handler object.</summary>
	public interface NoahHandlerInterface
	{
		void On15minutes();
		void OnCommit(string arg);
		void OnConnect(string arg);
		void OnDelete(string arg);
		void OnGetPoint(string arg);
		void OnGUID(string arg);
		void OnPurchased(string arg);
		void OnUsedPoint(string arg);
		void OnBannerView(string arg);
		void OnReview(string arg);
		void OnRewardView(string arg);
		void OnOffer(string arg);
		void OnShop(string arg);
		void NoahBannerWallViewControllerDidFnish(string arg);
		void NoahOfferViewControllerDidDisappear(string arg);
	}
}
