// Stand-in for the game's server: quests (list with play status, play, complete, continue, exit), helpers, teams, stamina.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static PriveFen.Server.Store;

namespace PriveFen.Server
{
	public partial class Handlers
	{
		static readonly string[] Difficulties = { "easy", "normal", "hard" };

		bool Cleared(JObject u, int questId, string difficulty = null)
		{
			var c = u["cleared"]?[questId.ToString()] as JArray;
			return c != null && (difficulty == null ? c.Count > 0 : c.Any(d => (string)d == difficulty));
		}

		JObject QuestView(JObject u, JObject q)
		{
			var v = (JObject)q.DeepClone();
			int id = (int)q["id"];
			var info = new JObject();
			var st = new JObject();
			var played = u["played"]?[id.ToString()] as JArray ?? new JArray();
			foreach (var d in Difficulties)
			{
				info[d] = new JObject { ["count"] = s.Rows("battle").Count(b => I(b["quest_id"]) == id && (string)b["difficulty"] == d) };
				st[d] = new JObject { ["is_played"] = played.Any(x => (string)x == d), ["is_clear"] = Cleared(u, id, d) };
			}
			var release = q["data"]?["release_condition"] as JArray ?? new JArray();
			st["is_clear"] = Cleared(u, id);
			st["is_valid"] = release.All(r => s.Rows("quest", "no", r["no"]).Any(x => Cleared(u, (int)x["id"])));
			st["is_new"] = played.Count == 0;
			v["battle_info"] = info;
			v["play_status"] = st;
			return v;
		}

		JArray QuestTree(JObject u) => new JArray(s.Rows("story").OrderBy(x => I(x["no"])).Select(story =>
		{
			var sv = (JObject)story.DeepClone();
			var eps = new JArray(s.Rows("episode", "story_no", story["no"]).OrderBy(e => I(e["no"])).Select(e =>
			{
				var ev = (JObject)e.DeepClone();
				var stages = new JArray(s.Rows("quest", "episode_id", e["id"]).OrderBy(q => I(q["stage_number"])).Select(q => QuestView(u, q)));
				bool inTime = (I(e["start_at"]) == 0 || I(e["start_at"]) <= Now) && (I(e["end_at"]) == 0 || I(e["end_at"]) >= Now);
				if ((bool?)e["is_bonus"] == true) inTime &= u["bonus_episodes"]?[e["id"].ToString()] != null;	// a bonus episode opens to a user who met it
				ev["stage"] = stages;
				ev["play_status"] = new JObject
				{
					["is_new"] = stages.All(q => (bool)q["play_status"]["is_new"]), ["is_clear"] = stages.Count > 0 && stages.All(q => (bool)q["play_status"]["is_clear"]),
					["is_valid"] = inTime && stages.Any(q => (bool)q["play_status"]["is_valid"]), ["is_endless"] = I(e["end_at"]) == 0,
					["remain_time"] = I(e["end_at"]) == 0 ? 0 : Math.Max(0, I(e["end_at"]) - (int)Now),
				};
				return ev;
			}));
			sv["episode"] = eps;
			sv["play_status"] = new JObject
			{
				["is_new"] = eps.All(e => (bool)e["play_status"]["is_new"]), ["is_clear"] = eps.Count > 0 && eps.All(e => (bool)e["play_status"]["is_clear"]),
				["is_valid"] = eps.Any(e => (bool)e["play_status"]["is_valid"]),
			};
			return sv;
		}));

		JObject PoolEntry(JObject e)
		{
			var v = (JObject)e.DeepClone();
			v["pawn"] = s.PawnMaster((int?)e["pawn_id"]);
			// an enemy's skills by id, each with its master skill, group and condition
			v["skill"] = new JArray((e["skill"] as JArray ?? new JArray()).Select(x => s.Find("skill", (int?)x["id"]) is JObject k ? new JObject
			{
				["id"] = k["id"], ["skill_info"] = new JObject { ["skill"] = k, ["group"] = s.Find("skill_group", (int?)k["group_id"]), ["condition"] = s.Find("skill_condition", (int?)k["condition_id"]) },
			} : null).Where(x => x != null));
			return v;
		}

		JArray Pool(int? poolId) => new JArray(s.Rows("pool", "pool_id", poolId).Select(PoolEntry));

