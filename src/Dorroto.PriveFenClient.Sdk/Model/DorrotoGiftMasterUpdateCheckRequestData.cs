// ReSharper disable once CheckNamespace
namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// Server reply to the master update check. is_updated stays null when the field is absent.
    /// </summary>
    public class DorrotoGiftMasterUpdateCheckResultData
    {
        /// <summary>
        /// マスターを更新する必要がある場合 : false , 最新状態の場合 : true
        /// </summary>
        public bool? is_updated { get; set; }
    }
}
