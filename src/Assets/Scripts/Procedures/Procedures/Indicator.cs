/*
 * Shows the NowLoading indicator at most once per instance until it is stopped. StartWithIndicator
 * opens it only when useIndicator is on and it is not already showing. StopWithIndicator closes it
 * only if this instance opened it, so with useIndicator off both calls do nothing. displayTips is
 * read at the moment the indicator starts.
 */
namespace Dorroto.PriveFenClient.Sdk.Net
{
	/// <summary>
	/// 通信中のインジケータ (NowLoading) を出す処理の基底
	/// </summary>
	public class Indicator
	{
		bool useIndicator;
		bool isIndicating;

		/// <summary>
		/// インジケータに Tips を出すか
		/// </summary>
		public bool displayTips { get; set; }

		public Indicator(RequestIndicator baseBehaviour, bool useIndicator)
		{
			this.useIndicator = useIndicator;
		}

		public void StartWithIndicator()
		{
			if (!useIndicator || isIndicating)
				return;

			isIndicating = true;
			NowLoading.StartNowLoading(Constants.ACTIVITY_INDICATOR_FADE_TIME, displayTips);
		}

		public void StopWithIndicator()
		{
			if (!isIndicating)
				return;

			isIndicating = false;
			NowLoading.StopNowLoading(Constants.ACTIVITY_INDICATOR_FADE_TIME);
		}
	}

	/// <summary>
	/// 1 件ずつ送る Procedures の基底
	/// </summary>
	public class ProceduresBase : Indicator
	{
		public ProceduresBase(RequestIndicator baseBehaviour, bool useIndicator)
			: base(baseBehaviour, useIndicator)
		{
		}
	}
}
