// Stand-in for the game's server: the one store of master data and users, seeded from the JSON files in Data/, and the views the client reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PriveFen.Server
{
	public class Store
	{
		/// <summary>Every table by name (master tables and user tables alike), each a JArray of rows with an "id".</summary>
		public readonly JObject Db = new JObject();
		public readonly Random Rng = new Random(1);
		public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		public Store(string dataDir)
		{
			foreach (var f in Directory.GetFiles(dataDir, "*.json").OrderBy(f => f))
				foreach (var p in ((JObject)Parse(File.ReadAllText(f))).Properties()) Db[p.Name] = p.Value;
			foreach (var p in Rows("pawn").Where(p => p["matrix_of_level"] == null)) p["matrix_of_level"] = LevelTable((JObject)p["data"]);
		}

		/// <summary>A pawn's level table from its seed: status from min to max over the levels, experience growth × (level-1)².</summary>
		static JObject LevelTable(JObject d)
		{
			var m = new JObject();
			int max = I(d["level"]?["max"], 1);
			int At(string k, int l) => I(d[k]?["min"]) + (max == 1 ? 0 : (I(d[k]?["max"]) - I(d[k]?["min"])) * (l - 1) / (max - 1));
			for (int l = 1; l <= max; l++)
				m[l.ToString()] = new JObject { ["experience"] = I(d["experience"]?["growth"]) * (l - 1) * (l - 1), ["vitality"] = At("vitality", l), ["attack"] = At("attack", l), ["recovery"] = At("recovery", l) };
			return m;
		}

		/// <summary>Parses JSON keeping date-like strings as strings.</summary>
		public static JToken Parse(string json)
		{
			using var r = new Newtonsoft.Json.JsonTextReader(new StringReader(json)) { DateParseHandling = Newtonsoft.Json.DateParseHandling.None };
			var t = JToken.ReadFrom(r);
			if (r.Read()) throw new Newtonsoft.Json.JsonReaderException("Additional text after JSON");
			return t;
		}

		public JArray T(string table) => (JArray)(Db[table] ??= new JArray());
		public JObject Setting(string name) => (JObject)Db["settings"][name];
		public IEnumerable<JObject> Rows(string table) => T(table).Cast<JObject>();
		public IEnumerable<JObject> Rows(string table, string key, JToken value) => Rows(table).Where(r => JToken.DeepEquals(r[key], value));
		public JObject Find(string table, int? id) => id == null ? null : Rows(table).FirstOrDefault(r => (int?)r["id"] == id);
		public JObject Get(string table, int? id, string what = null) => Find(table, id) ?? throw new RpcError(-32404, (what ?? table) + " not found: " + id);

		public JObject Add(string table, JObject row)
		{
			row["id"] = Rows(table).Select(r => (int?)r["id"] ?? 0).DefaultIfEmpty(0).Max() + 1;
			row["created_at"] ??= Now;
			row["updated_at"] ??= Now;
			T(table).Add(row);
			return row;
		}

		public void Remove(string table, Func<JObject, bool> which)
		{
			foreach (var r in Rows(table).Where(which).ToList()) r.Remove();
		}

		/// <summary>Drops null members so that the answer carries only what is known.</summary>
		public static JToken Clean(JToken t)
		{
			if (t is JObject o) foreach (var p in o.Properties().ToList()) { if (p.Value.Type == JTokenType.Null) p.Remove(); else Clean(p.Value); }
			else if (t is JArray a) foreach (var i in a) Clean(i);
			return t;
		}

		public static int I(JToken t, int def = 0) => t == null || t.Type == JTokenType.Null ? def : (int)t;

		// ---- users ----

		static readonly string[] Private = { "secret", "token", "migration_code", "cleared", "counters", "book", "sent_bp", "accepted_missions", "saw_information", "login_days", "last_login_day", "last_login_at", "played", "limited_offers", "master_fetched_at" };

		public JObject User(int? id) => Get("user", id, "user");
		public JObject UserByCode(string code) => Rows("user").FirstOrDefault(u => (string)u["code"] == code);

		/// <summary>A user as the client's User_User_TableJson: the user, its data, its box, its teams, its team leader and friends.</summary>
		public JObject UserView(JObject u, bool full = true)
		{
			var v = (JObject)u.DeepClone();
			foreach (var k in Private) v.Remove(k);
			int uid = (int)u["id"];
			v["data"] = UserData(u);
			v["team_leader"] = TeamLeader(uid);
			v["friend_count"] = Friends(uid).Count();
			if (!full) return v;
			v["pawn"] = new JObject { ["list"] = new JArray(Rows("user_pawn", "user_id", uid).Select(PawnView)) };
			v["team"] = new JObject { ["list"] = new JArray(Enumerable.Range(1, 5).SelectMany(n => Team(uid, n))) };
			v["friend"] = new JObject { ["list"] = new JArray(Friends(uid).Select(f => UserView(f, false))) };
			return v;
		}

		/// <summary>The user's data with its totals and rank figures worked out.</summary>
		public JObject UserData(JObject u)
		{
			var d = (JObject)u["data"].DeepClone();
			int rank = I(d["rank"], 1);
			var ranks = Rows("rank").ToList();
			var cur = ranks.LastOrDefault(r => I(r["rank"]) <= rank);
			var next = ranks.FirstOrDefault(r => I(r["rank"]) > rank);
			d["crystal_total"] = I(d["crystal_free"]) + I(d["crystal_purchased"]);
			d["capacity_pawn_total"] = I(d["capacity_pawn"]) + I(d["adjust_pawn"]);
			d["capacity_cost_total"] = I(d["capacity_cost"]) + I(d["adjust_cost"]);
			d["capacity_friend_total"] = I(d["capacity_friend"]) + I(d["adjust_friend"]);
			d["bp_total"] = I(d["bp"]) + I(d["bp_stock"]);
			// next month's gift rank: the first whose points are not reached yet
			var nextGift = (Db["settings"]["gift_ranks"] as JObject)?.Properties().FirstOrDefault(r => I(d["gift_point"]) < (int)r.Value);
			if (nextGift != null) { d["next_gift_rank"] = nextGift.Name; d["next_gift_point"] = nextGift.Value; }
			d["rank_exp_min"] = I(cur?["experience"]);
			d["remain_exp_to_next_rank"] = next == null ? 0 : I(next["experience"]) - I(d["experience"]);
			d["time_to_recover"] = Math.Max(0, (int)(I(d["recovered_at"]) - Now));
			d["time_to_bp_recover"] = Math.Max(0, (int)(I(d["bp_recovered_at"]) - Now));
			d["remain_time_to_boost"] = Math.Max(0, (int)(I(d["boosted_until"]) - Now));
			d["user_id"] = u["id"];
			return d;
		}

		public JObject Data(JObject u) => (JObject)u["data"];
		public void AddTo(JObject u, string key, int amount) { Data(u)[key] = I(Data(u)[key]) + amount; Data(u)["updated_at"] = Now; }

		/// <summary>Stamina and BP come back one point per period until the maximum: brings the stored value up to now, or sets the time of full recovery after a change.</summary>
		public void Recover(JObject u, string key, string maxKey, string atKey, int period, bool afterChange = false)
		{
			var d = Data(u);
			int max = I(d[maxKey]), value = I(d[key]);
			if (afterChange) { d[atKey] = value >= max ? Now : Now + (long)(max - value) * period; return; }
			long left = I(d[atKey]) - Now;
			int now = left <= 0 ? max : max - (int)((left + period - 1) / period);
			if (now > value) d[key] = now;
		}

		/// <summary>Takes crystals (free ones first); false when the user has too few.</summary>
		public bool PayCrystal(JObject u, int n)
		{
			var d = Data(u);
			int free = I(d["crystal_free"]), paid = I(d["crystal_purchased"]);
			if (free + paid < n) return false;
			int f = Math.Min(free, n);
			d["crystal_free"] = free - f;
			d["crystal_purchased"] = paid - (n - f);
			return true;
		}

		public void Pay(JObject u, string key, int n)
		{
			if (key == "crystal") { if (!PayCrystal(u, n)) throw new RpcError(-32400, "not enough crystal"); return; }
			if (I(Data(u)[key]) < n) throw new RpcError(-32400, "not enough " + key);
			AddTo(u, key, -n);
		}

		/// <summary>Player experience: adds it and raises the rank (with its stamina, cost and friend capacity) as the rank table says.</summary>
		public bool AddPlayerExperience(JObject u, int exp)
		{
			var d = Data(u);
			d["experience"] = I(d["experience"]) + exp;
			int before = I(d["rank"], 1);
			foreach (var r in Rows("rank").Where(r => I(r["rank"]) > I(d["rank"], 1) && I(r["experience"]) <= I(d["experience"])))
			{
				d["rank"] = r["rank"];
				foreach (var k in new[] { "stamina_max", "capacity_cost", "capacity_friend" }) if (r[k] != null) d[k] = r[k];
				d["stamina"] = Math.Max(I(d["stamina"]), I(d["stamina_max"]));
			}
			return I(d["rank"]) > before;
		}

		/// <summary>Gives an item to a user; answers the new user pawn/sphere row, if any.</summary>
		public JObject Grant(JObject u, string type, int? itemId, int amount, int level = 1)
		{
			switch (type)
			{
				case "gold": case "bp_stock": case "stamina": case "gift_point": case "friend_point": AddTo(u, type, amount); return null;
				case "crystal": case "crystal_free": AddTo(u, "crystal_free", amount); return null;
				case "crystal_purchased": AddTo(u, "crystal_purchased", amount); return null;
				case "bp": AddTo(u, "bp_stock", amount); return null;
				case "pawn": return AddPawn(u, (int)itemId, level);
				case "sphere": return Add("user_sphere", new JObject { ["user_id"] = u["id"], ["sphere_id"] = itemId, ["is_active"] = true, ["is_locked"] = false, ["is_equipped"] = false });
				case "coupon": return Add("user_gift", new JObject { ["user_id"] = u["id"], ["type"] = "add", ["source_type"] = "present", ["item_type"] = "coupon", ["item_id"] = itemId, ["amount"] = 1, ["is_used"] = false, ["added_at"] = Now, ["expired_at"] = 0 });
				default: throw new RpcError(-32400, "unknown item type: " + type);
			}
		}

		// ---- pawns, spheres, teams ----

		public JObject AddPawn(JObject u, int pawnId, int level = 1)
		{
			var m = Get("pawn", pawnId, "pawn");
			var book = (JArray)(u["book"] ??= new JArray());
			if (!book.Any(b => (int)b == pawnId)) book.Add(pawnId);
			return Add("user_pawn", new JObject
			{
				["user_id"] = u["id"], ["pawn_id"] = pawnId, ["experience"] = LevelExperience(m, level), ["level_normal"] = level, ["level_skill"] = 1,
				["adjust_vitality"] = 0, ["adjust_recovery"] = 0, ["adjust_attack"] = 0, ["is_active"] = true, ["is_locked"] = false,
				["limit_rate"] = 0, ["sphere1_id"] = 0, ["sphere2_id"] = 0, ["is_favorite"] = false,
			});
		}

		public static JObject Level(JObject pawn, int level) => (JObject)pawn["matrix_of_level"]?[level.ToString()];
		public static int LevelExperience(JObject pawn, int level) => I(Level(pawn, level)?["experience"]);
		public static int MaxLevel(JObject pawn) => I(pawn["data"]?["level"]?["max"], 1);

		/// <summary>Adds experience to a user pawn and levels it up along its master's level table.</summary>
		public bool AddPawnExperience(JObject up, int exp)
		{
			var m = Get("pawn", (int?)up["pawn_id"]);
			int max = MaxLevel(m), before = I(up["level_normal"], 1);
			int e = Math.Min(I(up["experience"]) + exp, LevelExperience(m, max));
			int level = before;
			while (level < max && LevelExperience(m, level + 1) <= e) level++;
			up["experience"] = e;
			up["level_normal"] = level;
			up["updated_at"] = Now;
			return level > before;
		}

		/// <summary>A master pawn as the client shows it: status at a level, its group (with limit bonus), its skills.</summary>
		public JObject PawnMaster(int? pawnId, int level = 1, int experience = 0)
		{
			var p = (JObject)Get("pawn", pawnId, "pawn").DeepClone();
			var lv = Level(p, level) ?? new JObject();
			var data = (JObject)(p["data"] ??= new JObject());
			data["status"] = new JObject
			{
				["attack"] = lv["attack"], ["vitality"] = lv["vitality"], ["recovery"] = lv["recovery"], ["experience"] = experience, ["level"] = level,
				["experience_add"] = I(data["experience"]?["add"]) * level, ["gold_add"] = I(data["price"]) * level,
			};
			var g = (JObject)Find("pawn_group", (int?)p["group_id"])?.DeepClone();
			if (g != null && (string)g["data"]?["limit_bonus"]?["type"] == "sphere") g["limit_bonus"] = SphereMaster((int?)g["data"]["limit_bonus"]["item_id"]);
			p["group"] = g;
			p["tag"] = new JArray((data["tag"] as JArray ?? new JArray()).Select(t => Find("pawn_tag", (int?)t["id"])).Where(t => t != null));
			var skill = new JObject();
			foreach (var kind in new[] { "normal", "leader" })
			{
				var s = Find("skill", I(data["skill"]?[kind]));
				if (s == null) continue;
				skill[kind] = new JObject { ["skill"] = s, ["group"] = Find("skill_group", (int?)s["group_id"]), ["condition"] = Find("skill_condition", (int?)s["condition_id"]) };
			}
			p["skill"] = skill;
			return p;
		}

		public JObject SphereMaster(int? id)
		{
			var s = (JObject)Find("sphere", id)?.DeepClone();
			if (s == null) return null;
			s["group"] = Find("sphere_group", (int?)s["group_id"]);
			((JObject)(s["data"]["status"] ??= new JObject()))["gold_add"] = s["data"]["price"];	// the client shows this as its sell price
			return s;
		}

		/// <summary>A user pawn as UserBox_UserPawn_TableJson, with its master, equipped spheres and level figures.</summary>
		public JObject PawnView(JObject up)
		{
			if (up == null) return null;
			var v = (JObject)up.DeepClone();
			int level = I(up["level_normal"], 1);
			var p = PawnMaster((int?)up["pawn_id"], level, I(up["experience"]));
			v["pawn"] = p;
			int now = LevelExperience(p, level), next = level >= MaxLevel(p) ? now : LevelExperience(p, level + 1);
			v["exp_to_now_level"] = now;
			v["exp_to_next_level"] = next;
			v["remain_exp_to_next_level"] = level >= MaxLevel(p) ? 0 : next - I(up["experience"]);
			v["user_sphere1"] = SphereView(Find("user_sphere", I(up["sphere1_id"])));
			v["user_sphere2"] = SphereView(Find("user_sphere", I(up["sphere2_id"])));
			return v;
		}

		public JObject SphereView(JObject us)
		{
			if (us == null) return null;
			var v = (JObject)us.DeepClone();
			v["sphere"] = SphereMaster((int?)us["sphere_id"]);
			return v;
		}

		public IEnumerable<JObject> Team(int uid, int no) =>
			Rows("user_team").Where(t => I(t["user_id"]) == uid && I(t["no"]) == no).OrderBy(t => I(t["position"]))
				.Select(t => { var v = (JObject)t.DeepClone(); v["user_pawn"] = PawnView(Find("user_pawn", I(t["user_pawn_id"]))); return v; });

		public void SetTeam(int uid, int no, IEnumerable<int> userPawnIds)
		{
			Remove("user_team", t => I(t["user_id"]) == uid && I(t["no"]) == no);
			int pos = 1;
			foreach (var id in userPawnIds)
			{
				var up = Find("user_pawn", id);
				if (up == null || I(up["user_id"]) != uid) throw new RpcError(-32404, "user pawn not found: " + id);
				Add("user_team", new JObject { ["user_id"] = uid, ["user_pawn_id"] = id, ["no"] = no, ["position"] = pos++ });
			}
		}

		public JObject TeamLeader(int uid)
		{
			var u = Find("user", uid);
			int no = I(u?["data"]?["set_user_team_no"], 1);
			var t = Rows("user_team").Where(r => I(r["user_id"]) == uid && I(r["no"]) == no).OrderBy(r => I(r["position"])).FirstOrDefault();
			return PawnView(Find("user_pawn", I(t?["user_pawn_id"])));
		}

		/// <summary>The user pawns that may leave the box (the user's own, in no team); throws before anything changes.</summary>
		public List<JObject> Removable(int uid, IEnumerable<int> ids) => ids.Select(id =>
		{
			var up = Find("user_pawn", id);
			if (up == null || I(up["user_id"]) != uid) throw new RpcError(-32404, "user pawn not found: " + id);
			if (Rows("user_team").Any(t => I(t["user_pawn_id"]) == id)) throw new RpcError(-32400, "user pawn is in a team: " + id);
			return up;
		}).ToList();

		/// <summary>Removes user pawns from the box, from teams, and takes off their spheres: all of them or, if one may not go, none.</summary>
		public void RemovePawns(int uid, IEnumerable<int> ids)
		{
			foreach (var up in Removable(uid, ids))
			{
				foreach (var k in new[] { "sphere1_id", "sphere2_id" }) { var s = Find("user_sphere", I(up[k])); if (s != null) s["is_equipped"] = false; }
				up.Remove();
			}
		}

		// ---- friends ----

		public IEnumerable<JObject> Friends(int uid) => Rows("friend").Where(f => I(f["user_id"]) == uid).Select(f => Find("user", I(f["user_id_to"]))).Where(f => f != null);
		public bool IsFriend(int a, int b) => Rows("friend").Any(f => I(f["user_id"]) == a && I(f["user_id_to"]) == b);

		public void MakeFriends(int a, int b)
		{
			if (a == b || IsFriend(a, b)) return;
			Add("friend", new JObject { ["user_id"] = a, ["user_id_to"] = b });
			Add("friend", new JObject { ["user_id"] = b, ["user_id_to"] = a });
		}

		public JObject FriendRow(JObject f)
		{
			var v = (JObject)f.DeepClone();
			v["user_data"] = UserView(User(I(f["user_id_to"])), false);
			return v;
		}
	}
}
