/*
 * Reply to the story-list call; the "result" object carries story table entries in its list
 * property.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// ストーリー情報リスト取得
	/// </summary>
	public class DorrotoGiftStoryAllResponse : ResponseBody
	{
		/// <summary>
		/// JsonName binds the JSON key "result" to this field.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftStoryAllResultData result;
	}
	
	/// <summary>
	/// ストーリー情報リスト取得
	/// </summary>
	public class DorrotoGiftStoryAllResultData
	{
		/// <summary>
		/// ストーリー情報リスト配列
		/// </summary>
		public List<Game_Story_TableJson>  list { get; set; }
	}
}
