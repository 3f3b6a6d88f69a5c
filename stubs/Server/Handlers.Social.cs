// Stand-in for the game's server: friends and friend requests, BP sending, gift coupons, presents and missions.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static PriveFen.Server.Store;

namespace PriveFen.Server
{
	public partial class Handlers
	{
		const int BoostTime = 3600;	// the gift boost lasts an hour
		int FriendMax(JObject u) => I(s.Data(u)["capacity_friend"]) + I(s.Data(u)["adjust_friend"]);
		// unread: received gifts not opened yet (the client reads only those)
		int UnreadGifts(int uid) => s.Rows("user_gift").Count(g => I(g["user_id"]) == uid && (string)g["type"] == "receive" && g["read_at"] == null && !(bool)g["is_used"]);

		JObject GiftView(JObject g)
		{
			var v = (JObject)g.DeepClone();
			JObject Who(JToken id) { var x = s.Find("user", I(id)); return x == null ? null : new JObject { ["id"] = x["id"], ["name"] = x["name"], ["code"] = x["code"] }; }
			v["from_user"] = Who(g["from_user_id"]);
			v["to_user"] = Who(g["to_user_id"]);
			var c = s.Find("coupon", I(g["item_id"]));
			if (c != null) v["coupon"] = c;
			// the campaign item: what the lists and pages show of the coupon
			if (c != null) v["campaign_item"] = new JObject(c.Properties().Where(x => new[] { "id", "store_name", "product_code", "coupon_name", "display_type", "campaign_name_merchant", "is_active", "image_version", "image_format", "image_url" }.Contains(x.Name)));
			v["gift_point"] ??= I(s.Setting("prices")["gift_point_per_coupon"], 1);
			return v;
		}

		JObject Gifts(JObject p, System.Func<JObject, int, bool> which)
		{
			int uid = Uid(Me(p));
			return new JObject { ["list"] = new JArray(s.Rows("user_gift").Where(g => which(g, uid)).Select(GiftView)) };
		}

		JObject FriendRequest(JObject p)
		{
			var r = s.Rows("friend_request").FirstOrDefault(x => I(x["user_id_from"]) == I(p["user_id_from"]) && I(x["user_id_to"]) == I(p["user_id_to"]) && (bool)x["is_active"]);
			return r ?? throw new RpcError(-32404, "friend request not found");
		}

		/// <summary>The user's missions with their progress (the mission's counter against its denominator).</summary>
		IEnumerable<JObject> Missions(JObject u)
		{
			var accepted = u["accepted_missions"] as JArray ?? new JArray();
			return s.Rows("mission").Where(m => (bool?)m["is_active"] != false).Select(m =>
			{
				int den = I(m["data"]?["denominator"], 1), num = System.Math.Min(den, I(u["counters"]?[(string)m["data"]?["counter"] ?? ""]));
				return new JObject
				{
					["id"] = m["id"], ["user_id"] = u["id"], ["mission_id"] = m["id"], ["progress"] = num * 100 / den, ["is_active"] = true, ["can_challenge"] = true,
					["is_complete"] = num >= den, ["is_accept"] = accepted.Any(a => (int)a == (int)m["id"]),
					["data"] = new JObject { ["numerator"] = num, ["denominator"] = den }, ["mission"] = m,
				};
			});
		}