		/// <summary>A trigger (display_type) offers each limited product that answers to it once, for its display time; answers the products offered now.</summary>
		JObject LimitedShop(JObject p)
		{
			var u = Me(p);
			var offers = (JObject)(u["limited_offers"] ??= new JObject());
			var list = new JArray();
			foreach (var r in s.Rows("product", "shop_type", "limited").Where(r => offers[r["id"].ToString()] == null).ToList())
			{
				var d = (r["data"]?["limited_display"] as JArray ?? new JArray()).FirstOrDefault(x => (string)x["display_type"] == (string)p["display_type"] && (bool?)x["enabled"] != false);
				if (d == null || !Shows(u, d)) continue;
				offers[r["id"].ToString()] = Now + I(d["display_limit_time"], 3600);
				list.Add(LimitedView(u, r));
			}
			return new JObject { ["shop_type"] = "limited", ["display_type"] = p["display_type"], ["list"] = list };
		}

		JObject LimitedView(JObject u, JObject r)
		{
			var v = (JObject)r.DeepClone();
			v["limited_end_at"] = u["limited_offers"]?[r["id"].ToString()] ?? -1;
			return v;
		}

		/// <summary>The latest end of the user's running limited offers, or -1.</summary>
		long LimitedEnd(JObject u) => (u["limited_offers"] as JObject)?.Properties().Select(x => (long)x.Value).Where(e => e > Now).DefaultIfEmpty(-1).Max() ?? -1;

