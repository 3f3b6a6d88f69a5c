using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftGachaPlay1Response : ResponseBody
	{
		// [JsonName("result")] は、レスポンス(JSON)の"result" を、このオブジェクトにマッピングするために必要です。
		// 自動生成するために通信テーブルにも JSON ノードの定義が必要ですので、必ず　result　で指定してください。
		// ※ Unity版では、result は JSON でも { } で返却されていますが、互換性を持たせたいので、それに対応させています。

		[JsonName("result")]
		public DorrotoGiftGachaPlay1ResultData result;
		
		/// <summary>
		/// クーポン名取得
		/// </summary>
		public string CouponName
		{
			get
			{
				// No coupon gives an empty string rather than null, so text can be shown directly.
				if(result.coupon_data == null) return string.Empty;
				return result.coupon_data.coupon.coupon_name;
			}
		}
		
		/// <summary>
		/// ガチャ結果
		/// </summary>
		public List<Gacha_Play> GachaResultList
		{
			get{ return result.list; }
		}
		
		/// <summary>
		/// ガチャ結果(単発)
		/// </summary>
		public Gacha_Play GachaResultData
		{
			// First takes the first entry and throws if the list is empty.
			get{ return result.list.First(); }
		}
		
		/// <summary>
		/// クーポン残り在庫
		/// </summary>
		public bool IsCouponStock
		{
			get
			{
				// A missing coupon_remain counts as out of stock, the same as 0.
				var a = result.coupon_remain;
				return a.HasValue && a.Value > 0;
			}
		}
	}

	/// <summary>
	/// Besides the draw list, this carries coupon_remain and coupon_data, which the play10 result
	/// does not.
	/// </summary>
	public class DorrotoGiftGachaPlay1ResultData
	{
		public int? coupon_remain { get; set; } //クーポン残数
		public Coupon_Data coupon_data { get; set; }
		public List<Gacha_Play> list { get; set; } //ガチャリスト
	}

	public class Coupon_Data
	{
		public int? id { get; set; } //クーポンマスタID
		public Coupon_Data_Detail coupon { get; set; }
	}

	public class Coupon_Data_Detail
	{
		public string coupon_name { get; set; } //クーポン名
		public string image_format { get; set; } //画像取得フォーマット
		public string image_url { get; set; } //画像URL
	}
	
	public class Gacha_Play
	{
		public Game_Pawn_TableJson pawn_data { get; set; } //キャラマスターデータ
		public int? level_skill { get; set; } //レベルスキルの解放数
		public bool? is_new { get; set; } //初獲得かどうか
	}
}
