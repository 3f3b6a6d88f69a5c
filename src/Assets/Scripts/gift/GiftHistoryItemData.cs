/*
 * Pairs a user gift record with the history tab it belongs to.
 */
using UnityEngine;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class GiftHistoryItemData : ItemDataBase {
	public GiftHistory.HistoryTabNum historyType;
	public Dorroto.PriveFenClient.Sdk.Model.UserBox_UserGift_TableJson userGift;
}
