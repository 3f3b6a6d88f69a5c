/*
 * Finds the connected group of matching pieces that starts at one grid cell and flags it for
 * deletion, on a grid whose rows are offset so that each cell has six neighbours. The public
 * overloads all lead into the three-argument CheckCompare. That method flags the current piece,
 * recolours it through the controller, and then recurses into each neighbour that CheckRecursion
 * accepts. The isDelete flag is the shared visited mark, so pieces still flagged from an earlier
 * search are skipped. The returned count leaves out walls and bombs.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class CompareChecker
    {
        BasePuzzleController ctrl;
        /// <summary>
        /// The grid is read again from the controller on every public call, so the checker always
        /// works on the array the controller holds at call time.
        /// </summary>
        GameObject[,] pieceObjs;
        int pieceColNum;
        int pieceLineNum;

        public CompareChecker(BasePuzzleController ctrl)
        {
            this.ctrl = ctrl;
            pieceObjs = ctrl.pieceObjs;
            pieceLineNum = Define.PIECE_LINE_NUM;
            pieceColNum = Define.PIECE_COL_NUM;
        }

        public int CheckCompare(Piece piece)
        {
            pieceObjs = ctrl.pieceObjs;
            return CheckCompare(piece.place.x, piece.place.y);
        }


        public int CheckCompare(int i, int j)
        {
            pieceObjs = ctrl.pieceObjs;
            return CheckCompare(i, j, 0);
        }

        public int CheckCompare(int i, int j, int count)
        {
            pieceObjs = ctrl.pieceObjs;


            // Walls and bombs still join the group and get flagged, but they add nothing to the
            // count, so three reds plus one bomb return 3.
            if (GameUtil.IsDebufPiece(GameUtil.GetPiece(pieceObjs[i, j])) == false)
            {
                count++;
            }

            // The piece is flagged before its neighbours are visited, so CheckRecursion rejects it
            // later and the recursion ends. The starting cell must hold a piece, because it is not
            // null-checked here.
            GameUtil.GetPiece(pieceObjs[i, j]).isDelete = true;
            ctrl.ChangePieceColor(GameUtil.GetPiece(pieceObjs[i, j]));

            // Neighbours are compared with this piece's own colour. Once a miracle accepts a
            // neighbour, the search goes on from that neighbour's colour.
            int beforeColorIndex = GameUtil.GetColorIndex(pieceObjs[i, j]);

            // row parity (0: even row, 1: odd row)
            int rowParity = i % 2;
            int coli = i;
            int colj;

            if (j - 1 > (-1))
            {
                colj = j - 1;
                if ((CheckRecursion(coli, colj, beforeColorIndex)))
                {
                    count = CheckCompare(coli, colj, count);
                }
            }
            if (j + 1 < pieceColNum)
            {
                colj = j + 1;
                if (CheckRecursion(coli, colj, beforeColorIndex))
                {
                    count = CheckCompare(coli, colj, count);
                }
            }
            if (i - 1 > (-1))
            {
                coli = i - 1;

                // The rows above and below are shifted by parity. From even row 2, column 3, the
                // columns checked are 3 and 4; from odd row 3, column 3, they are 2 and 3.
                if (j - rowParity > (-1))
                {
                    colj = j - rowParity;
                    if (CheckRecursion(coli, colj, beforeColorIndex))
                    {
                        count = CheckCompare(coli, colj, count);
                    }
                }
                if (j - rowParity + 1 < pieceColNum)
                {
                    colj = j - rowParity + 1;
                    if (CheckRecursion(coli, colj, beforeColorIndex))
                    {
                        count = CheckCompare(coli, colj, count);
                    }
                }
            }

            if (i + 1 < pieceLineNum)
            {
                coli = i + 1;

                if (j - rowParity > (-1))
                {
                    colj = j - rowParity;
                    if (CheckRecursion(coli, colj, beforeColorIndex))
                    {
                        count = CheckCompare(coli, colj, count);
                    }
                }
                if (j - rowParity + 1 < pieceColNum)
                {
                    colj = j - rowParity + 1;
                    if (CheckRecursion(coli, colj, beforeColorIndex))
                    {
                        count = CheckCompare(coli, colj, count);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Empty, flagged or frozen cells never join, and nothing spreads out of a wall. A bomb
        /// neighbour always joins, and a miracle joins with any colour; otherwise the colours must
        /// be equal.
        /// </summary>
        private bool CheckRecursion(int i, int j, int nowColorIndex)
        {
            GameObject obj = pieceObjs[i, j];

            if (obj == null)
            {
                return false;
            }

            Piece piece = GameUtil.GetPiece(obj);

            int pieceColor = piece.colorIndex;

            if (piece.isDelete)
            {
                return false;
            }

            if (piece.isFreeze)
            {
                return false;
            }

            if (nowColorIndex == (int)PieceColor.WALL)
            {
                return false;
            }

            if (pieceColor.Equals((int)PieceColor.BOMB))
            {
                return true;
            }

            if (nowColorIndex.Equals((int)PieceColor.MIRACLE))
            {
                return true;
            }

            if (nowColorIndex.Equals(pieceColor))
            {
                return true;
            }

            return false;
        }


    }
}
