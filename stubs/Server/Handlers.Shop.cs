// Stand-in for the game's server: gacha (draws from the gacha's deck), shop products and purchases, box extensions.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static PriveFen.Server.Store;

namespace PriveFen.Server
{
	public partial class Handlers
	{
		// the gold gacha's one free draw a day
		static bool FreeDraw(JObject u, JObject g) => u != null && (string)g["type"] == "normal" && (string)u["free_gacha_day"] != Today;

		JObject GachaView(JObject u, JObject g)
		{
			var v = (JObject)g.DeepClone();
			var deck = s.Rows("gacha_deck", "gacha_id", g["id"]).ToList();
			v["pickup_pawn"] = new JArray((g["data"]?["pickup"] as JArray ?? new JArray()).Select(id => s.PawnMaster((int?)id)));
			v["pickup_pawn_skill"] = new JArray(v["pickup_pawn"].Select(p => new JObject { ["normal"] = new JObject { ["skill"] = p["skill"]?["normal"]?["skill"] ?? new JObject { ["description"] = "" } }, ["leader"] = new JObject { ["skill"] = p["skill"]?["leader"]?["skill"] ?? new JObject { ["description"] = "" } } }));
			v["info"] = new JObject { ["rate"] = new JArray(deck.GroupBy(d => I(s.Find("pawn", I(d["pawn_id"]))?["data"]?["rarity"])).OrderByDescending(x => x.Key).Select(x => new JObject
			{
				// percentages in thousandths of a percent
				["rarity"] = x.Key, ["percentage"] = deck.Sum(d => I(d["rate"])) == 0 ? 0 : x.Sum(d => I(d["rate"])) * 100000 / deck.Sum(d => I(d["rate"])),
				["pawns"] = new JArray(x.Select(d => new JObject { ["id"] = d["pawn_id"], ["name"] = s.Find("pawn", I(d["pawn_id"]))?["data"]?["name"], ["percentage"] = I(d["rate"]) * 100000 / deck.Sum(e => I(e["rate"])) })),
			})) };
			v["can_normal"] = FreeDraw(u, g);
			v["normal_remain_time"] = (int)(DayStart.AddDays(1) - DateTime.Now).TotalSeconds;
			v["bonus"] ??= new JObject { ["term"] = false, ["count"] = 0, ["count10"] = 0 };
			return v;
		}

		System.Collections.Generic.IEnumerable<JObject> ActiveGachas() => s.Rows("gacha").Where(g => (bool?)g["is_active"] != false && (I(g["start_at"]) == 0 || I(g["start_at"]) <= Now) && (I(g["end_at"]) == 0 || I(g["end_at"]) >= Now));

		JObject PlayGacha(JObject p, int times)
		{
			var u = Me(p);
			var g = ActiveGachas().FirstOrDefault(x => I(x["id"]) == I(p["id"])) ?? throw new RpcError(-32404, "gacha not found: " + p["id"]);
			string currency = (string)g["category"] == "crystal" ? "crystal" : "gold";
			if (times == 1 && FreeDraw(u, g)) u["free_gacha_day"] = Today;
			else s.Pay(u, currency, times == 10 ? I(g["amount10"], I(g["amount"]) * 10) : I(g["amount"]));
			var deck = s.Rows("gacha_deck", "gacha_id", g["id"]).ToList();
			int total = deck.Sum(d => I(d["rate"], 1));
			if (total == 0) throw new RpcError(-32400, "gacha has no deck");
			var list = new JArray();
			// a crystal bundle draws one more (11)
			for (int i = 0; i < (times == 10 && currency == "crystal" ? 11 : times); i++)
			{
				int r = s.Rng.Next(total);
				var d = deck.First(x => (r -= I(x["rate"], 1)) < 0);
				int pawnId = I(d["pawn_id"]);
				bool isNew = !((u["book"] as JArray)?.Any(b => (int)b == pawnId) ?? false);
				var up = s.AddPawn(u, pawnId);
				list.Add(new JObject { ["pawn_data"] = s.PawnMaster(pawnId), ["level_skill"] = up["level_skill"], ["is_new"] = isNew });
			}
			Count(u, "gacha", times);
			var result = new JObject { ["list"] = list, ["coupon_remain"] = 0 };
			// a gift gacha gives one of the available gift coupons with the draw
			var coupons = s.Rows("coupon").Where(c => (bool?)c["is_available"] != false && (bool?)c["is_active"] != false).ToList();
			if ((string)g["type"] == "gift" && coupons.Count > 0)
			{
				var c = coupons[s.Rng.Next(coupons.Count)];
				s.Grant(u, "coupon", I(c["id"]), 1)["source_type"] = "gacha";
				result["coupon_data"] = new JObject { ["id"] = c["id"], ["coupon"] = new JObject { ["coupon_name"] = c["coupon_name"], ["image_format"] = c["image_format"], ["image_url"] = c["image_url"] } };
				result["coupon_remain"] = coupons.Count;
			}
			return result;
		}

		// a sign-in offer: "signin_without" after its days without signing in
		static bool Shows(JObject u, JToken display) => (string)display["display_type"] != "signin_without" || Now - (long?)u["last_signed_at"] >= I(display["days"], 1) * 86400L;

		int Bought(JObject u, JObject product) => s.Rows("shop_activity").Where(a => I(a["user_id"]) == Uid(u) && I(a["product_id"]) == I(product["id"])).Sum(a => I(a["amount"]));

