/*
 * Models the rotatable tesseract: a shared template holds the 16 corner vertices and 24 square
 * ridges, and each Hypercube carries its own vertex positions plus the center of each of the eight
 * cells. Rotating yields a new instance with rotated vertices and centers, and the cell whose
 * center lies nearest a point tells which cell is in view or contains a position.
 */
using UnityEngine;
using System.Collections.Generic;
namespace com.quavozo.tesseractriddle
{
    internal sealed class Hypercube : Mesh4D
    {
        internal static readonly Vector4 VISUAL_CENTER_VOLUME = new Vector4(0,0,0,-1);
        private Dictionary<CellId, Vector4> mCellCenters;
        internal sealed class Template : Mesh4D
        {
            internal static readonly Template kInstance = new Template();
            /// <summary>
            /// Each vertex index encodes its signs in binary: bit 0 is x, bit 1 y, bit 2 z and bit
            /// 3 w, so D = 3 is (1,1,-1,-1) and Q = 15 is all ones. Some letters also serve as
            /// ridge slot numbers.
            /// </summary>
            const int A = 0, B = 1, C = 2, D = 3, E = 4, F = 5, G = 6, H = 7, I = 8, J = 9, K=10, L=11, M=12, N=13, P=14, Q=15;
            
            private Template()
            {
                mVerts = new Vector4[16];
                mVerts[A] = new Vector4(-1, -1, -1, -1);
                mVerts[B] = new Vector4(1, -1, -1, -1);
                mVerts[C] = new Vector4(-1, 1, -1, -1);
                mVerts[D] = new Vector4(1, 1, -1, -1);
                mVerts[E] = new Vector4(-1, -1, 1, -1);
                mVerts[F] = new Vector4(1, -1, 1, -1);
                mVerts[G] = new Vector4(-1, 1, 1, -1);
                mVerts[H] = new Vector4(1, 1, 1, -1);
                mVerts[I] = new Vector4(-1, -1, -1, 1);
                mVerts[J] = new Vector4(1, -1, -1, 1);
                mVerts[K] = new Vector4(-1, 1, -1, 1);
                mVerts[L] = new Vector4(1, 1, -1, 1);
                mVerts[M] = new Vector4(-1, -1, 1, 1);
                mVerts[N] = new Vector4(1, -1, 1, 1);
                mVerts[P] = new Vector4(-1, 1, 1, 1);
                mVerts[Q] = new Vector4(1, 1, 1, 1);
                // Each of the 24 slots, one per RidgeId value, is set exactly once; a ridge's four
                // vertices share two fixed coordinates and are listed in order around the square.
                mRidges = new int[24][];
                setRidge(4, A,B,D,C);
                setRidge(5, E,G,H,F);
                setRidge(0, E,A,C,G);
                setRidge(1, B,F,H,D);
                setRidge(3, C,D,H,G);
                setRidge(2, A,E,F,B);

                setRidge(K, I,J,L,K);
                setRidge(L, M,P,Q,N);
                setRidge(6, M,I,K,P);
                setRidge(7, J,N,Q,L);
                setRidge(9, K,L,Q,P);
                setRidge(8, I,M,N,J);
                setRidge(P, A,C,K,I);
                setRidge(18, B,J,L,D);
                setRidge(20, A,I,J,B);
                setRidge(22, C,K,L,D);
                setRidge(Q, E,M,P,G);
                setRidge(19, F,N,Q,H);
                setRidge(21, E,M,N,F);
                setRidge(23, G,P,Q,H);
                setRidge(M, A,I,M,E);
                setRidge(N, C,K,P,G);
                setRidge(16, B,J,N,F);
                setRidge(17, D,L,Q,H);
            }

            /// <summary>
            /// Returns a fresh dictionary on every call so rotated copies never share center data
            /// with the template.
            /// </summary>
            internal Dictionary<CellId, Vector4> cellCenters()
            {
                Dictionary<CellId, Vector4> result = new Dictionary<CellId,Vector4>();
                result.Add(CellId.XN ,new Vector4(-1, 0,0,0));
                result.Add(CellId.XP, new Vector4(1, 0,0,0));
                result.Add(CellId.YN ,new Vector4(0, -1,0,0));
                result.Add(CellId.YP, new Vector4(0, 1,0,0));
                result.Add(CellId.ZN ,new Vector4(0, 0,-1,0));
                result.Add(CellId.ZP, new Vector4(0, 0,1,0));
                result.Add(CellId.WN ,new Vector4(0, 0,0,-1));
                result.Add(CellId.WP, new Vector4(0, 0,0,1));
                return result;
            }
        }

