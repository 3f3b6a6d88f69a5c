// Stand-in for the game's server: the dispatch table (procedure name -> handler) and the sign-up, sign-in and home handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static PriveFen.Server.Store;

namespace PriveFen.Server
{
	public partial class Handlers
	{
		const string P = "dorroto.gift.";
		readonly Store s;
		public readonly Dictionary<string, Func<JObject, JToken>> Table = new Dictionary<string, Func<JObject, JToken>>();
		static JArray Ok => new JArray();

		public Handlers(Store store)
		{
			s = store;
			foreach (var m in GetType().GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Where(m => m.Name.StartsWith("Add") && m.Name.EndsWith("Handlers")))
				m.Invoke(this, null);
		}

		void On(string procedure, Func<JObject, JToken> h) => Table[P + procedure] = h;

		// the caller: user_id, else id (user.* calls), else user_id_from (friendRequest.* calls)
		JObject Me(JObject p) => s.User((int?)(p["user_id"] ?? p["id"] ?? p["user_id_from"]));
		static int Uid(JObject u) => (int)u["id"];
		static List<int> Ids(JToken t) => t == null || t.Type == JTokenType.Null ? new List<int>() : t.Type == JTokenType.Array ? t.Select(i => (int)i).ToList() : new List<int> { (int)t };
		// the game's day runs from 04:00 to 04:00 in local time, as the client's Constants.DATE_LOGIN_BONUS_HOUR and UnixTime count it
		const int DayStartHour = 4;
		static DateTime DayStart => DateTime.Now.AddHours(-DayStartHour).Date.AddHours(DayStartHour);
		static string Today => DayStart.ToString("yyyy-MM-dd");

		void CheckWord(string word)
		{
			if (word != null && s.T("ng_word").Any(w => word.IndexOf((string)w, StringComparison.OrdinalIgnoreCase) >= 0))
				throw new RpcError(-32403, "NG word");
		}

		/// <summary>Counts what the user did, for the missions.</summary>
		void Count(JObject u, string counter, int n = 1)
		{
			var c = (JObject)(u["counters"] ??= new JObject());
			c[counter] = I(c[counter]) + n;
		}

		JObject Master(string table) => new JObject { ["is_updated"] = true, ["last_updated_at"] = s.Rows(table).Select(r => I(r["updated_at"])).DefaultIfEmpty(0).Max(), ["list"] = s.T(table).DeepClone() };

