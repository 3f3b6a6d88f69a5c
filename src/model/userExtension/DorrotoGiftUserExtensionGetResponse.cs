/*
 * Reply to userExtension.get, whose getters search result.list for the first entry with
 * capacity_type "pawn" or "sphere" and return its id, crystal value or capacity_adjust. Each
 * getter repeats the search, so reading three values scans the list three times.
 */
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserExtensionGetResponse : ResponseBody
	{
		public DorrotoGiftUserExtensionGetResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public DorrotoGiftUserExtensionGetResultData result;

        /// <summary>
        /// パウン拡張ID
        /// </summary>
        public int PawnExtensionId
        {
            get
            {
                // First() throws InvalidOperationException when no "pawn" entry exists; if several
                // exist the earliest wins, and a null list, result or id throws as well.
                return this.result.list.Where((c) => 
                {
                    return c.capacity_type == "pawn";
                }).First().id.Value;
            }
        }

        /// <summary>
        /// パウン拡張時の課金数
        /// </summary>
        public int PawnExtensionPaymentCrystalCount
        {
            get
            {
                // Reads the same first pawn entry as PawnExtensionId, so all three pawn getters
                // describe one entry.
                return this.result.list.Where((c) => 
                {
                    return c.capacity_type == "pawn";
                }).First().crystal.Value;
            }
        }

        /// <summary>
        /// パウン1拡張あたりの拡張数
        /// </summary>
        public int PawnExtensionCapacityCount
        {
            get
            {
                return this.result.list.Where((c) => 
                {
                    return c.capacity_type == "pawn";
                }).First().capacity_adjust.Value;
            }
        }




        /// <summary>
        /// スフィア拡張ID
        /// </summary>
        public int SphereExtensionId
        {
            get
            {
                // Same search as the pawn getters with "sphere"; the string comparison is exact
                // and case-sensitive, so "Sphere" would not match.
                return this.result.list.Where((c) => 
                {
                    return c.capacity_type == "sphere";
                }).First().id.Value;
            }
        }

        /// <summary>
        /// スフィア拡張時の課金数
        /// </summary>
        public int SphereExtensionPaymentCrystalCount
        {
            get
            {
                return this.result.list.Where((c) => 
                {
                    return c.capacity_type == "sphere";
                }).First().crystal.Value;
            }
        }

        /// <summary>
        /// スフィア1拡張あたりの拡張数
        /// </summary>
        public int SphereExtensionCapacityCount
        {
            get
            {
                return this.result.list.Where((c) => 
                {
                    return c.capacity_type == "sphere";
                }).First().capacity_adjust.Value;
            }
        }
        

	}
}
