using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.pawnTag.all'のリクエスト
	/// </summary>
	public class DorrotoGiftPawnTagAllRequest: RequestParam
	{
        /// <summary>
        /// Every new request starts with cache use on. Set on_cache after construction to change
        /// it. All date filters start as null.
        /// </summary>
        public DorrotoGiftPawnTagAllRequest()
        {
            this.on_cache = true;
        }

		//クラス共通処理
		public static readonly string PROCEDURE = "dorroto.gift.pawnTag.all";

		/// <summary>
		/// Returns the shared PROCEDURE constant.
		/// </summary>
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		/// <summary>
		/// The reply is read into the pawnTag all response type.
		/// </summary>
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftPawnTagAllResponse);
		}

        /// <summary>
        /// キャッシュを使用するか
        /// </summary>
	    public bool? on_cache { get; set; }

		/// <summary>
		/// 作成日時 以降
		/// </summary>
		public int? created_at__more { get; set; }

		/// <summary>
		/// 作成日時 以上
		/// </summary>
		public int? created_at__orMore { get; set; }

		/// <summary>
		/// 作成日時 以前
		/// </summary>
		public int? created_at__less { get; set; }

		/// <summary>
		/// 作成日時 以下
		/// </summary>
		public int? created_at__orLess { get; set; }

		/// <summary>
		/// 更新日時 以降
		/// </summary>
		public int? updated_at__more { get; set; }

		/// <summary>
		/// 更新日時 以上
		/// </summary>
		public int? updated_at__orMore { get; set; }

		/// <summary>
		/// 更新日時 以前
		/// </summary>
		public int? updated_at__less { get; set; }

		/// <summary>
		/// 更新日時 以下
		/// </summary>
		public int? updated_at__orLess { get; set; }

	}
}