		// bought up to its purchase limit (0 = none)
		bool SoldOut(JObject u, JObject product)
		{
			int limit = I(product["data"]?["conditions"]?["amount"]);
			return limit > 0 && Bought(u, product) >= limit;
		}

		/// <summary>Gives a bought product's goods to the user (no more than its purchase limit); a gold product takes its price first.</summary>
		JObject Deliver(JObject u, JObject product, bool paidWithMoney)
		{
			if (SoldOut(u, product)) throw new RpcError(-32400, "purchase limit reached");
			if (!paidWithMoney) s.Pay(u, "gold", I(product["price"]));
			foreach (var goods in product["data"]?["goods"] ?? new JArray())
			{
				string type = (string)goods["item_type"] ?? (string)goods["gift_type"];
				if (type == "crystal" || (type == "crystal_purchased" && !paidWithMoney)) type = paidWithMoney ? "crystal_purchased" : "crystal_free";
				if (type == "stamina") { s.Data(u)["stamina"] = I(s.Data(u)["stamina"]) + I(goods["amount"]); continue; }
				s.Grant(u, type, (int?)goods["item_id"], I(goods["amount"], 1));
			}
			s.Add("shop_activity", new JObject { ["user_id"] = u["id"], ["product_id"] = product["id"], ["amount"] = 1, ["last_buy_at"] = Now });
			return new JObject { ["status"] = true, ["message"] = "" };
		}

		JObject Product(string iapCode) => s.Rows("product").FirstOrDefault(r => (string)r["iap_code"] == iapCode) ?? throw new RpcError(-32404, "product not found: " + iapCode);

		void AddShopHandlers()
		{
			On("gacha.findActive", p =>
			{
				Me(p);
				var list = ActiveGachas().Where(g => p["type"] == null || (string)p["type"] == "all" || (string)g["type"] == (string)p["type"]).ToList();
				return new JObject { ["list"] = new JArray(list.Select(g => GachaView(Me(p), g))) };
			});
			On("gacha.findActiveByGachaId", p => new JObject { ["list"] = new JArray(ActiveGachas().Where(g => I(g["id"]) == I(p["id"])).ToList().Select(g => GachaView(p["user_id"] == null ? null : Me(p), g))) });
			On("gacha.play1", p => PlayGacha(p, 1));
			On("gacha.play10", p => PlayGacha(p, 10));
			On("product.get", p =>
			{
				var u = Me(p);
				string type = (string)p["shop_type"] ?? "crystal";
				return new JObject
				{
					// store products of the caller's platform and gold-priced ones; limited products while their offer runs
					["list"] = new JArray(s.Rows("product", "shop_type", type).Where(r => (bool?)r["is_active"] != false && ((string)r["account_type"] == "Gold" || p["os_type"] == null || (string)r["account_type"] == (string)p["os_type"]))
						.Where(r => type != "limited" || (I(u["limited_offers"]?[r["id"].ToString()]) > Now && !SoldOut(u, r))).Select(r =>
					{
						var v = type == "limited" ? LimitedView(u, r) : (JObject)r.DeepClone();
						v["shop_activity"] = s.Rows("shop_activity").LastOrDefault(a => I(a["user_id"]) == Uid(u) && I(a["product_id"]) == I(r["id"]));
						v["shop_activity_amount"] = Bought(u, r);
						v["limited_end_at"] ??= -1;
						return v;
					})),
					["list_time_at"] = Now, ["shop_type"] = type,
				};
			});
			On("product.purchaseAtGold", p =>
			{
				var u = Me(p);
				var pr = Product((string)p["iap_code"]);
				if ((string)pr["shop_type"] == "limited" && I(u["limited_offers"]?[pr["id"].ToString()]) <= Now) throw new RpcError(-32400, "offer is over");
				return Deliver(u, pr, false);
			});
			// store purchases: the receipt must carry the store's signature (the billing stand-in's, for a test's paid purchase) and name a product
			On("product.purchaseAtGoogleStore", p =>
			{
				var u = Me(p);
				string data = (string)p["purchase_data"] ?? "";
				if ((string)p["purchase_signature"] != StandInReceipt.Sign(data)) throw new RpcError(-32400, "purchase not verified");
				return Deliver(u, Product((string)Parse(data)["productId"]), true);
			});
			On("product.purchaseAtAppStore", p =>
			{
				Me(p);
				// Every App Store purchase is refused here, whatever receipt it carries, so no
				// goods are ever delivered through this call; a live store server would check the
				// receipt with the App Store and deliver the product when the receipt is valid.
				throw new RpcError(-32400, "purchase not verified");
			});
			On("userExtension.get", p => { Me(p); return new JObject { ["list"] = s.T("extension").DeepClone() }; });
			On("userExtension.run", p =>
			{
				var u = Me(p);
				var ex = s.Get("extension", (int?)p["id"], "extension");
				bool sphere = (string)ex["capacity_type"] == "sphere";
				string key = sphere ? "adjust_sphere" : "adjust_pawn";
				var d = s.Data(u);
				// the box may grow while its capacity is under the extension limit
				if (d[sphere ? "sphere_extension_limit" : "pawn_extension_limit"] is JToken lim && I(d[sphere ? "sphere_max" : "capacity_pawn"]) + I(d[key]) >= I(lim)) throw new RpcError(-32400, "extension limit");
				s.Pay(u, "crystal", I(ex["crystal"]));
				s.AddTo(u, key, I(ex["capacity_adjust"]));
				return Ok;
			});
		}
	}
}
