// Stand-in for the game's server: the character box (pawns, spheres, book): favourite, strengthen, evolve, sell, spheres on and off.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static PriveFen.Server.Store;

namespace PriveFen.Server
{
	public partial class Handlers
	{
		JObject MyPawn(JObject u, int? id)
		{
			var up = s.Get("user_pawn", id, "user pawn");
			if (I(up["user_id"]) != Uid(u)) throw new RpcError(-32404, "user pawn not found: " + id);
			return up;
		}

		JObject MySphere(JObject u, int id)
		{
			var us = s.Get("user_sphere", id, "user sphere");
			if (I(us["user_id"]) != Uid(u)) throw new RpcError(-32404, "user sphere not found: " + id);
			return us;
		}

		/// <summary>Puts spheres on a pawn's two slots (null = leave the slot, 0 = empty it).</summary>
		JObject SetSpheres(JObject p, int? s1, int? s2)
		{
			var u = Me(p);
			var up = MyPawn(u, (int?)p["id"]);
			foreach (var (key, id) in new[] { ("sphere1_id", s1), ("sphere2_id", s2) })
			{
				if (id == null) continue;
				var old = s.Find("user_sphere", I(up[key]));
				if (old != null) old["is_equipped"] = false;
				if (id != 0)
				{
					var us = MySphere(u, id.Value);
					foreach (var other in s.Rows("user_pawn").Where(x => x != up && (I(x["sphere1_id"]) == id || I(x["sphere2_id"]) == id)))
						foreach (var k in new[] { "sphere1_id", "sphere2_id" }) if (I(other[k]) == id) other[k] = 0;
					us["is_equipped"] = true;
				}
				up[key] = id;
			}
			up["updated_at"] = Now;
			return new JObject { ["id"] = up["id"], ["sphere1_id"] = up["sphere1_id"], ["sphere2_id"] = up["sphere2_id"] };
		}