		void AddSocialHandlers()
		{
			On("friend.findByUser", p => new JObject { ["list"] = new JArray(s.Rows("friend", "user_id", Me(p)["id"]).Select(s.FriendRow)) });
			On("friend.findCouponFriend", p => new JObject { ["list"] = new JArray(s.Rows("friend", "user_id", Me(p)["id"]).Select(s.FriendRow)) });
			On("friend.findBPFriend", p =>
			{
				var u = Me(p);
				var sent = u["sent_bp"]?[Today] as JArray ?? new JArray();
				return new JObject { ["list"] = new JArray(s.Rows("friend", "user_id", u["id"]).Where(f => !sent.Any(x => I(x) == I(f["user_id_to"]))).Select(s.FriendRow)) };
			});
			On("friend.destroy", p =>
			{
				var u = Me(p);
				int a = Uid(u), b = I(p["user_id_to"]);
				if (!s.IsFriend(a, b)) throw new RpcError(-32400, "not a friend");
				s.Remove("friend", f => (I(f["user_id"]) == a && I(f["user_id_to"]) == b) || (I(f["user_id"]) == b && I(f["user_id_to"]) == a));
				return Ok;
			});
			void SendBp(JObject u, int to)
			{
				if (!s.IsFriend(Uid(u), to)) throw new RpcError(-32400, "not a friend");
				var all = u["sent_bp"] as JObject;
				if (all?[Today] == null) u["sent_bp"] = all = new JObject { [Today] = new JArray() };
				var sent = (JArray)all[Today];
				if (sent.Any(x => I(x) == to)) return;
				sent.Add(to);
				s.AddTo(s.User(to), "bp_stock", 1);
			}
			// sendBP: user_id is the friend who receives, send_user_id the sender
			On("friend.sendBP", p => { SendBp(s.User((int?)p["send_user_id"]), I(p["user_id"])); return Ok; });
			On("friend.sendBPAll", p => { var u = Me(p); foreach (var f in s.Friends(Uid(u)).ToList()) SendBp(u, Uid(f)); return Ok; });

			On("friendRequest.findByRequestList", p =>
			{
				int uid = Uid(Me(p));
				JObject View(JObject r, string other) { var v = (JObject)r.DeepClone(); v["user_data"] = s.UserView(s.User(I(r[other])), false); return v; }
				return new JObject
				{
					["receiver"] = new JArray(s.Rows("friend_request").Where(r => I(r["user_id_to"]) == uid && (bool)r["is_active"]).Select(r => View(r, "user_id_from"))),
					["sender"] = new JArray(s.Rows("friend_request").Where(r => I(r["user_id_from"]) == uid && (bool)r["is_active"]).Select(r => View(r, "user_id_to"))),
				};
			});
			On("friendRequest.submit", p =>
			{
				var from = s.Find("user", (int?)p["user_id_from"]) ?? throw new RpcError(-32400, "user not found");
				var to = s.Find("user", (int?)p["user_id_to"]) ?? throw new RpcError(-32400, "user not found");
				if (Uid(from) == Uid(to) || s.IsFriend(Uid(from), Uid(to))) throw new RpcError(-32409, "cannot request this user");
				if (s.Friends(Uid(from)).Count() >= FriendMax(from)) throw new RpcError(-32411, "own friend list full");
				if (s.Friends(Uid(to)).Count() >= FriendMax(to)) throw new RpcError(-32402, "their friend list full");
				int max = I(s.Setting("prices")["friend_request_max"], 20);
				if (s.Rows("friend_request").Count(x => I(x["user_id_from"]) == Uid(from) && (bool)x["is_active"]) >= max) throw new RpcError(-32403, "too many requests sent");
				if (s.Rows("friend_request").Count(x => I(x["user_id_to"]) == Uid(to) && (bool)x["is_active"]) >= max) throw new RpcError(-32407, "their requests are full");
				// status: 1 = their request to me accepted, 2 = already applied, 3 = applied again, 0 = applied
				var theirs = s.Rows("friend_request").FirstOrDefault(x => I(x["user_id_from"]) == Uid(to) && I(x["user_id_to"]) == Uid(from) && (bool)x["is_active"]);
				if (theirs != null) { theirs["is_active"] = false; s.MakeFriends(Uid(from), Uid(to)); return new JObject { ["id"] = theirs["id"], ["status"] = 1 }; }
				var r = s.Rows("friend_request").LastOrDefault(x => I(x["user_id_from"]) == Uid(from) && I(x["user_id_to"]) == Uid(to));
				int status = r == null ? 0 : (bool)r["is_active"] ? 2 : 3;
				if (r == null) r = s.Add("friend_request", new JObject { ["user_id_from"] = from["id"], ["user_id_to"] = to["id"] });
				r["is_active"] = true; r["is_denied"] = false; r["is_canceled"] = false;
				return new JObject { ["id"] = r["id"], ["status"] = status };
			});
			On("friendRequest.accept", p =>
			{
				var r = FriendRequest(p);
				var from = s.User(I(r["user_id_from"]));
				var to = s.User(I(r["user_id_to"]));
				if (s.Friends(Uid(to)).Count() >= FriendMax(to)) throw new RpcError(-32406, "own friend list full");
				if (s.Friends(Uid(from)).Count() >= FriendMax(from)) throw new RpcError(-32405, "their friend list full");
				r["is_active"] = false;
				s.MakeFriends(Uid(from), Uid(to));
				return Ok;
			});
			On("friendRequest.reject", p => { var r = FriendRequest(p); r["is_active"] = false; r["is_denied"] = true; return Ok; });
			On("friendRequest.cancel", p => { var r = FriendRequest(p); r["is_active"] = false; r["is_canceled"] = true; return Ok; });
			On("friendRequest.findCodeSearch", p =>
			{
				var u = Me(p);
				var other = s.UserByCode((string)p["user_code"]);
				if (other == null || Uid(other) == Uid(u)) throw new RpcError(-32404, "user not found");
				if (s.Friends(Uid(u)).Count() >= FriendMax(u)) throw new RpcError(-32406, "own friend list full");
				if (s.Friends(Uid(other)).Count() >= FriendMax(other)) throw new RpcError(-32405, "their friend list full");
				return s.UserView(other, false);
			});

			On("userGift.countUnread", p => new JObject { ["value"] = UnreadGifts(Uid(Me(p))) });
			On("userGift.read", p =>
			{
				var g = s.Get("user_gift", (int?)p["id"], "gift");
				g["read_at"] ??= Now;
				return Ok;
			});
			On("userGift.useCoupon", p =>
			{
				var u = Me(p);
				var g = s.Get("user_gift", (int?)p["id"], "gift");
				if (I(g["user_id"]) != Uid(u)) throw new RpcError(-32404, "gift not found");
				if ((bool)g["is_used"]) throw new RpcError(-32400, "coupon already used");
				g["is_used"] = true;
				g["used_at"] = Now;
				g["read_at"] ??= Now;
				Count(u, "coupon");
				return GiftView(g);
			});
			On("friend.sendCoupon", p =>
			{
				// user_id is the friend who receives, send_user_id the sender
				var u = s.User((int?)p["send_user_id"]);
				int to = I(p["user_id"]);
				var g = s.Get("user_gift", (int?)p["user_gift_id"], "gift");
				if (I(g["user_id"]) != Uid(u) || (bool)g["is_used"]) throw new RpcError(-32410, "gift cannot be sent");
				if (to == Uid(u) || !s.IsFriend(Uid(u), to)) throw new RpcError(-32406, "not a friend");
				if (I(g["expired_at"]) != 0 && I(g["expired_at"]) < Now) throw new RpcError(-32408, "gift expired");
				g["from_user_id"] = u["id"];
				g["to_user_id"] = to;
				g["user_id"] = to;
				g["type"] = "receive";
				g["sent_at"] = Now;
				g["received_at"] = Now;
				g.Remove("read_at");	// unread for the friend
				int point = I(s.Setting("prices")["gift_point_per_coupon"], 1);
				s.AddTo(u, "gift_point", point);
				// a coupon sent while not boosted starts the gift boost for its fixed time
				bool boost = I(s.Data(u)["boosted_until"]) <= Now;
				if (boost) s.Data(u)["boosted_until"] = Now + BoostTime;
				return new JObject { ["gift_point"] = point, ["user_data"] = s.UserData(u), ["is_boosted"] = boost };
			});
			On("userGift.coupon.listUpAdd", p => Gifts(p, (g, uid) => I(g["user_id"]) == uid && (string)g["type"] == "add" && !(bool)g["is_used"]));
			On("userGift.coupon.listUpReceive", p => Gifts(p, (g, uid) => I(g["user_id"]) == uid && (string)g["type"] == "receive" && !(bool)g["is_used"]));
			On("userGift.coupon.history.listUpAdded", p => Gifts(p, (g, uid) => (I(g["user_id"]) == uid && (string)g["type"] == "add") || I(g["from_user_id"]) == uid));
			On("userGift.coupon.history.listUpSent", p => Gifts(p, (g, uid) => I(g["from_user_id"]) == uid && g["sent_at"] != null));
			On("userGift.coupon.history.listUpUsed", p => Gifts(p, (g, uid) => I(g["user_id"]) == uid && (bool)g["is_used"]));
			foreach (var ex in new[] { "coupon.listUpAdd", "coupon.listUpReceive", "coupon.history.listUpAdded", "coupon.history.listUpSent", "coupon.history.listUpUsed" })
			{
				var h = Table[P + "userGift." + ex];
				On("userGift." + ex + "Ex", p =>
				{
					var r = (JObject)h(p);
					var ids = Ids(p["id"]);
					if (ids.Count > 0) r["list"] = new JArray(r["list"].Where(g => ids.Contains(I(g["id"]))));
					return r;
				});
			}

			On("userPresent.findByUserEx", p => new JObject { ["list"] = new JArray(s.Rows("user_present").Where(r => I(r["user_id"]) == Uid(Me(p)) && !(bool)r["is_accept"])) });
			On("userPresent.accept", p =>
			{
				var u = Me(p);
				var r = new JObject { ["gold"] = 0, ["crystal"] = 0, ["bp"] = 0, ["pawn"] = new JArray(), ["sphere"] = new JArray(), ["coupon"] = new JArray() };
				foreach (var id in Ids(p["id"]))
				{
					var pr = s.Get("user_present", id, "present");
					if (I(pr["user_id"]) != Uid(u) || (bool)pr["is_accept"]) continue;
					string type = (string)pr["item_type"];
					var row = s.Grant(u, type, (int?)pr["item_id"], I(pr["amount"], 1));
					string sum = type.StartsWith("crystal") ? "crystal" : type;
					if (r[sum]?.Type == JTokenType.Integer) r[sum] = I(r[sum]) + I(pr["amount"], 1);
					else if (type == "coupon") ((JArray)r["coupon"]).Add(s.Find("coupon", (int?)pr["item_id"]));
					else if (row != null) ((JArray)r[type]).Add(new JObject { ["id"] = row[type + "_id"] });	// the master id: the client names it by CharaInfo/SphereInfo
					pr["is_accept"] = true;
					pr["updated_at"] = Now;
				}
				return r;
			});
			On("missionActivity.findByUser", p =>
			{
				var list = Missions(Me(p));
				if ((bool?)p["is_accept"] == false) list = list.Where(m => !(bool)m["is_accept"]);
				return new JObject { ["list"] = new JArray(list) };
			});
			On("missionActivity.accept", p =>
			{
				var u = Me(p);
				var ids = Ids(p["mission_id"]);
				var r = new JObject { ["gold"] = 0, ["crystal"] = 0, ["pawn"] = new JArray(), ["sphere"] = new JArray(), ["coupon"] = new JArray(), ["present"] = new JObject { ["pawn"] = new JArray(), ["sphere"] = new JArray(), ["gold"] = new JArray(), ["crystal"] = new JArray() } };
				var accepted = (JArray)(u["accepted_missions"] ??= new JArray());
				foreach (var m in Missions(u).Where(m => ids.Contains(I(m["mission_id"])) && (bool)m["is_complete"] && !(bool)m["is_accept"]).ToList())
				{
					foreach (var b in m["mission"]["data"]?["gift_box"] ?? new JArray())
					{
						string type = (string)b["type"];
						var row = s.Grant(u, type, (int?)b["item_id"], I(b["amount"], 1));
						string sum = type.StartsWith("crystal") ? "crystal" : type;
						if (r[sum]?.Type == JTokenType.Integer) r[sum] = I(r[sum]) + I(b["amount"], 1);
						else if (type == "coupon") ((JArray)r["coupon"]).Add(s.Find("coupon", (int?)b["item_id"]));
						else if (row != null) ((JArray)r[type]).Add(new JObject { ["id"] = row[type + "_id"] });	// the master id: the client names it by CharaInfo/SphereInfo
					}
					accepted.Add(m["mission_id"]);
				}
				return r;
			});
		}
	}
}
