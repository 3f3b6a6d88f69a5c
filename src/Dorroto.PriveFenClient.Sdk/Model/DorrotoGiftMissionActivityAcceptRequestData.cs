/*
 * Carries the parameters for the mission-activity accept call: GetProcedure returns the fixed
 * procedure name and GetResponseType names DorrotoGiftMissionActivityAcceptResponse as the reply
 * type to pair with it. The constructor sets nothing, so user_id and the mission_id list stay null
 * until the caller assigns them.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMissionActivityAcceptRequest : RequestParam
	{
		//プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.missionActivity.accept";
		// プロシージャー名
		public override string GetProcedure () {
			return PROCEDURE;
		}

		// レスポンスの型を指定
		public override Type GetResponseType () {
			return typeof( DorrotoGiftMissionActivityAcceptResponse );
		}

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// ミッションID 
		/// </summary>
		public List<int> mission_id{ get; set; }

		public DorrotoGiftMissionActivityAcceptRequest ()
		{

		}
	}
}
