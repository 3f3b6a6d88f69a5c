/*
 * Builds a three-point path from a start to an end position with a randomly chosen middle point at
 * z 0, its bounds pulled in a quarter of the span from each end.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public sealed class MoveCalc
	{
	  	public MoveCalc (){}

		public static Vector3[] GetCurvePath( Vector3 startPath , Vector3 endPath )
		{
			Vector3[] path = new Vector3[3];

			float fraction = 4.0f;
			float fractionX = Mathf.Abs(endPath.x - startPath.x) / fraction;
			float fractionY = Mathf.Abs(endPath.y - startPath.y) / fraction;

			float curvePosX = 0;
			// For start x 0 and end x 8, fractionX is 2, so the x bounds passed to Random.Range
			// are 6 and 2.
			if( endPath.x > startPath.x )
				curvePosX = Random.Range( endPath.x - fractionX , startPath.x + fractionX );
			else
				curvePosX = Random.Range( endPath.x + fractionX , startPath.x - fractionX );

			float curvePosY = Random.Range( endPath.y - fractionY , startPath.y + fractionY );

			path[0] = startPath;
			path[1] = new Vector3( curvePosX , curvePosY, 0f );
			path[2] = endPath;

			return path;
		}
	}
}
