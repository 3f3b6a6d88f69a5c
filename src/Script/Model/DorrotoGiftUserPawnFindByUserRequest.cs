using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーの所持するペットを一括取得
    /// </summary>
    public class DorrotoGiftUserPawnFindByUserRequest : RequestParam
    {
        public DorrotoGiftUserPawnFindByUserRequest()
        {
            // Only with_skill gets a default. is_active, with_pawn_data and with_user_sphere_data
            // stay null unless set.
            with_skill = false;
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userPawn.findByUser";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            // Pairs with DorrotoGiftUserPawnFindByUserResponse.
            return typeof(DorrotoGiftUserPawnFindByUserResponse);
        }

        /// <value>
        /// ユーザーID
        /// </value>
        /// <remarks>
        /// ユーザーID
        /// </remarks>
        public int? user_id { set; get; }

        /// <value>
        /// 所持フラグ（true:所持している　false:所持していない）
        /// </value>
        /// <remarks>
        /// 所持フラグ（true:所持している　false:所持していない）
        /// </remarks>
        public bool? is_active { set; get; }

        /// <value>
        /// マスタデータを一緒に取得するか（true:取得する　false:取得しない）
        /// </value>
        /// <remarks>
        /// マスタデータを一緒に取得するか（true:取得する　false:取得しない）
        /// </remarks>
        public bool? with_pawn_data { set; get; }

        /// <value>
        /// スキルを算出するか（true:算出する　false:算出しない）
        /// </value>
        /// <remarks>
        /// スキルを算出するか（true:算出する　false:算出しない）
        /// </remarks>
        public bool? with_skill { set; get; }

        /// <value>
        /// マスタデータを一緒に取得するか（true:取得する　false:取得しない）
        /// </value>
        /// <remarks>
        /// マスタデータを一緒に取得するか（true:取得する　false:取得しない）
        /// </remarks>
        public bool? with_user_sphere_data { set; get; }

    }
}
