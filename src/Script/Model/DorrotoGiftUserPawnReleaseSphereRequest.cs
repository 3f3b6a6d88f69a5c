using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーの所持するユーザーペットの装着モルを取り外し
    /// </summary>
    public class DorrotoGiftUserPawnReleaseSphereRequest : RequestParam
    {
        /// <summary>
        /// Each slot has its own nullable flag. True detaches that slot and false keeps it. No
        /// default is set, so an unassigned flag stays null.
        /// </summary>
        public DorrotoGiftUserPawnReleaseSphereRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userPawn.releaseSphere";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            // Pairs with DorrotoGiftUserPawnReleaseSphereResponse.
            return typeof(DorrotoGiftUserPawnReleaseSphereResponse);
        }

        /// <value>
        /// ユーザーペットID
        /// </value>
        /// <remarks>
        /// ユーザーペットのID（必須）
        /// </remarks>
        public int? id { set; get; }

        /// <value>
        /// ユーザーID
        /// </value>
        /// <remarks>
        /// ユーザーのアプリ上ユニークなID(必須)
        /// </remarks>
        public int? user_id { set; get; }

        /// <value>
        /// 装着モル１取り外し
        /// </value>
        /// <remarks>
        /// 装着モル１の外しフラグ（true：外す　false：このまま）
        /// </remarks>
        public bool? is_sphere1_release { set; get; }

        /// <value>
        /// 装着モル２取り外し
        /// </value>
        /// <remarks>
        /// 装着モル２の外しフラグ（true：外す　false：このまま）
        /// </remarks>
        public bool? is_sphere2_release { set; get; }

    }
}
