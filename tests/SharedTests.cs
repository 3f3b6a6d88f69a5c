/*
 * Runs game UI code in the engine player to check the shared confirm dialog, a table view that
 * builds cells from a template, and the master data cache saved encrypted on disk. Each test first
 * resets the static Player so nothing from an earlier test remains.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, which matters here because Player and
/// DataManager hold static state.
/// </summary>
[Collection("Engine")]
public class SharedTests
{
	[Fact]
	public void ModalShowsItsTextsAndClosesWithItsDelegate()
	{
		Player.Reset();
		int called = 0;
		var modal = ModalCommon.ShowConfirmQuestGiveup(new ModalCommonOptions { positiveButtonDelegate = () => called++ });
		Player.Run(1f);
		var texts = modal.GetComponentsInChildren<Text>(true);
		Assert.Contains(texts, t => t.name == "titleText" && t.text == "ギブアップ");
		var positive = modal.GetComponentsInChildren<Button>(true).First(b => b.name == "positiveButton");
		positive.onClick.Invoke();
		positive.onClick.Invoke();	// a second tap while the dialog closes does nothing more
		// RunUntil fails unless the dialog is destroyed within one second, and a count of one
		// shows that two taps ran the delegate once.
		Assert.True(Player.RunUntil(() => modal == null, 1f));
		Assert.Equal(1, called);
	}

	[Fact]
	public void TableViewMakesOneCellPerItemFromItsTemplate()
	{
		Player.Reset();
		Player.SetPlaceholder("scene:Table", "TableView=ResultBattleTableViewController");
		Player.LoadFirstScene("Table");
		var table = Object.FindObjectOfType<ResultBattleTableViewController>();
		Player.Step();
		table.SetBonusData(new ResultBattleItemData { contributionPoint = 120, contributionBonusString = "100ゴールド" });
		table.SetBonusData(new ResultBattleItemData { contributionPoint = 80, contributionBonusString = "50ゴールド" });
		table.ShowTableData();
		// Filtering on activeSelf leaves out the hidden template cell; indexes 0 and 1 follow the
		// order of the two SetBonusData calls.
		var cells = table.GetComponentsInChildren<ResultBattleTableViewCell>().Where(c => c.gameObject.activeSelf).ToList();
		Assert.Equal(new[] { 0, 1 }, cells.Select(c => c.DataIndex));
		Assert.Equal(TextUtil.TextBlue("50ゴールド"), cells[1].GetComponentsInChildren<Text>().First(t => t.name == "contributionBonusText").text);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void MasterDataCacheIsReadBackThroughAes()
	{
		Player.Reset();
		var persister = new JSONPersister();
		var master = new DorrotoGiftMasterGetAllResponse { result = new DorrotoGiftMasterGetAllResultData { story = new StoryMasterData { list = new List<Game_Story_TableJson> { new Game_Story_TableJson { id = 7 } } } } };
		// the cache as the master.getAll reply handler writes it
		string saved = AESUtil.Encryipt(persister.Serialize(master));
		FileUtil.Save(Application.persistentDataPath, Constants.MASTER_DATA_FILE_NAME, saved);
		Assert.DoesNotContain("story", saved);
		// With the in-memory response cleared, NewRequest can only get id 7 by reading and
		// decrypting the saved file.
		DataManager.MasterGetAllResponse = null;
		var request = (DorrotoGiftMasterGetAllRequest)new DorrotoGiftMasterGetAll_DataTransfer().NewRequest();
		Assert.True(request.on_cache);
		Assert.Equal(7, DataManager.MasterGetAllResponse.result.story.list.Single().id);
		// Deletes the cache so later tests start without one.
		FileUtil.Delete(Application.persistentDataPath, Constants.MASTER_DATA_FILE_NAME);
	}
}
