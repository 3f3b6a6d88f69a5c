using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーの所持するユーザーペットにモルを付与
    /// </summary>
    public class DorrotoGiftUserPawnEditSphereRequest : RequestParam
    {
        /// <summary>
        /// No fields are defaulted. id and user_id are documented as required, but nothing here
        /// enforces that, so they stay null unless assigned. Either slot id may be left unset.
        /// </summary>
        public DorrotoGiftUserPawnEditSphereRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userPawn.editSphere";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            // Pairs with DorrotoGiftUserPawnEditSphereResponse.
            return typeof(DorrotoGiftUserPawnEditSphereResponse);
        }

        /// <value>
        /// ユーザー・ペットID
        /// </value>
        /// <remarks>
        /// ユーザーペットのアプリ上ユニークなID(必須)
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
        /// 装着モル-１
        /// </value>
        /// <remarks>
        /// モル１のidを指定
        /// </remarks>
        public int? sphere1_id { set; get; }

        /// <value>
        /// 装着モル-２
        /// </value>
        /// <remarks>
        /// モル２のidを指定
        /// </remarks>
        public int? sphere2_id { set; get; }

    }
}
