/*
 * Fills the friend request table from DataManager's cached request-list response. For APPROVAL it
 * uses the receiver list, and for APPLICATION the sender list; both are capped at the first 20
 * requests. SelectedTab is set while loading so that cells can choose their buttons. The accept,
 * reject and cancel handlers find the request through the cell's DataIndex in that same cached
 * list and run the matching server procedure. On success they reload the tab; on error they leave
 * the table as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

[RequireComponent(typeof(ScrollRect))]
public class FriendApplyTableViewController : TableViewController<FriendApplyItemData>
{
    [SerializeField]
    private FriendApply friendApply;

    /// <summary>
    /// Set by each load method before UpdateContents runs, so the cells built in that pass read the
    /// correct tab.
    /// </summary>
    public FriendApply.ApplyTabNum SelectedTab { set; get; }

    public void LoadData(FriendApply.ApplyTabNum tab)
    {
        switch (tab) {
            case FriendApply.ApplyTabNum.APPROVAL:
                // Any other tab value leaves tableData untouched, and then only the cells are
                // refreshed.
                LoadApprovallData();
                break;
            case FriendApply.ApplyTabNum.APPLICATION:
                LoadApplicationData();
                break;
            default:
                break;
        }

        UpdateContents();
    }

    protected override float CellHeightAtIndex(int index)
    {
        // Adds a fixed 8 to every row height reported by the base class.
        return base.CellHeightAtIndex(index) + 8f;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    public void OnPressCell(FriendApplyTableViewCell cell)
    {
    }

    // 承認待ちデータのロード
    private void LoadApprovallData()
    {
        // Clearing first means a null receiver list produces an empty table, not stale rows.
        tableData.Clear();
        SelectedTab = FriendApply.ApplyTabNum.APPROVAL;

        if (DataManager.FriendRequestFindByRequestListResponse.result.receiver != null) {
            LoadApplyData(DataManager.FriendRequestFindByRequestListResponse.result.receiver);
        }
    }

    // 申請中データのロード
    private void LoadApplicationData()
    {
        tableData.Clear();
        SelectedTab = FriendApply.ApplyTabNum.APPLICATION;

        if (DataManager.FriendRequestFindByRequestListResponse.result.sender != null) {
            LoadApplyData(DataManager.FriendRequestFindByRequestListResponse.result.sender);
        }
    }

    // 申請ユーザー情報のロード
    private void LoadApplyData(List<FriendRequest_TableJson> requests)
    {
        if (requests == null) {
            return;
        }

        // index counts the rows added. The loop stops after indexes 0 to 19, so 25 requests show
        // the first 20. Row i still matches list item i.
        int index = 0;
        foreach (FriendRequest_TableJson request in requests) {
            if (index > 19) {
                break;
            }

            // Uses the user's sign-in time when signed_at is present, otherwise the account's
            // created_at.
            long lastVisit = (long)request.user_data.created_at;
            if (request.user_data.signed_at != null) {
                lastVisit = (long)request.user_data.signed_at;
            }

            FriendApplyItemData itemData = new FriendApplyItemData {
                pawn = new CharaInfo(request.user_data.team_leader.pawn_id),
                name = request.user_data.name,
                rank = (int)request.user_data.data.rank,
                level = (int)request.user_data.team_leader.level_normal,
                comment = request.user_data.data.comment,
                lastVisit = lastVisit
            };
            tableData.Add(itemData);
            index ++;
        }
    }

    public void OnPressApproval(FriendApplyTableViewCell cell)
    {
        OnPressApplyCell(cell, true);
    }
    public void OnPressDenial(FriendApplyTableViewCell cell)
    {
        OnPressApplyCell(cell, false);
    }

    private void OnPressApplyCell(FriendApplyTableViewCell cell, bool isApproval)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        // DataIndex indexes the receiver list directly. This is valid because rows were built from
        // that list in order, and the 20-row cap only drops the tail.
        FriendRequest_TableJson request = DataManager.FriendRequestFindByRequestListResponse.result.receiver[cell.DataIndex];

        int userIdFrom = (int)request.user_id_from;
        int userIdTo = (int)request.user_id_to;

        // Both branches behave the same on completion. An error returns early; success refreshes
        // the badges through FriendApply and reloads the APPROVAL tab.
        if (isApproval) {
            // 承認
            new FriendRequestAcceptProcedures(this).Add(userIdFrom, userIdTo).Start((List<Message> messageList, bool IsError) => {
                if (IsError) {
                    return;
                }

                if (friendApply != null) {
                    friendApply.OnPressCell();
                }

                LoadData(FriendApply.ApplyTabNum.APPROVAL);
            });
        }
        else {
            new FriendRequestRejectProcedures(this).Add(userIdFrom, userIdTo).Start((List<Message> messageList, bool IsError) => {
                if (IsError) {
                    return;
                }

                if (friendApply != null) {
                    friendApply.OnPressCell();
                }

                LoadData(FriendApply.ApplyTabNum.APPROVAL);
            });
        }
    }

    public void OnPressCancel(FriendApplyTableViewCell cell)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        // Cancel is offered on the APPLICATION tab, whose rows came from the sender list in the
        // same order.
        FriendRequest_TableJson request = DataManager.FriendRequestFindByRequestListResponse.result.sender[cell.DataIndex];

        int userIdFrom = (int)request.user_id_from;
        int userIdTo = (int)request.user_id_to;

        new FriendRequestCancelProcedures(this).Add(userIdFrom, userIdTo).Start((List<Message> messageList, bool IsError) => {
            if (IsError) {
                return;
            }

            // Only the APPLICATION tab is reloaded. Unlike accept and reject, cancel does not call
            // friendApply.OnPressCell.
            LoadData(FriendApply.ApplyTabNum.APPLICATION);
        });
    }
}
