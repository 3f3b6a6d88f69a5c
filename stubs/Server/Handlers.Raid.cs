// Stand-in for the game's server: the boss event (raid): encounters, attacks, logs, rescue requests, ranking and rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static PriveFen.Server.Store;

namespace PriveFen.Server
{
	public partial class Handlers
	{
		JObject RunningRaid() => s.Rows("raid_event").FirstOrDefault(e => (bool?)e["is_active"] != false && I(e["start_at"]) <= Now && (I(e["end_at"]) == 0 || I(e["end_at"]) >= Now));

		IEnumerable<JObject> Rescues(int uid) => s.Rows("rescue").Where(r => I(r["user_id"]) == uid && (bool?)s.Find("encounter", I(r["encounter_id"]))?["is_active"] == true);

		JObject Summary(JObject ev, int uid)
		{
			var sum = s.Rows("raid_event_summary").FirstOrDefault(x => I(x["raid_event_id"]) == I(ev["id"]) && I(x["user_id"]) == uid);
			return sum ?? s.Add("raid_event_summary", new JObject
			{
				["raid_event_id"] = ev["id"], ["user_id"] = uid,
				["data"] = new JObject { ["contribution"] = 0, ["rank"] = 0, ["enemy"] = new JObject { ["level"] = 1 }, ["bonus"] = new JObject { ["attack"] = new JArray(), ["contributions"] = new JArray(), ["ranking"] = new JArray() } },
			});
		}

		JObject Encounter(JObject p) => Expire(s.Get("encounter", (int?)p["encounter_id"], "encounter"));

		/// <summary>A boss whose time ran out (end_at past) is over: it escapes, logged under its owner.</summary>
		JObject Expire(JObject e)
		{
			if ((string)e["data"]["status"]["subduing"] == "now" && I(e["end_at"]) < Now)
			{
				e["data"]["status"]["subduing"] = "escape";
				e["is_active"] = false;
				Log(e, s.Find("user", I(e["user_id"])), "escape", 0);
			}
			return e;
		}

		IEnumerable<JObject> Logs(JObject e) => s.Rows("battlelog", "encounter_id", e["id"]);

		JObject Log(JObject e, JObject u, string type, int damage) => s.Add("battlelog", new JObject
		{
			["encounter_id"] = e["id"], ["time"] = DateTime.UtcNow.ToString("HH:mm:ss"),
			["data"] = new JObject { ["log_type"] = type, ["damage"] = damage, ["name"] = u?["name"], ["user_id"] = u?["id"] },
		});

		/// <summary>Takes battle points (1-3): from the gauge first, then from the stock friends sent.</summary>
		void PayBp(JObject u, int n)
		{
			var d = s.Data(u);
			s.Recover(u, "bp", "bp_max", "bp_recovered_at", 3600);
			int fromBp = Math.Min(I(d["bp"]), n);
			if (fromBp + I(d["bp_stock"]) < n) throw new RpcError(-32402, "not enough bp");
			d["bp"] = I(d["bp"]) - fromBp;
			d["bp_stock"] = I(d["bp_stock"]) - (n - fromBp);
			s.Recover(u, "bp", "bp_max", "bp_recovered_at", 3600, true);
		}

		JObject BattleStart(JObject e, JObject ev) => new JObject { ["encounter"] = e, ["pool"] = Pool((int?)ev["data"]["enemy"]["pool_id"]), ["battlelog"] = new JArray(Logs(e)) };

		JArray Rewards(JObject ev, string kind, int value) => new JArray((ev["data"]?["bonus"]?[kind] ?? new JArray()).Select(b => new JObject
		{
			["is_take"] = kind == "ranking" ? value > 0 && value >= I(b["minimum"]) && value <= I(b["maximum"]) : value >= I(b["minimum"]),
			["name"] = b["name"], ["level"] = b["level"], ["maximum"] = b["maximum"], ["minimum"] = b["minimum"],
		}));

		List<JObject> Ranking(JObject ev) => s.Rows("raid_event_summary", "raid_event_id", ev["id"]).OrderByDescending(x => I(x["data"]["contribution"])).ToList();

		JObject RankRow(JObject sum, int all, int friend)
		{
			var u = s.Find("user", I(sum["user_id"]));
			var leader = s.TeamLeader(I(sum["user_id"]));
			return new JObject
			{
				["user_id"] = sum["user_id"], ["no"] = all, ["all_ranking"] = all, ["friend_ranking"] = friend, ["contribution"] = sum["data"]["contribution"], ["name"] = u?["name"], ["rank"] = u?["data"]?["rank"],
				["leader"] = leader == null ? null : new JObject { ["pawn_id"] = leader["pawn_id"], ["name"] = leader["pawn"]["data"]?["name"], ["level"] = leader["level_normal"], ["image"] = leader["pawn"]["image"]?["icon"]?["url"] },
			};
		}