		void AddQuestHandlers()
		{
			On("playQuest.findAllQuestWithPlayStatus", p => new JObject { ["list"] = QuestTree(Me(p)) });
			On("playQuest.findAllQuestWithPlayStatusNoData", p => new JObject { ["list"] = QuestTree(Me(p)) });
			On("user.findHelper", p =>
			{
				var u = Me(p);
				int uid = Uid(u), n = I(p["length"], 10);
				var friends = s.Friends(uid).ToList();
				return new JObject
				{
					["friends"] = new JArray(friends.Take(n).Select(f => s.UserView(f, false))),
					["general"] = new JArray(s.Rows("user").Where(x => I(x["id"]) != uid && !friends.Contains(x) && (bool?)x["is_active"] != false).Take(n).Select(x => s.UserView(x, false))),
				};
			});
			On("userTeam.getAll", p =>
			{
				var u = Me(p);
				var r = new JObject();
				for (int no = 1; no <= 5; no++) r["team" + no] = new JArray(s.Team(Uid(u), no));
				if (p["helper_pawn_id"] != null) r["helper"] = s.PawnView(s.Find("user_pawn", int.Parse((string)p["helper_pawn_id"])));
				else if (p["helper_id"] != null) r["helper"] = s.TeamLeader(int.Parse((string)p["helper_id"]));
				return r;
			});
			On("userTeam.organize", p =>
			{
				var u = Me(p);
				s.SetTeam(Uid(u), I(p["no"], 1), Ids(p["user_pawn_id"]));
				return new JObject();
			});
			On("userTeam.organizeMultiple", p =>
			{
				var u = Me(p);
				foreach (var t in p["data"]?["teams"] ?? new JArray()) s.SetTeam(Uid(u), I(t["no"], 1), Ids(t["user_pawn_id"]));
				if (p["default_team_no"] != null) s.Data(u)["set_user_team_no"] = p["default_team_no"];
				return new JObject();
			});
			On("quest.play", p =>
			{
				var u = Me(p);
				var q = s.Get("quest", (int?)p["quest_id"], "quest");
				string d = (string)p["difficulty"] ?? "easy";
				var dd = q["data"]?["difficulty"]?[d] ?? throw new RpcError(-32404, "difficulty not found: " + d);
				int cost = I(dd["cost"]);
				s.Recover(u, "stamina", "stamina_max", "recovered_at", 300);
				s.Pay(u, "stamina", cost);
				s.Recover(u, "stamina", "stamina_max", "recovered_at", 300, true);
				var played = (JArray)((JObject)(u["played"] ??= new JObject()))[q["id"].ToString()] ?? new JArray();
				if (!played.Any(x => (string)x == d)) played.Add(d);
				u["played"][q["id"].ToString()] = played;

				var battles = new JArray(s.Rows("battle").Where(b => I(b["quest_id"]) == (int)q["id"] && (string)b["difficulty"] == d).OrderBy(b => I(b["no"])).Select(b =>
				{
					var v = (JObject)b.DeepClone();
					v["pool"] = Pool((int?)b["pool_id"]);
					return v;
				}));
				int gold = 0;
				var drops = new JArray();
				foreach (var e in battles.SelectMany(b => b["pool"]))
				{
					gold += I(e["gold"]);
					// each enemy's drop is decided here; the client shows the drops it is sent
					e["bonus"] = new JArray((e["bonus"] ?? new JArray()).Where(b => s.Rng.Next(100) < I(b["rate"], 100)).Select(b => b.DeepClone()));
					foreach (var b in e["bonus"]) drops.Add(b.DeepClone());
				}
				var clear = new JArray();
				if (!Cleared(u, (int)q["id"], d))
				{
					var fb = s.Find("clear_bonus", I(dd["first_clear_bonus_id"]) is int fid && fid > 0 ? fid : I(q["data"]?["first_clear_bonus_id"]));
					if (fb != null) foreach (var b in fb["list"]) clear.Add(b.DeepClone());
				}
				var helper = p["helper_user_id"] == null ? null : s.Find("user", (int?)p["helper_user_id"]);
				string key = Guid.NewGuid().ToString("N");
				s.Add("quest_play", new JObject
				{
					["quest_key"] = key, ["user_id"] = u["id"], ["quest_id"] = q["id"], ["difficulty"] = d, ["team_no"] = I(p["team_no"], I(s.Data(u)["set_user_team_no"], 1)),
					["helper_user_id"] = helper?["id"], ["gold"] = gold, ["experience"] = I(dd["experience"]), ["drop_bonus"] = drops, ["clear_bonus"] = clear,
				});
				var quest = (JObject)q.DeepClone();
				quest["battle"] = battles;
				quest["episode"] = s.Find("episode", (int?)q["episode_id"]);
				return new JObject
				{
					["team_no"] = p["team_no"], ["helper_is_friend"] = helper != null && s.IsFriend(Uid(u), Uid(helper)), ["helper_user_id"] = helper?["id"],
					["bonus"] = new JObject { ["gold"] = gold, ["experience"] = I(dd["experience"]), ["player_experience"] = I(dd["experience"]), ["cryatal"] = 0, ["item"] = new JArray() },
					["clear_bonus"] = clear, ["limit_bonus"] = new JArray(), ["drop_bonus"] = drops, ["quest"] = quest, ["quest_key"] = key,
				};
			});
			On("quest.complete", p =>
			{
				var u = Me(p);
				var play = s.Rows("quest_play").FirstOrDefault(r => (string)r["quest_key"] == (string)p["quest_key"] && I(r["user_id"]) == Uid(u)) ?? throw new RpcError(-32404, "quest key not found");
				play.Remove();
				int gold = I(play["gold"]), exp = I(play["experience"]);
				var before = s.UserData(u);
				s.AddTo(u, "gold", gold);
				bool rankUp = s.AddPlayerExperience(u, exp);
				var after = s.UserData(u);

				var pawnExp = new JArray();
				foreach (var t in s.Rows("user_team").Where(t => I(t["user_id"]) == Uid(u) && I(t["no"]) == I(play["team_no"])).OrderBy(t => I(t["position"])).ToList())
				{
					var up = s.Find("user_pawn", I(t["user_pawn_id"]));
					if (up == null) continue;
					var b = s.PawnView(up);
					bool levelUp = s.AddPawnExperience(up, exp);
					pawnExp.Add(new JObject
					{
						["id"] = up["id"], ["user_pawn_id"] = up["id"], ["pawn_id"] = up["pawn_id"], ["level_up"] = levelUp, ["befoer"] = b,
						["experience"] = new JObject { ["before"] = b["experience"], ["after"] = up["experience"] },
						["level"] = new JObject { ["before"] = b["level_normal"], ["after"] = up["level_normal"] },
						["limit_rate"] = new JObject { ["before"] = up["limit_rate"], ["after"] = up["limit_rate"] },
						["after"] = new JObject { ["experience"] = up["experience"], ["level"] = up["level_normal"] },
						// the level ladder from the level before to the one after the new level, as the result gauge walks it
						["matrix"] = new JArray(Enumerable.Range(I(b["level_normal"]), I(up["level_normal"]) - I(b["level_normal"]) + 2).Where(l => Level((JObject)b["pawn"], l) != null)
							.Select(l => new JObject { ["level"] = l, ["experience"] = LevelExperience((JObject)b["pawn"], l) })),
					});
				}
				var item = new JObject { ["pawn"] = new JArray(), ["sphere"] = new JArray(), ["coupon"] = new JArray() };
				JArray Give(JToken list)
				{
					var shown = new JArray();
					foreach (JObject b in list)
					{
						string type = (string)b["type"];
						bool isNew = !s.Rows("user_pawn").Any(x => I(x["user_id"]) == Uid(u) && I(x["pawn_id"]) == I(b["item_id"]));	// a character the user never had
						var row = s.Grant(u, type, (int?)b["item_id"], I(b["amount"], 1), I(b["level"], 1));
						if (row != null && item[type] is JArray a) a.Add(row["id"]);
						var v = (JObject)b.DeepClone();
						if (type == "pawn") { v["pawn"] = s.PawnMaster((int?)b["item_id"], I(b["level"], 1)); v["pawn"]["is_new"] = isNew; }
						if (type == "sphere") v["sphere"] = s.SphereMaster((int?)b["item_id"]);
						shown.Add(v);
					}
					return shown;
				}
				var clear = Give(play["clear_bonus"]);
				var drop = Give(play["drop_bonus"]);
				var cleared = (JObject)(u["cleared"] ??= new JObject());
				var cl = (JArray)(cleared[play["quest_id"].ToString()] ??= new JArray());
				if (!cl.Any(x => (string)x == (string)play["difficulty"])) cl.Add(play["difficulty"]);
				Count(u, "quest_clear");
				// clearing a quest may meet a running bonus episode, at its data.encounter_rate percent: it opens to the user
				var bonus = s.Rows("episode").FirstOrDefault(e => (bool?)e["is_bonus"] == true && I(e["start_at"]) <= Now && Now <= I(e["end_at"]) && I(e["id"]) != I(s.Find("quest", I(play["quest_id"]))?["episode_id"]));
				bool met = bonus != null && s.Rng.Next(100) < I(bonus["data"]?["encounter_rate"]);
				if (met) ((JObject)(u["bonus_episodes"] ??= new JObject()))[bonus["id"].ToString()] = bonus["end_at"];
				return new JObject
				{
					["bonus_quest_encounter"] = met ? 1 : 0, ["bonus_quest_remain_time"] = met ? I(bonus["end_at"]) - (int)Now : 0, ["gold"] = gold,
					["bonus_quest_banner"] = met ? bonus["image_banner_url"] : null,
					["bonus_quest_type"] = (string)s.Rows("quest", "episode_id", bonus?["id"]).FirstOrDefault()?["data"]?["bonus_quest_type"] ?? "none",
					["experience"] = new JObject
					{
						["pawn"] = pawnExp,
						["player"] = new JObject
						{
							["before"] = before, ["after"] = after, ["data"] = after, ["rank_up"] = rankUp,
							["experience"] = new JObject { ["before"] = before["experience"], ["after"] = after["experience"] },
							["rank"] = new JObject { ["before"] = before["rank"], ["after"] = after["rank"] },
							["matrix"] = new JArray(s.Rows("rank").Where(r => I(r["rank"]) >= I(before["rank"]) && I(r["rank"]) <= I(after["rank"]) + 1).Select(r => new JObject { ["rank"] = r["rank"], ["experience"] = r["experience"] })),
						},
					},
					["item"] = item, ["clear_bonus"] = clear, ["limit_bonus"] = new JArray(), ["drop_bonus"] = drop,
				};
			});
			On("quest.continue", p =>
			{
				var u = Me(p);
				if (!s.Rows("quest_play").Any(r => (string)r["quest_key"] == (string)p["quest_key"])) throw new RpcError(-32404, "quest key not found");
				s.Pay(u, "crystal", I(s.Setting("prices")["continue"], 1));
				return Ok;
			});
			On("quest.exit", p =>
			{
				Me(p);
				s.Remove("quest_play", r => (string)r["quest_key"] == (string)p["quest_key"]);
				return Ok;
			});
			On("product.QuestLimitedShop", LimitedShop);
			On("product.LoginLimitedShop", LimitedShop);
			On("userData.recoverStamina", p =>
			{
				var u = Me(p);
				s.Pay(u, "crystal", I(s.Setting("prices")["stamina"], 1));
				s.Data(u)["stamina"] = Math.Max(I(s.Data(u)["stamina"]), I(s.Data(u)["stamina_max"]));
				s.Recover(u, "stamina", "stamina_max", "recovered_at", 300, true);
				return Ok;
			});
			On("userData.recoverBp", p =>
			{
				var u = Me(p);
				s.Pay(u, "crystal", I(s.Setting("prices")["bp"], 1));
				s.Data(u)["bp"] = s.Data(u)["bp_max"];
				s.Recover(u, "bp", "bp_max", "bp_recovered_at", 3600, true);
				return Ok;
			});
		}
	}
}
