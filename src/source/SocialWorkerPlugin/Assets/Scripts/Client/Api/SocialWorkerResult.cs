namespace SWorker
{
	/// <summary>
	/// APIコールバック結果
	/// </summary>
	public enum SocialWorkerResult
	{
		/// <summary>
		/// 成功
		/// </summary>
		Success,
		/// <summary>
		/// 処理できない
		/// </summary>
		NotAvailable,
		/// <summary>
		/// 失敗
		/// </summary>
		Error
	}
}