		void AddCharaHandlers()
		{
			On("userPawn.findByUser", p => new JObject { ["list"] = new JArray(s.Rows("user_pawn", "user_id", Me(p)["id"]).Select(s.PawnView)) });
			On("userSphere.findByUser", p => new JObject { ["list"] = new JArray(s.Rows("user_sphere", "user_id", Me(p)["id"]).Select(s.SphereView)) });
			On("userPawnBook.get", p =>
			{
				var u = Me(p);
				return new JObject { ["list"] = new JArray((u["book"] as JArray ?? new JArray()).Select(id => new JObject { ["id"] = id, ["user_id"] = u["id"], ["pawn_id"] = id, ["status"] = "get" })) };
			});
			On("userPawnSync.isValidCampaign", p => new JObject { ["is_valid"] = false });
			On("userPawn.toggleFavorite", p =>
			{
				var up = MyPawn(Me(p), (int?)p["id"]);
				up["is_favorite"] = !(bool)up["is_favorite"];
				return new JObject { ["id"] = up["id"], ["is_favorite"] = up["is_favorite"] };
			});
			On("userPawnSync.strengthen", p =>
			{
				var u = Me(p);
				var up = MyPawn(u, (int?)p["user_pawn_id"]);
				var mats = Ids(p["user_pawn_id_list"]).Select(id => MyPawn(u, id)).ToList();
				if (mats.Count == 0 || mats.Contains(up)) throw new RpcError(-32400, "no materials");
				var before = s.PawnView(up);
				// a material of the base's element gives half again (truncated), as the client's preview counts it
				string El(JObject x) => (string)s.Get("pawn", (int?)x["pawn_id"])["data"]["element"];
				int exp = mats.Sum(m => I(s.PawnMaster((int?)m["pawn_id"], I(m["level_normal"], 1))["data"]["status"]["experience_add"]) * (El(m) == El(up) ? 3 : 2) / 2);
				s.Removable(Uid(u), mats.Select(m => (int)m["id"]));	// all checked before the gold is taken
				s.Pay(u, "gold", I(s.Setting("prices")["strengthen_per_material"]) * I(up["level_normal"], 1) * mats.Count);
				s.RemovePawns(Uid(u), mats.Select(m => (int)m["id"]));
				bool levelUp = s.AddPawnExperience(up, exp);
				// materials of the base's group raise its limit, as the preview counts it: 5% each, plus their own limit below 100%
				JToken Group(JObject x) => s.Find("pawn_group", I(s.Get("pawn", (int?)x["pawn_id"])["group_id"]));
				int limitBefore = I(up["limit_rate"]);
				up["limit_rate"] = Math.Min(1000, limitBefore + mats.Where(m => I(Group(m)?["id"]) == I(Group(up)?["id"]))
					.Sum(m => (bool?)Group(m)?["data"]?["is_limitup_group"] == true || I(m["limit_rate"]) >= 1000 ? 50 : I(m["limit_rate"]) + 50));
				var bonus = (int)up["limit_rate"] == 1000 && limitBefore < 1000 ? (JObject)s.PawnMaster((int?)up["pawn_id"])["group"]?["limit_bonus"] : null;
				if (bonus != null) s.Grant(u, "sphere", (int)bonus["id"], 1);	// the limit-100% bonus that the answer announces
				Count(u, "strengthen");
				return new JObject { ["id"] = up["id"], ["user_pawn_id"] = up["id"], ["pawn_id"] = up["pawn_id"], ["before"] = before, ["after"] = s.PawnView(up), ["level_up"] = levelUp, ["success"] = "normal",
					["limit100"] = bonus == null ? null : new JObject { ["name"] = bonus["data"]?["name"] } };
			});
			On("userPawnSync.evolve", p =>
			{
				var u = Me(p);
				var up = MyPawn(u, (int?)p["user_pawn_id"]);
				var ev = s.Get("pawn", (int?)up["pawn_id"])["evolve"];
				if (ev == null || (bool?)ev["is_possible"] != true) throw new RpcError(-32400, "cannot evolve");
				var mats = Ids(p["user_pawn_id_list"]).Select(id => MyPawn(u, id)).ToList();
				var need = (ev["pawn_list"] ?? new JArray()).Select(x => I(x["id"])).OrderBy(x => x).ToList();
				if (!need.SequenceEqual(mats.Select(m => I(m["pawn_id"])).OrderBy(x => x))) throw new RpcError(-32400, "materials do not match");
				s.Removable(Uid(u), mats.Select(m => (int)m["id"]));
				s.Pay(u, "gold", I(ev["gold"]));
				s.RemovePawns(Uid(u), mats.Select(m => (int)m["id"]));
				up["pawn_id"] = ev["pawn"];
				up["level_normal"] = 1;
				up["experience"] = 0;
				var book = (JArray)(u["book"] ??= new JArray());
				if (!book.Any(b => (int)b == (int)ev["pawn"])) book.Add(ev["pawn"]);
				return new JObject { ["user_pawn_id"] = up["id"], ["pawn_id"] = up["pawn_id"], ["pawn"] = s.PawnMaster((int?)up["pawn_id"]) };
			});
			On("userPawn.sell", p =>
			{
				var u = Me(p);
				var ids = Ids(p["id"]);
				int gold = ids.Sum(id => { var up = MyPawn(u, id); return I(s.PawnMaster((int?)up["pawn_id"], I(up["level_normal"], 1))["data"]["status"]["gold_add"]); });
				s.RemovePawns(Uid(u), ids);
				s.AddTo(u, "gold", gold);
				return new JObject { ["gold_add"] = gold };
			});
			On("userSphere.sell", p =>
			{
				var u = Me(p);
				var spheres = Ids(p["id"]).Select(id => MySphere(u, id)).ToList();
				int gold = spheres.Sum(x => I(s.Find("sphere", I(x["sphere_id"]))?["data"]?["price"]));
				foreach (var x in spheres)
				{
					foreach (var up in s.Rows("user_pawn", "user_id", u["id"]))
						foreach (var k in new[] { "sphere1_id", "sphere2_id" }) if (I(up[k]) == (int)x["id"]) up[k] = 0;
					x.Remove();
				}
				s.AddTo(u, "gold", gold);
				return new JObject { ["gold_add"] = gold };
			});
			On("userPawn.editSphere", p => SetSpheres(p, I(p["sphere1_id"]), I(p["sphere2_id"])));
			On("userPawn.setSphere", p => SetSpheres(p, (int?)p["sphere1_id"], (int?)p["sphere2_id"]));
			On("userPawn.releaseSphere", p => SetSpheres(p, (bool?)p["is_sphere1_release"] == true ? 0 : null, (bool?)p["is_sphere2_release"] == true ? 0 : null));
		}
	}
}
