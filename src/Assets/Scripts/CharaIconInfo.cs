/*
 * Holds per-icon display settings passed to CharaIcon.SetInfo, covering which badges, checkboxes,
 * sort and cost data to show.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// Rarity and favorite default to on, and both evolution effects turn them off for material icons.
/// </summary>
public class CharaIconInfo
{
    //編集中フラグ
    public bool useNew = false;
    //お気に入り中フラグ
    public bool useFavoriteCheck = false;
    //パーティフラグ
    public bool usePartyCheck = false;
    //残りコスト使用フラグ
    public bool useCostCheck = false;
    //強化時 チェックボックスを表示するか否か
    public bool useStrengthenCheck = false;
    //進化時 チェックボックスを表示するか否か
    public bool useEvolutionCheck = false;

    //レアリティ使用フラグ
    public bool useRarity = true;
    //お気に入り使用フラグ
    public bool useFavorite = true;
    //パーティ参加状況
    public CharaIcon.PartyNum party = CharaIcon.PartyNum.NONE;

    //ペットのソートタイプ
    public Constants.SortNum sort = Constants.SortNum.NONE;

    //残り何コスト残っているか
    public int remainCosts = 0;
}
