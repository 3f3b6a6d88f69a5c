using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Enumer;

public class GiftHistoryItemData : ItemDataBase {
	public GiftHistory.HistoryTabNum historyType;
	public Dorroto.PriveFenClient.Sdk.Model.UserBox_UserGift_TableJson userGift;
}
