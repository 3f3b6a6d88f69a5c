/*
 * Picks PawnStatusData entries whose IsDead is false and draws from them at random with Unity's
 * Random. GetAliveRandomList builds a list of distinct picks by calling GetNotOverlapPawnRandom
 * with the picks made so far, so each draw skips entries already chosen.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class PawnUtil
	{
		public PawnUtil(){}

		public static List<PawnStatusData> GetAlivePawnList(List<PawnStatusData> statusList)
		{
			List<PawnStatusData> aliveList = new List<PawnStatusData>();

			foreach (var status in statusList) {
				if(!status.IsDead()){
					aliveList.Add(status);
				}
			}
			return aliveList;
		}

		public static PawnStatusData GetAlivePawnData(List<PawnStatusData> statusList)
		{
			List<PawnStatusData> aliveList = GetAlivePawnList (statusList);

			if (aliveList.Count <= 0) {
				return null;
			}

			// The integer overload of Random.Range excludes its upper bound, so the index runs
			// from 0 to Count - 1.
			return aliveList [ Random.Range( 0, aliveList.Count ) ];
		}

		public static PawnStatusData GetNotOverlapPawnRandom(List<PawnStatusData> allStatusList, List<PawnStatusData> statusList)
		{
			List<PawnStatusData> aliveAllStatusList = GetAlivePawnList (allStatusList);
			List<PawnStatusData> evacuateStatusList = new List<PawnStatusData> ();

			if (aliveAllStatusList.Count <= 0) {
				return null;
			}

			foreach (var status in aliveAllStatusList) {
				if(!statusList.Contains(status)){
					evacuateStatusList.Add(status);
				}
			}
			return evacuateStatusList[ Random.Range( 0, evacuateStatusList.Count ) ];
		}

		public static List<PawnStatusData> GetAliveRandomList(List<PawnStatusData> statusList, int count )
		{
			int index = 0;
			List<PawnStatusData> resultList = new List<PawnStatusData>();

			// When fewer alive entries exist than requested, every alive entry is returned in list
			// order with no random draw.
			if (GetAlivePawnList (statusList).Count < count) {
				return GetAlivePawnList (statusList);
			}

			for (; index < count; index++) {
				var checkStatus = GetNotOverlapPawnRandom( statusList, resultList );

				if(checkStatus != null){
					resultList.Add(checkStatus);
				}
			}

			return resultList;
		}
	}
}
