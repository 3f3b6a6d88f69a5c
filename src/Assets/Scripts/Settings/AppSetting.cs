/*
 * Holds user settings in a ScriptableObject and persists them to PlayerPrefs, storing enums as
 * their int values and booleans as 1 or 0; Init writes the defaults and saves them when no save
 * data exists.
 */
using UnityEngine;

[System.Serializable]
public class AppSetting : ScriptableObject
{
	public Constants.SortNum SortType;
	public bool IsTutorial;
	public Constants.TutorialNum TutorialNum;
	public int TutorialProgress;
	public bool EnablePushNotification;

	//PlayerPrefs版でセーブ/ロードする
	public void Save()
	{
		PlayerPrefs.SetInt("SORT_TYPE", (int)SortType);
		PlayerPrefs.SetInt("IS_TUTORIAL", (IsTutorial ? 1 : 0));
		PlayerPrefs.SetInt("TUTORIAL_NUM", (int)TutorialNum);
		PlayerPrefs.SetInt("TUTORIAL_PROGRESS", TutorialProgress);
		PlayerPrefs.SetInt("ENABLE_NOTIFICATION", (EnablePushNotification ? 1 : 0));
		PlayerPrefs.Save();
	}

	public void Load()
	{
		// Missing keys read as 0, so IsTutorial loads as false and the enums load their zero
		// value; only ENABLE_NOTIFICATION defaults to 1, so notifications stay on.
		SortType = (Constants.SortNum)PlayerPrefs.GetInt("SORT_TYPE");
		IsTutorial = (PlayerPrefs.GetInt("IS_TUTORIAL") == 1 ? true : false);
		TutorialNum = (Constants.TutorialNum)PlayerPrefs.GetInt("TUTORIAL_NUM");
		TutorialProgress = PlayerPrefs.GetInt("TUTORIAL_PROGRESS");
		EnablePushNotification = (PlayerPrefs.GetInt("ENABLE_NOTIFICATION", 1) == 1 ? true : false);
	}

	//セーブデータが無い時に初期化する
	public void Init()
	{
		//ソート
		SortType = Constants.SortNum.ATTRIBUTE;
		//チュートリアル
		IsTutorial = true;
		//チュートリアルPart番号
		TutorialNum = Constants.TutorialNum.STAGE_1;
		//チュートリアル進行度
		TutorialProgress = 0;
		//プッシュ通知
		EnablePushNotification = true;
		//保存する
		Save();
	}
}