		void AddAccountHandlers()
		{
			On("hello", p => new JObject { ["data"] = p["word"] });
			On("user.signUp", p =>
			{
				CheckWord((string)p["name"]);
				var u = SignUp(p);
				return new JObject { ["id"] = u["id"], ["code"] = u["code"], ["secret"] = u["secret"], ["token"] = u["token"], ["systemdate"] = Now };
			});
			On("user.signIn", p =>
			{
				var u = Me(p);
				if (p["code"] != null && (string)p["code"] != (string)u["code"]) throw new RpcError(-32404, "user not found");
				u["token"] = Guid.NewGuid().ToString("N");
				u["last_signed_at"] = u["signed_at"];
				u["signed_at"] = Now;
				return new JObject { ["token"] = u["token"], ["systemdate"] = Now };
			});
			On("user.swearWordCheck", p => { CheckWord((string)p["word"]); return Ok; });
			On("user.set", p =>
			{
				var u = Me(p);
				CheckWord((string)p["name"]);
				CheckWord((string)p["comment"]);
				foreach (var k in new[] { "name", "udid", "device_token", "device_name", "os_type", "os_version", "allow_notification", "tutorial_progress" })
					if (p[k] != null) u[k] = p[k];
				if (p["comment"] != null) s.Data(u)["comment"] = p["comment"];
				u["updated_at"] = Now;
				return Ok;
			});
			On("user.lookup", p => s.UserView(p["code"] != null && p["id"] == null ? s.UserByCode((string)p["code"]) ?? throw new RpcError(-32404, "user not found") : Me(p)));
			On("user.lookupByCode", p => s.UserView(s.UserByCode((string)p["code"]) ?? throw new RpcError(-32404, "user not found")));
			On("master.getAll", p =>
			{
				var r = new JObject();
				foreach (var t in new[] { "story", "episode", "quest", "pawn", "pawn_group", "pawn_tag", "skill", "skill_condition", "skill_group", "sphere", "sphere_group", "tips" }) r[t] = Master(t);
				Me(p)["master_fetched_at"] = Now;
				return r;
			});
			// master data changed (settings.master_updated_at) since the user last fetched it
			On("master.updateCheck", p => new JObject { ["is_updated"] = I(s.Db["settings"]?["master_updated_at"]) > I(Me(p)["master_fetched_at"]) });
			foreach (var t in new[] { "pawn.getAll", "pawnGroup.all", "pawnTag.all", "skill.all", "skillCondition.all", "skillGroup.all", "sphere.all", "sphereGroup.all", "story.all" })
			{
				var table = t.Split('.')[0] switch { "pawnGroup" => "pawn_group", "pawnTag" => "pawn_tag", "skillCondition" => "skill_condition", "skillGroup" => "skill_group", "sphereGroup" => "sphere_group", var x => x };
				On(t, p => new JObject { ["list"] = s.T(table).DeepClone() });
			}
			On("reservation.create", p => Ok);
			On("noah.makeMapID", p => Ok);

			On("userHistorySignIn.fireLoginBonus", p => { FireLoginBonus(Me(p)); return Ok; });
			// the first sign-in call of a day grants the day's bonus; the answer shows the last one granted (source_id = its day) and the start of its login day
			On("userHistorySignIn.findLoginBonus", p =>
			{
				var u = Me(p);
				FireLoginBonus(u);
				return new JObject { ["list"] = new JArray(s.Rows("login_bonus").Select(lb =>
				{
					var v = (JObject)lb.DeepClone();
					v["last_bonus"] = s.Rows("user_present").LastOrDefault(r => I(r["user_id"]) == Uid(u) && (string)r["source_type"] == "login_bonus" && I(r["data"]?["login_bonus_id"]) == I(lb["id"]));
					v["access_time"] = new DateTimeOffset(DateTime.Parse((string)u["last_login_day"]).AddHours(DayStartHour)).ToUnixTimeSeconds();
					return v;
				})) };
			});
			On("userHistorySignIn.findBonus", p =>
			{
				var u = Me(p);
				var list = new JArray(s.Rows("login_bonus").SelectMany(lb => lb["data"]["bonus_list"]).Select(d => d.DeepClone()));
				int days = I(u["login_days"]);
				return new JObject
				{
					["total"] = new JObject { ["list"] = list, ["days"] = days, ["next"] = days + 1, ["next_days"] = 1 },
					["every"] = new JObject { ["list"] = list.DeepClone(), ["days"] = list.Count == 0 ? 0 : (days - 1) % list.Count + 1, ["next"] = list.Count == 0 ? 0 : days % list.Count + 1 },
				};
			});
			On("information.get", p =>
			{
				var u = Me(p);
				var saw = u["saw_information"] as JArray ?? new JArray();
				return new JObject { ["list"] = new JArray(s.Rows("information").Where(i => I(i["start_at"]) <= Now && (I(i["end_at"]) == 0 || I(i["end_at"]) >= Now)).Select(i =>
				{
					var v = (JObject)i.DeepClone();
					v["is_new"] = !saw.Any(x => (int)x == (int)i["id"]);
					return v;
				})) };
			});
			On("information.saw", p =>
			{
				var u = Me(p);
				s.Get("information", (int?)p["information_id"]);
				var saw = (JArray)(u["saw_information"] ??= new JArray());
				if (!saw.Any(x => (int)x == (int)p["information_id"])) saw.Add(p["information_id"]);
				return Ok;
			});
			On("information.lookupByUser", p => Ok);
			On("information.lookupEx", p => Ok);
			On("userData.badge", p =>
			{
				var u = Me(p);
				int uid = Uid(u);
				var ev = RunningRaid();
				var missions = Missions(u).ToList();
				return new JObject
				{
					["raid_event"] = ev != null,
					["rescue"] = ev == null ? 0 : Rescues(uid).Count(),
					["userPresent"] = s.Rows("user_present").Count(r => I(r["user_id"]) == uid && !(bool)r["is_accept"]),
					["friend_request"] = s.Rows("friend_request").Count(r => I(r["user_id_to"]) == uid && (bool)r["is_active"]),
					["user_gift"] = UnreadGifts(uid),
					["mission_day"] = missions.Count(m => (bool)m["is_complete"] && !(bool)m["is_accept"] && (string)m["mission"]["type"] == "daily"),
					["mission_all"] = missions.Count(m => (bool)m["is_complete"] && !(bool)m["is_accept"] && (string)m["mission"]["type"] != "daily"),
					["isValidCampaign"] = false,
					["is_crystal_sale"] = s.Rows("product", "shop_type", "crystal").Any(r => (bool?)r["data"]?["display"]?["is_sale"] == true),
					["last_limited_end_at"] = LimitedEnd(u),
					["user_data"] = s.UserData(u),
				};
			});
			On("userMigration.getCode", p =>
			{
				var u = Me(p);
				u["migration_code"] = s.Rng.Next(10000000, 99999999).ToString();
				return new JObject { ["code"] = u["migration_code"] };
			});
			On("userMigration.useCode", p => UseMigrationCode(p));
			On("userMigration.useCodeByUnsignedUser", p => UseMigrationCode(p));
		}

