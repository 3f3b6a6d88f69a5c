namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 持っているスキル
    /// </summary>
    public class Pool_Pool_Skill_DataJson
    {
		/// <summary>
		/// スキルデータのID
		/// </summary>
		public int? id { get; set; }
	}
}
