/*
 * Maps the recording lookup response: the JSON result becomes a result-data object whose
 * recording_list is surfaced as BattleRecordingList.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{

	/// <summary>
	/// 'dorroto.gift.multiplayRecording.getRecording'のレスポンス
	/// </summary>
	public class DorrotoGiftMultiplayRecordingResponse : ResponseBody
	{

		[JsonName("result")]
		public DorrotoGiftMultiplayRecordingResultData result;

        //記録リスト
        public List<Recording> BattleRecordingList
        {
            // Returns the deserialized list reference itself, so result must be non-null first.
            get { return result.recording_list; }
        }
    }

	/// <summary>
	/// 'dorroto.gift.multiplayRecording.getRecording'のレスポンスのresult部
	/// </summary>
	public class DorrotoGiftMultiplayRecordingResultData
	{
        public List<Recording> recording_list { get; set; }
    }
}
