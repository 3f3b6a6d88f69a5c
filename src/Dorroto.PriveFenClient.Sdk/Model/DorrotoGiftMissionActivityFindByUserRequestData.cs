/*
 * Builds the find-by-user query for mission activity, naming its procedure and
 * DorrotoGiftMissionActivityFindByUserResponse as reply type. The constructor fills in every
 * filter flag, so a request left untouched still sends a full set of filters.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMissionActivityFindByUserRequest : RequestParam
	{
		//プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.missionActivity.findByUser";
		// プロシージャー名
		public override string GetProcedure () {
			return PROCEDURE;
		}

		// レスポンスの型を指定
		public override Type GetResponseType () {
			return typeof( DorrotoGiftMissionActivityFindByUserResponse );
		}
		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// 有効なミッションを取得するかどうか
		/// </summary>
		public bool? is_active { get; set; }
		/// <summary>
		/// true:受領していないミッション false:受領もしくは未所持ミッション
		/// </summary>
		public bool? is_accept { get; set; }
		/// <summary>
		/// 有効もしくは完了済みのミッションを取得するかどうか
		/// </summary>
		public bool? is_active_or_complete { get; set; }
		/// <summary>
		/// 有効期間内のミッションを取得するかどうか
		/// </summary>
		public bool? is_valid { get; set; }
		/// <summary>
		/// true:ミッション取得 false:ミッションそのものを省略
		/// </summary>
		public bool? with_mission { get; set; }
		/// <summary>
		/// 有効なミッション情報を含めるかどうか
		/// </summary>
		public bool? with_active_mission { get; set; }

		//コンストラクタ
		public DorrotoGiftMissionActivityFindByUserRequest ()
		{
			// Defaults: is_accept starts false while is_active, is_active_or_complete, is_valid,
			// with_mission and with_active_mission start true; user_id gets no default and stays
			// null. Change a flag after construction to widen or narrow the query.
			is_active = true;
			is_accept = false;
			is_active_or_complete = true;
			is_valid = true;
			with_mission = true;
			with_active_mission = true;
		}
	}
}
