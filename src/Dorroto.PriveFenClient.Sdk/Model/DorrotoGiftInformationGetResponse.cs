/*
 * Maps the JSON "result" of the notice fetch onto a list of notice rows, and derives views from
 * that list with LINQ: a sorted display list, banner URLs, lookup by id, and decoding of each
 * notice's internal_link. Methods that take an int index address result.list in server order, not
 * the order DiaplayList returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftInformationGetResponse : ResponseBody
	{
		// [JsonName("result")] は、レスポンス(JSON)の"result" を、このオブジェクトにマッピングするために必要です。
		// 自動生成するために通信テーブルにも JSON ノードの定義が必要ですので、必ず　result　で指定してください。
		// ※ Unity版では、result は JSON でも { } で返却されていますが、互換性を持たせたいので、それに対応させています。

		[JsonName("result")]
		public DorrotoGiftInformationGetResultData result;
	
		//表示リスト情報
		public List<Information_TableJson> DiaplayList
		{
			get{
				// Builds a new list sorted by updated_at with the newest first, and leaves
				// result.list in its original order.
				return result.list
					.OrderByDescending(c => c.updated_at)
					.ToList();
			}
		}
	
		//バナー画像情報
		public List<string> BannerUrlList
		{
			get{
				// Keeps only notices whose data.is_home_banner is true and returns each one's head
				// image URL, in server order.
				return result.list
					.Where(c => c.data.is_home_banner.Value == true)
					.Select(d => d.image.head.url)
					.ToList();
			}
		}
	
		//お知らせ情報
		public Information_TableJson InformationData (int? id)
		{
			// First throws if no notice has the given id; when the id appears more than once, the
			// earliest match wins.
			return result.list
				.Where(c => c.id == id)
				.First();
		}

		//お知らせ内部リンク情報
		public Constants.InformationInternalLinkTypeNum InternalLinkType(int index)
		{
			// The index counts positions in result.list as received from the server.
			string link = result.list[index].internal_link;
			if(link == null) return Constants.InformationInternalLinkTypeNum.NONE;

			// The null check must come before Contains. Any link containing "info", such as
			// "info_12", maps to INFO; every other link is looked up in the dictionary by its full
			// string.
			if(link.Contains("info")) return Constants.InformationInternalLinkTypeNum.INFO;
			return Constants.InformationInternalLinkTypeDictonary[link];
		}

		public Constants.InformationInternalLinkTypeNum InternalLinkTypeWithId(int? id)
		{
			// Same decoding as InternalLinkType, but it finds the first notice with the id instead
			// of using a position.
			string link = result.list
				.First(c => c.id == id)
				.internal_link;
			if(link == null) return Constants.InformationInternalLinkTypeNum.NONE;

			if(link.Contains("info")) return Constants.InformationInternalLinkTypeNum.INFO;
			return Constants.InformationInternalLinkTypeDictonary[link];
		}

		public int InformationInternalLinkInformationId(int index)
		{
			string link = result.list[index].internal_link;
			if(link == null) return -1;

			if(!link.Contains("info")) return -1;
			// A link like "info_12" loses its "info_" prefix and parses to 12. Links without
			// "info" and null links give -1, so the remainder must be a plain integer.
			return int.Parse(link.Replace("info_", string.Empty));
		}

		public int InformationInternalLinkInformationIdWithId(int? id)
		{
			// Same extraction as the index-based version, applied to the first notice whose id
			// matches.
			string link = result.list
				.First(c => c.id == id)
				.internal_link;
			if(link == null) return -1;

			if(!link.Contains("info")) return -1;
			return int.Parse(link.Replace("info_", string.Empty));
		}
	}

	public class DorrotoGiftInformationGetResultData
	{
		public List<Information_TableJson> list { get; set; } //お知らせリスト
	}
}
