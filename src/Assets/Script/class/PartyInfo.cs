/*
 * Holds one numbered party of characters as an ordered list of CharaInfo, built from server team
 * rows that are sorted by their position field. The constructor or SetParty fills the list and
 * saves a snapshot of member IDs. IsEditParty later compares that snapshot with the current order,
 * after AddMember, DeleteMember, ChangeMember or ChangeMemberNoCheck have changed the list. List
 * order carries meaning: index 0 is the leader, the first five entries form the main party, and
 * any entries past them form the sub party.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PartyInfo
{
	// パーティ編成できるキャラ数
	private const int MAIN_MEMBER_MAX_COUNT = 5;
	// パーティの No.
	private int partyNo;
	// 編集前のパーティ（変更検知用）
	private List<int?> orgPawnIDList = new List<int?>();
	// パーティに入っているキャラ一覧
	private List<CharaInfo> charaList = new List<CharaInfo>();

	// コンストラクタ
	public PartyInfo(int index, List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserTeam_TableJson> json = null)
	{
		this.partyNo = index;
		if (json != null) {
			List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserPawn_TableJson> pawnJson;
			// Sorting by position before building CharaInfo makes each list index match its slot
			// order. PawnIDList builds a new list, so the snapshot stays fixed while charaList
			// changes.
			json = json.OrderBy(c => c.position).ToList();
			pawnJson = json.Select (c => c.user_pawn).ToList();
			foreach (var item in pawnJson) {
				this.charaList.Add (new CharaInfo(item));
			}
			this.orgPawnIDList = this.PawnIDList;
		}
	}

	/// <summary>
	/// パーティを設定する
	/// </summary>
	public void SetParty(int index, List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserTeam_TableJson> json = null)
	{
		// With a null json only the party number changes, and the current members and the snapshot
		// are kept.
		this.partyNo = index;
		if (json != null) {
			// Clearing first stops the new team from being appended after the previous members.
			this.charaList.Clear ();
			List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserPawn_TableJson> pawnJson;
			json = json.OrderBy(c => c.position).ToList();
			pawnJson = json.Select (c => c.user_pawn).ToList();
			foreach (var item in pawnJson) {
				this.charaList.Add (new CharaInfo(item));
			}
			this.orgPawnIDList = this.PawnIDList;
		}
	}

	/// <summary>
	/// パーティにメンバーを追加する
	/// </summary>
	public void AddMember(CharaInfo info)
	{
		// まったく同じキャラを追加しない
		if (this.charaList.Any (c => c.UserPawn.id == info.UserPawn.id)) {
			return;
		}

		this.charaList.Add(info);
	}

	/// <summary>
	/// パーティからメンバーを除外する
	/// </summary>
	public void DeleteMember(CharaInfo info)
	{
		// The member must be present: FindIndex returns -1 when no user pawn id matches, and
		// RemoveAt rejects that index.
		this.charaList.RemoveAt (
			this.charaList.FindIndex (c => c.SameUserPawn (info.UserPawn.id))
		);
	}

	/// <summary>
	/// パーティメンバを入れ替える
	/// </summary>
	public void ChangeMember(CharaInfo src, CharaInfo dst)
	{
		// There are two cases. If both are members, their slots are exchanged, so [A,B,C] with src
		// A and dst C becomes [C,B,A]. Otherwise dst takes src's slot, so [A,B,C] with dst D
		// becomes [D,B,C]. In the second case src must be a member.
		bool isInPartySrc = this.charaList.Any (c => c.SameUserPawn (src.UserPawn.id));
		bool isInPartyDst = this.charaList.Any (c => c.SameUserPawn (dst.UserPawn.id));
		// 入替元、入替先がともにパーティに存在する場合
		if (isInPartySrc && isInPartyDst) {
			int ret1 = this.charaList.FindIndex (c => c.SameUserPawn (src.UserPawn.id));
			int ret2 = this.charaList.FindIndex (c => c.SameUserPawn (dst.UserPawn.id));
			ComUtil.Swap (this.charaList, ret1, ret2);
		} else {
			this.charaList [this.charaList.FindIndex (c => c.SameUserPawn (src.UserPawn.id))] = dst;
		}
	}

	public void ChangeMemberNoCheck(CharaInfo info, int position)
	{
		// No duplicate or range check is made, so position must be an existing index.
		this.charaList [position] = info;
	}

	#region getter

	/// <summary>
	/// パーティの No.（１から）
	/// </summary>
	public int PartyNo {
		get {
			return this.partyNo;
		}
	}

	/// <summary>
	/// パーティに入っているキャラのIDリスト
	/// </summary>
	public List<int?> PawnIDList {
		get {
			return this.charaList.Select (c => c.UserPawn.id).ToList();
		}
	}

	/// <summary>
	/// パーティに入っているキャラのコスト
	/// </summary>
	public int TotalCosts {
		get {
			return this.charaList.Sum (c => c.Cost);
		}
	}

	/// <summary>
	/// パーティに入っているキャラの json
	/// </summary>
	public List<Dorroto.PriveFenClient.Sdk.Model.UserBox_UserPawn_TableJson> PawnList {
		get {
			return this.charaList.Select (c => c.UserPawn).ToList();
		}
	}

	/// <summary>
	/// パーティに入っているキャラの情報
	/// </summary>
	public List<CharaInfo> CharaList {
		get {
			// Returns the live list, so callers' changes alter the party directly.
			return this.charaList;
		}
	}

	/// <summary>
	/// メインパーティに入っているキャラの情報
	/// </summary>
	public List<CharaInfo> MainCharaList {
		get {
			// Caps the count at five. With seven members, entries 0–4 are returned here and 5–6 by
			// SubCharaList. GetRange gives a separate list, but an empty party returns the live
			// list itself.
			int count = (this.charaList.Count > MAIN_MEMBER_MAX_COUNT) ? MAIN_MEMBER_MAX_COUNT : this.charaList.Count;
			if (count > 0) {
				return this.charaList.GetRange (0, count);
			} else {
				return this.charaList;
			}
		}
	}

	/// <summary>
	/// サブパーティに入っているキャラの情報
	/// </summary>
	public List<CharaInfo> SubCharaList {
		get {
			// Only members past the fifth count. With three members, count is 0 and a fresh empty
			// list is returned.
			int count = (this.charaList.Count > MAIN_MEMBER_MAX_COUNT) ? (this.charaList.Count - MAIN_MEMBER_MAX_COUNT) : 0;
			if (count > 0) {
				return this.charaList.GetRange (MAIN_MEMBER_MAX_COUNT, count);
			} else {
				return new List<CharaInfo>();
			}
		}
	}

	/// <summary>
	/// リーダーキャラ
	/// </summary>
	public CharaInfo LeaderPawn {
		get {
			// Requires a non-empty party, since index 0 is read directly.
			return this.charaList[0];
		}
	}
	/// <summary>
	/// リーダーキャラのスキル
	/// </summary>
	public string LeaderSkill {
		get {
			return this.charaList[0].LeaderSkillDescription;
		}
	}

	#endregion

	#region API

	/// <summary>
	/// 指定のキャラがパーティリーダーかどうか
	/// </summary>
	public bool IsLeaderPawn(int? user_pawn_id)
	{
		if (user_pawn_id == null) return false;
		// Also needs at least one member, because only a null id is screened out first.
		return this.charaList [0].UserPawn.id == user_pawn_id;
	}

	/// <summary>
	/// 指定のキャラがパーティメンバかどうか
	/// </summary>
	public bool IsMemberPawn(int? user_pawn_id)
	{
		if (user_pawn_id == null) {
			return false;
		}
		return this.charaList.Any (c => c.SameUserPawn (user_pawn_id));
	}

	/// <summary>
	/// パーティの中で指定した種族がいるかどうか
	/// </summary>
	public bool IsExistMemberWithRace(Constants.RacesNum race)
	{
		// 無種族が指定された場合は false にする
		if (race == Constants.RacesNum.NONE) {
			return false;
		}
		// パーティが組まれていなければ false にする
		if (this.IsEmptyParty ()) {
			return false;
		}
		// 指定された種族を保有している場合
		if (this.charaList.Any (c => Constants.RaceDictonary [c.Race] == race)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// パーティの中で指定した属性がいるかどうか
	/// </summary>
	public bool IsExistMemberWithAttribute(Constants.AttributeNum attr)
	{
		if (attr == Constants.AttributeNum.NONE) {
			return false;
		}
		if (this.IsEmptyParty ()) {
			return false;
		}
		if (this.charaList.Any (c => Constants.AttributeDictonary [c.Element] == attr)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// パーティが編集がされているかどうか
	/// </summary>
	public bool IsEditParty()
	{
		// パーティが空の状態ならば、変更なしとみなすため false
		if (this.IsEmptyParty ()) {
			return false;
		}
		// 変更前と変更後のパーティが異なれば、true を返す
		return !this.PawnIDList.SequenceEqual (this.orgPawnIDList);
	}

	/// <summary>
	/// パーティに誰もいないかどうか
	/// </summary>
	public bool IsEmptyParty()
	{
		return this.charaList.Count == 0;
	}
	#endregion
}