		JObject SignUp(JObject p)
		{
			var tpl = s.Setting("new_user");
			string code;
			do code = s.Rng.Next(100000000, 999999999).ToString(); while (s.UserByCode(code) != null);
			var u = s.Add("user", new JObject
			{
				["name"] = p["name"], ["code"] = code, ["secret"] = Guid.NewGuid().ToString("N"), ["token"] = Guid.NewGuid().ToString("N"),
				["device_token"] = p["device_token"], ["udid"] = p["udid"], ["device_name"] = p["device_name"], ["os_type"] = p["os_type"], ["os_version"] = p["os_version"],
				["allow_notification"] = true, ["tutorial_progress"] = 0, ["is_test"] = false, ["is_active"] = true, ["signed_at"] = Now,
				["data"] = tpl["data"].DeepClone(),
			});
			int uid = Uid(u);
			s.Data(u)["id"] = uid;
			s.Data(u)["recovered_at"] = Now;
			s.Data(u)["bp_recovered_at"] = Now;
			var starters = ((JArray)tpl["pawns"]).Select(x => (int)x).ToList();
			if (p["element"] != null && tpl["element_pawn"]?[(string)p["element"]] != null) starters.Insert(0, (int)tpl["element_pawn"][(string)p["element"]]);
			var pawns = starters.Select(id => Uid(s.AddPawn(u, id))).ToList();
			for (int no = 1; no <= 5; no++) s.SetTeam(uid, no, pawns.Take(I(tpl["team_size"], 5)));
			foreach (var sp in tpl["spheres"]) s.Grant(u, "sphere", (int)sp, 1);
			foreach (var f in tpl["friends"]) if (s.Find("user", (int)f) != null) s.MakeFriends(uid, (int)f);
			foreach (var f in tpl["friend_requests_from"]) if (s.Find("user", (int)f) != null)
				s.Add("friend_request", new JObject { ["user_id_from"] = f, ["user_id_to"] = uid, ["is_active"] = true, ["is_denied"] = false, ["is_canceled"] = false });
			foreach (var pr in tpl["presents"]) Present(u, (string)pr["item_type"], (int?)pr["item_id"], I(pr["amount"], 1), (string)pr["message"], "system", 0);
			foreach (var g in tpl["gifts"])
			{
				var row = (JObject)g.DeepClone();
				row["user_id"] = uid;
				row["added_at"] ??= Now;
				row["received_at"] ??= row["from_user_id"] == null ? null : Now;
				row["expired_at"] ??= 0;
				row["is_used"] = false;
				s.Add("user_gift", row);
			}
			return u;
		}

		void FireLoginBonus(JObject u)
		{
			if ((string)u["last_login_day"] == Today) return;
			u["last_login_day"] = Today;
			u["last_login_at"] = Now;
			u["login_days"] = I(u["login_days"]) + 1;
			Count(u, "login");
			foreach (var lb in s.Rows("login_bonus"))
			{
				var list = ((JArray)lb["data"]["bonus_list"]).OrderBy(d => I(d["day"])).ToList();
				var day = list[(I(u["login_days"]) - 1) % list.Count];
				foreach (var b in day["bonus"]) Present(u, (string)b["type"], (int?)b["item_id"], I(b["amount"], 1), (string)lb["name"], "login_bonus", I(day["day"]))["data"] = new JObject { ["login_bonus_id"] = lb["id"] };
			}
		}

		JObject Present(JObject u, string itemType, int? itemId, int amount, string message, string source, int sourceId) =>
			s.Add("user_present", new JObject
			{
				["user_id"] = u["id"], ["source_type"] = source, ["source_id"] = sourceId, ["item_type"] = itemType, ["item_id"] = itemId, ["amount"] = amount,
				["message"] = message, ["is_accept"] = false, ["granted_at"] = Now,
			});

		JObject UseMigrationCode(JObject p)
		{
			var u = s.UserByCode((string)p["user_code"]);
			if (u == null || u["migration_code"] == null || (string)u["migration_code"] != (string)p["code"]) throw new RpcError(-32404, "migration code not found");
			u["migration_code"] = null;
			u["token"] = Guid.NewGuid().ToString("N");
			u["secret"] = Guid.NewGuid().ToString("N");
			foreach (var k in new[] { "device_token", "udid", "device_name", "os_type", "os_version", "allow_notification" }) if (p[k] != null) u[k] = p[k];
			return new JObject { ["user_id"] = u["id"], ["user_code"] = u["code"], ["secret"] = u["secret"], ["token"] = u["token"], ["user_name"] = u["name"], ["comment"] = u["data"]["comment"] };
		}
	}
}
