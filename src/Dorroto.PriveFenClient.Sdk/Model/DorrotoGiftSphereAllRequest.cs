/*
 * Request for every sphere; on_cache begins as true, the created_at and updated_at fields are
 * nullable and unset, and the overrides fix procedure and reply type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Spheres
	/// </summary>
	public class DorrotoGiftSphereAllRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// サーバ | クライアント情報をキャッシュで取得するか
		/// </summary>
		public bool?  on_cache { get; set; } = true;

		/// <summary>
		/// Nullable int with no default, so it remains null unless assigned.
		/// </summary>
		public int?  created_at__more { get; set; }

		public int?  created_at__orMore { get; set; }

		public int?  created_at__less { get; set; }

		public int?  created_at__orLess { get; set; }

		public int?  updated_at__more { get; set; }

		public int?  updated_at__orMore { get; set; }

		public int?  updated_at__less { get; set; }

		public int?  updated_at__orLess { get; set; }

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.sphere.all";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// Shared static value, identical for all instances.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftSphereAllResponse);
		}		
	}
}