        /// <summary>
        /// Builds a standalone one-ridge mesh from the template ridge numbered by the id: its four
        /// vertices are copied out and the single ridge refers to them as 0 to 3 in the template's
        /// order.
        /// </summary>
        internal static Mesh4D copyRidge(RidgeId pWallId) 
        {
            Vector4[] theVerts = new Vector4[4];
            int[] lols = new int[4];
            int[] ridgeOrds = Hypercube.Template.kInstance.getRidge((int)pWallId);
            Vector4[] temp = Hypercube.Template.kInstance.copyVerts();
            for(int d = 0; d < 4; d++)
            {
                theVerts[d] = temp[ridgeOrds[d]];
                lols[d] = d;
            }
            return new Mesh4D(new int[][]{lols}, theVerts);
        }

        internal Hypercube() : this(Hypercube.Template.kInstance.copyVerts(), Hypercube.Template.kInstance.cellCenters())
        {
        }
        private Hypercube(Vector4[] theVerts, Dictionary<CellId, Vector4> pCellCenters)
        {
            mVerts = theVerts;
            mRidges = Hypercube.Template.kInstance.copyRidges();
            mCellCenters = pCellCenters;
        }

        /// <summary>
        /// Matrix4x4 starts as all zeros, so the untouched diagonal entries are set to 1. With
        /// Unity's [row, column] indexing this gives x' = cos x - sin w and w' = sin x + cos w; at
        /// pi/2, (1,0,0,0) maps to (0,0,0,1).
        /// </summary>
        internal static Matrix4x4 matrix_X_W(float xw)
        {
            Matrix4x4 result = new Matrix4x4();
            float cosXW = Mathf.Cos(xw);
            float sinXW = Mathf.Sin(xw);
            result[0,0] = cosXW;
            result[3,0] = sinXW;
            result[1,1] = 1;
            result[2,2] = 1;
            result[0,3] = -sinXW;
            result[3,3] = cosXW;
            return result;
        }
        /// <summary>
        /// Same layout in the y-w plane but with the sine signs swapped: y' = cos y + sin w and w'
        /// = cos w - sin y; matrix_Z_W does the same for z and w.
        /// </summary>
        internal static Matrix4x4 matrix_Y_W(float yw)
        {
            Matrix4x4 result = new Matrix4x4();
            float cosYW = Mathf.Cos(yw);
            float sinYW = Mathf.Sin(yw);
            result[0,0] = 1;
            result[1,1] = cosYW;
            result[3,1] = -sinYW;
            result[2,2] = 1;
            result[1,3] = sinYW;
            result[3,3] = cosYW;
            return result;
        }
        internal static Matrix4x4 matrix_Z_W(float zw)
        {
            Matrix4x4 result = new Matrix4x4();
            float cosZW = Mathf.Cos(zw);
            float sinZW = Mathf.Sin(zw);
            result[0,0] = 1;
            result[1,1] = 1;
            result[2,2] = cosZW;
            result[3,2] = -sinZW;
            result[2,3] = sinZW;
            result[3,3] = cosZW;
            return result;
        }

        /// <summary>
        /// Cell centers are rotated with the same matrix as the vertices so nearest-cell lookups
        /// follow the rotation.
        /// </summary>
        internal override Mesh4D rotated(Matrix4x4 theRotation)
        {
            Vector4[] vv = rotatedVerts(theRotation); 
            Dictionary<CellId, Vector4> rotatedCellCenters = new Dictionary<CellId,Vector4>();
            foreach(CellId e in new List<CellId>(mCellCenters.Keys))
            {
                rotatedCellCenters.Add(e, theRotation * mCellCenters[e]);
            }
            WellenorAssertException.Assert(rotatedCellCenters.Count == 8);
            return new Hypercube(vv,rotatedCellCenters);
        }
        
        internal Vector4 cellCenter(Cell pCell)
        {
            return mCellCenters[pCell.id()];
        }

        /// <summary>
        /// Uses an unrotated hypercube, so the position is judged against the fixed template
        /// centers.
        /// </summary>
        internal static Cell cellContaining(Vector4 pPosition)
        {
            Hypercube fake = new Hypercube();
            return fake.nearest_p(pPosition);
        }

        /// <summary>
        /// Picks the cell whose rotated center lies nearest (0,0,0,-1). After matrix_X_W at pi/2,
        /// the XN center (-1,0,0,0) becomes (0,0,0,-1), so XN is returned.
        /// </summary>
        internal Cell currentCentermostCell()
        {
           return nearest_p(VISUAL_CENTER_VOLUME);
        }
        

        private Cell nearest_p(Vector4 pPosition)
        {
            float shortest = 10000.0f;
            CellId shortestCell = CellId.INVALID;
            foreach(CellId key in new List<CellId>(mCellCenters.Keys))
            {
                float candidate = Vector4.Distance(mCellCenters[key], pPosition);
                if(candidate < shortest)
                {
                    shortest = candidate;
                    shortestCell = key;
                }
            }
            
            return CellFactory.instance().find(shortestCell);
        }
    }
}