		void AddRaidHandlers()
		{
			On("multiplay.lookup", p =>
			{
				var u = Me(p);
				var ev = RunningRaid();
				if (ev == null) return new JObject();	// no event held
				foreach (var e in s.Rows("encounter").ToList()) Expire(e);
				var enc = s.Rows("encounter").LastOrDefault(e => I(e["user_id"]) == Uid(u) && I(e["raid_event_id"]) == I(ev["id"]) && (bool)e["is_active"]);
				return new JObject
				{
					["raid_event"] = ev, ["encounter"] = enc, ["pawn"] = s.PawnMaster((int?)ev["data"]["enemy"]["pawn_id"]),
					["rescue"] = new JObject { ["user"] = Rescues(Uid(u)).Count(), ["encounter"] = s.Rows("encounter").Count(e => I(e["raid_event_id"]) == I(ev["id"]) && (bool)e["is_active"]) },
					["raid_event_summary"] = Summary(ev, Uid(u)), ["ranking_max"] = Ranking(ev).Count,
				};
			});
			On("multiplay.challenge", p =>
			{
				var u = Me(p);
				var ev = RunningRaid() ?? throw new RpcError(-32404, "no raid event");
				if (p["raid_event_id"] != null && I(p["raid_event_id"]) != I(ev["id"])) throw new RpcError(-32404, "raid event not found");
				PayBp(u, Math.Clamp(int.TryParse((string)p["battle_point"], out var bp) ? bp : 1, 1, 3));
				int level = I(Summary(ev, Uid(u))["data"]["enemy"]["level"], 1);
				var boss = (JObject)ev["data"]["enemy_status"];
				int vit = I(boss["vitality"]) * (10 + level - 1) / 10;
				var e = s.Add("encounter", new JObject
				{
					["raid_event_id"] = ev["id"], ["user_id"] = u["id"], ["is_active"] = true, ["is_test"] = false, ["end_at"] = Now + I(ev["data"]["limit"]?["battle_time"], 3600),
					["rescue_all"] = 0, ["rescue_active"] = 0,
					["data"] = new JObject
					{
						["enemy"] = new JObject { ["level"] = level, ["vitality"] = vit, ["attack"] = I(boss["attack"]) * (10 + level - 1) / 10, ["defence"] = boss["defence"] },
						["status"] = new JObject { ["remaining_vitality"] = vit, ["subduing"] = "now", ["vitality_update_count"] = 0 },
					},
				});
				if (p["set_user_team_no"] != null) s.Data(u)["set_user_team_no"] = p["set_user_team_no"];
				Log(e, u, "encounter", 0);
				return BattleStart(e, ev);
			});
			On("multiplay.battleContinue", p =>
			{
				var u = Me(p);
				var e = Encounter(p);
				if (!(bool)e["is_active"]) throw new RpcError(-32404, "encounter is over");
				PayBp(u, Math.Clamp(int.TryParse((string)p["battle_point"], out var bp) ? bp : 1, 1, 3));
				if (p["set_user_team_no"] != null) s.Data(u)["set_user_team_no"] = p["set_user_team_no"];
				foreach (var r in s.Rows("rescue").Where(r => I(r["encounter_id"]) == I(e["id"]) && I(r["user_id"]) == Uid(u) && !(bool)r["is_battle"]).ToList())
				{
					r["is_battle"] = true;
					Log(e, u, "join", 0);
				}
				return BattleStart(e, s.Get("raid_event", (int?)e["raid_event_id"]));
			});
			On("multiplay.Attack", p =>
			{
				var u = Me(p);
				var e = Encounter(p);
				var st = (JObject)e["data"]["status"];
				int damage = Math.Max(0, I(p["damage"]));
				if ((string)st["subduing"] == "now")
				{
					st["remaining_vitality"] = Math.Max(0, I(st["remaining_vitality"]) - damage);
					st["vitality_update_count"] = I(st["vitality_update_count"]) + 1;
				}
				var logs = new JArray { Log(e, u, "attack", damage) };
				if ((string)st["subduing"] == "now" && I(st["remaining_vitality"]) == 0)
				{
					st["subduing"] = "win";
					e["is_active"] = false;
					logs.Add(Log(e, u, "subjugation", 0));
					var sum = Summary(s.Get("raid_event", (int?)e["raid_event_id"]), I(e["user_id"]));
					sum["data"]["enemy"]["level"] = I(sum["data"]["enemy"]["level"], 1) + 1;
				}
				e["updated_at"] = Now;
				return new JObject { ["damage"] = damage, ["battlelog"] = logs, ["encounter"] = e };
			});
			On("multiplay.receiveLog", p =>
			{
				var e = Encounter(p);
				return new JObject { ["battlelog"] = new JArray(Logs(e).Where(l => I(l["id"]) > I(p["offset"]))), ["encounter"] = e };
			});
			On("multiplay.Help", p =>
			{
				var e = Encounter(p);
				int owner = I(e["user_id"]);
				foreach (var f in s.Friends(owner).ToList())
					if (!s.Rows("rescue").Any(r => I(r["encounter_id"]) == I(e["id"]) && I(r["user_id"]) == Uid(f)))
						s.Add("rescue", new JObject { ["raid_event_id"] = e["raid_event_id"], ["encounter_id"] = e["id"], ["user_id"] = f["id"], ["is_battle"] = false, ["subduing"] = "now" });
				var list = s.Rows("rescue", "encounter_id", e["id"]).ToList();
				e["rescue_all"] = list.Count;
				e["rescue_active"] = list.Count(r => !(bool)r["is_battle"]);
				return new JObject { ["encounter"] = e, ["list"] = new JArray(list) };
			});
			On("multiplay.battleLog", p => new JObject { ["battle_log"] = new JArray(Logs(Encounter(p))) });
			On("multiplay.battleEnd", p =>
			{
				var u = Me(p);
				var e = Encounter(p);
				var ev = s.Get("raid_event", (int?)e["raid_event_id"]);
				int attack = Math.Max(0, I(p["attack_damage"]));
				int contribution = attack / Math.Max(1, I(ev["data"]["contribution_per_damage"], 100));
				var st = (JObject)e["data"]["status"];
				if ((bool?)p["is_giveup"] == true && (string)st["subduing"] == "now" && I(e["user_id"]) == Uid(u))
				{
					st["subduing"] = "escape";
					e["is_active"] = false;
					Log(e, u, "escape", 0);
				}
				var sum = Summary(ev, Uid(u));
				sum["data"]["contribution"] = I(sum["data"]["contribution"]) + contribution;
				sum["updated_at"] = Now;
				var rank = Ranking(ev);
				foreach (var x in rank) x["data"]["rank"] = rank.IndexOf(x) + 1;
				var esum = s.Rows("encounter_summary").FirstOrDefault(x => I(x["encounter_id"]) == I(e["id"]) && I(x["user_id"]) == Uid(u))
					?? s.Add("encounter_summary", new JObject { ["encounter_id"] = e["id"], ["user_id"] = u["id"], ["data"] = new JObject { ["attack_damage"] = 0, ["contribution"] = 0 } });
				esum["data"]["attack_damage"] = I(esum["data"]["attack_damage"]) + attack;
				esum["data"]["contribution"] = I(esum["data"]["contribution"]) + contribution;
				var bonus = new JArray();
				if ((string)st["subduing"] == "win")
					foreach (var b in ev["data"]["bonus"]?["subjugation"] ?? new JArray())
					{
						s.Grant(u, (string)b["type"], (int?)b["item_id"], I(b["amount"], 1));
						bonus.Add(b.DeepClone());
					}
				return new JObject
				{
					["encounter"] = e, ["rescue"] = new JArray(s.Rows("rescue", "encounter_id", e["id"])), ["encounter_summary"] = esum, ["raid_event_summary"] = sum, ["bonus"] = bonus,
					["battle_result"] = new JObject { ["attack_damage"] = attack, ["contribution"] = contribution },
				};
			});
			On("multiplay.battleRequest", p =>
			{
				var u = Me(p);
				return new JObject { ["battle_request_list"] = new JArray(Rescues(Uid(u)).Select(r =>
				{
					var e = s.Find("encounter", I(r["encounter_id"]));
					var owner = s.Find("user", I(e["user_id"]));
					var leader = s.TeamLeader(I(e["user_id"]));
					var boss = s.PawnMaster((int?)s.Get("raid_event", (int?)e["raid_event_id"])["data"]["enemy"]["pawn_id"]);
					return new JObject
					{
						["rescue_id"] = r["id"], ["encounter_id"] = e["id"], ["escape_at"] = e["end_at"],
						["user_data"] = new JObject { ["user_id"] = owner["id"], ["name"] = owner["name"], ["user_pawn"] = leader == null ? null : new JObject { ["pawn_id"] = leader["pawn_id"], ["name"] = leader["pawn"]["data"]?["name"], ["image"] = leader["pawn"]["image"]?["icon"]?["url"] } },
						["status"] = new JObject { ["remaining_vitality"] = e["data"]["status"]["remaining_vitality"], ["rescue_count"] = e["rescue_all"], ["is_battle"] = r["is_battle"] },
						["pawn"] = new JObject { ["pawn_id"] = boss["id"], ["name"] = boss["data"]?["name"], ["image"] = boss["image"]?["icon"]?["url"], ["level"] = e["data"]["enemy"]["level"], ["vitality"] = e["data"]["enemy"]["vitality"] },
					};
				})) };
			});
			On("multiplay.ranking", p =>
			{
				var u = Me(p);
				var ev = (p["raid_event_id"] == null ? RunningRaid() : s.Find("raid_event", (int?)p["raid_event_id"])) ?? throw new RpcError(-32404, "raid event not found");
				var all = Ranking(ev);
				var friendIds = s.Friends(Uid(u)).Select(Uid).Append(Uid(u)).ToHashSet();
				var friends = all.Where(x => friendIds.Contains(I(x["user_id"]))).ToList();
				JObject Row(JObject x) => RankRow(x, all.IndexOf(x) + 1, friends.IndexOf(x) + 1);
				var me = Summary(ev, Uid(u));
				if (!all.Contains(me)) { all.Add(me); friends.Add(me); }
				return new JObject
				{
					["user"] = Row(me),
					["friend"] = new JArray(friends.Select(Row)),
					["raid_event_ranking"] = new JArray(all.Skip(I(p["offset"])).Take(I(p["limit"], 100)).Select(Row)),
				};
			});
			On("multiplay.recording", p =>
			{
				var u = Me(p);
				// the user's own fights and those joined on a rescue request
				bool Joined(JObject e) => s.Rows("rescue").Any(r => I(r["encounter_id"]) == I(e["id"]) && I(r["user_id"]) == Uid(u) && (bool)r["is_battle"]);
				return new JObject { ["recording_list"] = new JArray(s.Rows("encounter").Where(e => (I(e["user_id"]) == Uid(u) || Joined(e)) && (p["raid_event_id"] == null || I(e["raid_event_id"]) == I(p["raid_event_id"]))).Select(e =>
				{
					var boss = s.PawnMaster((int?)s.Get("raid_event", (int?)e["raid_event_id"])["data"]["enemy"]["pawn_id"]);
					var mine = s.Rows("encounter_summary").FirstOrDefault(x => I(x["encounter_id"]) == I(e["id"]) && I(x["user_id"]) == Uid(u));
					return new JObject
					{
						["encounter_id"] = e["id"], ["end_at"] = DateTimeOffset.FromUnixTimeSeconds(I(e["end_at"])).ToString("yyyy/MM/dd HH:mm"), ["is_encounter"] = I(e["user_id"]) == Uid(u), ["user_name"] = s.Find("user", I(e["user_id"]))?["name"],
						["subduing"] = e["data"]["status"]["subduing"], ["rescue_count"] = e["rescue_all"], ["contributions"] = mine?["data"]?["contribution"] ?? 0, ["damage"] = mine?["data"]?["attack_damage"] ?? 0,
						["pawn"] = new JObject { ["pawn_id"] = boss["id"], ["name"] = boss["data"]?["name"], ["image"] = boss["image"]?["icon"]?["url"], ["level"] = e["data"]["enemy"]["level"] },
					};
				})) };
			});
			On("multiplay.battleReward", p =>
			{
				var u = Me(p);
				var ev = (p["raid_event_id"] == null ? RunningRaid() : s.Find("raid_event", (int?)p["raid_event_id"])) ?? throw new RpcError(-32404, "raid event not found");
				var sum = Summary(ev, Uid(u));
				int best = s.Rows("encounter_summary", "user_id", u["id"]).Select(x => I(x["data"]["attack_damage"])).DefaultIfEmpty(0).Max();
				return new JObject
				{
					["contributions"] = Rewards(ev, "contributions", I(sum["data"]["contribution"])), ["attack"] = Rewards(ev, "attack", best),
					["ranking"] = Rewards(ev, "ranking", Ranking(ev).IndexOf(sum) + 1),
				};
			});
		}
	}
}
