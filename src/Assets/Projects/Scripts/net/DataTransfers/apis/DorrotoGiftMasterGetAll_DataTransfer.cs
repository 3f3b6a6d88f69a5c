/*
 * Keeps the master data in an AES-encrypted JSON file on the device and refreshes it from the
 * server. NewRequest loads and decrypts that file into DataManager.MasterGetAllResponse, then
 * tells the server through on_cache whether a usable copy was found. The response delegate either
 * adopts the whole response or replaces only the sections the server flags as updated. If anything
 * changed, it re-serializes, encrypts and saves the merged data. It then splits each section's
 * list into the separate DataManager objects that other code reads. NewRequest must run before the
 * response delegate, because the merge reads the cache loaded there.
 */
using System.Diagnostics;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DorrotoGiftMasterGetAll_DataTransfer : ProceduresDataTransfer
{
    /// <summary>
    /// Set by NewRequest to whether the cached file deserialized into a non-null response, and sent
    /// to the server as on_cache.
    /// </summary>
    private bool _on_chache = false;

    public override RequestParam NewRequest(params object[] arg)
    {
        // Times only the load, decrypt and deserialize of the local cache, for the debug log
        // below.
        Stopwatch sw = new Stopwatch();
        sw.Start();

        // 端末に保存したデータのチェック
        var receive_data = FileUtil.Load(Application.persistentDataPath, Constants.MASTER_DATA_FILE_NAME);

        // With no saved file, DataManager.MasterGetAllResponse and the cache flag keep whatever
        // values they already had.
        if (receive_data != null)
        {
            // AESで複合化
            receive_data = AESUtil.Decrypt(receive_data);
            // The as cast yields null when the deserialized object is not a
            // DorrotoGiftMasterGetAllResponse, which the next line turns into a false cache flag.
            DataManager.MasterGetAllResponse =
                new JSONPersister().Deserialize(receive_data, typeof(DorrotoGiftMasterGetAllResponse)) as
                    DorrotoGiftMasterGetAllResponse;

            _on_chache = DataManager.MasterGetAllResponse != null;
        }

        sw.Stop();
        GFTLog.D("DorrotoGiftMasterGetAll-NewRequest(" + sw.ElapsedMilliseconds + ")ms", true);

        // The server gets the user and the cache flag, and the response's per-section is_updated
        // flags drive the merge in NewResponseDelegate.
        return new DorrotoGiftMasterGetAllRequest()
        {
            user_id = DataManager.user_id,
            on_cache = _on_chache,
        };
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        // Runs when the request completes, and merges the response into the cached master data
        // held in DataManager.
        return m =>
        {
            var result = m.Response as DorrotoGiftMasterGetAllResponse;

            // DataManager.MasterGetAllResponseにレスポンスのデータを格納する
            bool is_persist = false;

            // With no cached copy, the whole response becomes the master data and is marked for
            // saving.
            if (DataManager.MasterGetAllResponse == null)
            {
                DataManager.MasterGetAllResponse = result;
                is_persist = true;
            }
            else
            {
                // Each section is replaced on its own, only when its is_updated flag is true, and
                // unflagged sections keep their cached contents. For example, if only quest and
                // tips are flagged, those two are swapped in, the other ten stay as loaded from
                // the file, and is_persist becomes true so the merged result is saved.
                if (result.result.story.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.story = result.result.story;
                }

                // Same per-section rule as story: replace and mark for saving only when flagged.
                if (result.result.episode.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.episode = result.result.episode;
                }

                if (result.result.quest.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.quest = result.result.quest;
                }

                // Pawn, pawn group and pawn tag follow the same flag check.
                if (result.result.pawn.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.pawn = result.result.pawn;
                }

                if (result.result.pawn_group.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.pawn_group = result.result.pawn_group;
                }

                if (result.result.pawn_tag.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.pawn_tag = result.result.pawn_tag;
                }

                // Skill, skill condition and skill group follow the same flag check.
                if (result.result.skill.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.skill = result.result.skill;
                }

                if (result.result.skill_condition.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.skill_condition = result.result.skill_condition;
                }

                if (result.result.skill_group.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.skill_group = result.result.skill_group;
                }

                // Sphere, sphere group and tips follow the same flag check.
                if (result.result.sphere.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.sphere = result.result.sphere;
                }

                if (result.result.sphere_group.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.sphere_group = result.result.sphere_group;
                }

                if (result.result.tips.is_updated.Value == true)
                {
                    is_persist = true;
                    DataManager.MasterGetAllResponse.result.tips = result.result.tips;
                }
            }


            // データの保存がある場合は再度保存
            if (is_persist == true)
            {
                // Times the serialize, encrypt and save path, which runs only when at least one
                // section was replaced or the whole response was adopted.
                Stopwatch sw = new Stopwatch();
                sw.Start();
                
                // 保存用json文字列を生成
                string save_data_json =
                    new JSONPersister().Serialize(DataManager.MasterGetAllResponse);

                // AESで暗号化
                save_data_json = AESUtil.Encryipt(save_data_json);

                // 端末に保存
                FileUtil.Save(Application.persistentDataPath, Constants.MASTER_DATA_FILE_NAME, save_data_json);

                sw.Stop();
                GFTLog.D("DorrotoGiftMasterGetAll-IsPersist(" + sw.ElapsedMilliseconds + ")ms", true);
            }

            // 各データを抜き出し
            DataManager.StoryMastarDataResponse = new StoryMasterData()
            {
                list = DataManager.MasterGetAllResponse.result.story.list,
            };

            // All views are built after the merge and saving, so each one reflects cached sections
            // plus any that were just updated.
            DataManager.EpisodeMastarDataResponse = new EpisodeMasterData()
            {
                list = DataManager.MasterGetAllResponse.result.episode.list,
            };

            DataManager.QuestMastarDataResponse = new QuestMasterData()
            {
                list = DataManager.MasterGetAllResponse.result.quest.list,
            };

            // From here on, the sections are wrapped in a Response object whose result holds the
            // list. Story, episode, quest and tips instead use a MasterData object that holds the
            // list directly.
            DataManager.PawnGetAllResponse = new DorrotoGiftPawnGetAllResponse()
            {
                result = new DorrotoGiftPawnGetAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.pawn.list,
                },
            };

            DataManager.PawnGroupAllResponse = new DorrotoGiftPawnGroupAllResponse()
            {
                result = new DorrotoGiftPawnGroupAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.pawn_group.list,
                },
            };

            DataManager.PawnTagAllResponse = new DorrotoGiftPawnTagAllResponse()
            {
                result = new DorrotoGiftPawnTagAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.pawn_tag.list,
                },
            };

            DataManager.SkillAllResponse = new DorrotoGiftSkillAllResponse()
            {
                result = new DorrotoGiftSkillAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.skill.list,
                },
            };

            DataManager.SkillConditionAllResponse = new DorrotoGiftSkillConditionAllResponse()
            {
                result = new DorrotoGiftSkillConditionAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.skill_condition.list,
                },
            };

            DataManager.SkillGroupAllResponse = new DorrotoGiftSkillGroupAllResponse()
            {
                result = new DorrotoGiftSkillGroupAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.skill_group.list,
                },
            };

            DataManager.SphereAllResponse = new DorrotoGiftSphereAllResponse()
            {
                result = new DorrotoGiftSphereAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.sphere.list,
                },
            };

            DataManager.SphereGroupAllResponse = new DorrotoGiftSphereGroupAllResponse()
            {
                result = new DorrotoGiftSphereGroupAllResultData()
                {
                    list = DataManager.MasterGetAllResponse.result.sphere_group.list,
                },
            };

            // Tips is the last section extracted, which completes the set of twelve sections
            // handled in the merge above.
            DataManager.TipsMaterDataResponse = new TipsMasterData()
            {
                list = DataManager.MasterGetAllResponse.result.tips.list,
            };

            return;
        };
    }

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        // Handles error display for this request only when the message is an RPC error.
        return (m,id) =>
        {
            // Messages without an RPC error return immediately, so ErrorResponse is read only in
            // the error case.
            if (m.IsRPCError == false)
                return;

            switch ((ErrorEnum)m.ErrorResponse.error.code)
            {
            }
        };
    }
}
