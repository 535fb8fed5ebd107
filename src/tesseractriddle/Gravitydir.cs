/*
 * Defines one gravity direction per cell as eight fixed instances, compared by reference, each
 * pointing toward its cell. The cell is looked up from the factory only when first needed, so
 * creating these static instances never touches the factory.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
	internal sealed class Gravitydir
	{
		internal static readonly Gravitydir WN = new Gravitydir(CellId.WN);
		internal static readonly Gravitydir WP = new Gravitydir(CellId.WP);
		internal static readonly Gravitydir XN = new Gravitydir(CellId.XN);
		internal static readonly Gravitydir XP = new Gravitydir(CellId.XP);
		internal static readonly Gravitydir YN = new Gravitydir(CellId.YN);
		internal static readonly Gravitydir YP = new Gravitydir(CellId.YP);
		internal static readonly Gravitydir ZN = new Gravitydir(CellId.ZN);
		internal static readonly Gravitydir ZP = new Gravitydir(CellId.ZP);
        private CellId mCellId;
		private Cell mCell;
        private Gravitydir mReverse;
		
		/// <summary>
		/// Linear search over the eight instances; returns null for an id that matches none, such
		/// as INVALID.
		/// </summary>
		internal static Gravitydir findGravity(CellId pCellId)
		{
            Gravitydir[] gravs = {WN,WP,XN,XP,YN,YP,ZN,ZP};
            foreach(Gravitydir one in gravs)
            {
                if(one.mCellId == pCellId)
                {
                    return one;
                }
            }
            return null;
		}

        /// <summary>
        /// The reverse is the instance for the opposite cell on the same axis, found by reference
        /// comparison and cached; for YN it is YP.
        /// </summary>
        internal Gravitydir reverse()
        {
            if(mReverse == null)
            {
                if(this == WN)
                {
                    mReverse = WP;
                }
                if(this == WP)
                {
                    mReverse = WN;
                }               
                if(this == XN)
                {
                    mReverse = XP;
                }                
                if(this == XP)
                {
                    mReverse = XN;
                }
                if(this == YN)
                {
                    mReverse = YP;
                }
                if(this == YP)
                {
                    mReverse = YN;
                }
                if(this == ZN)
                {
                    mReverse = ZP;
                }
                if(this == ZP)
                {
                    mReverse = ZN;
                }
            }
            return mReverse;
        }

        private Gravitydir(CellId pCell)
        {
            mCellId = pCell;
        }
		internal int oid()
        {
            return (int)mCellId;
        }
        internal CellId id()
        {
            return mCellId;
        }
        internal VolumeDefinition volume()
        {
            return toward().volume();
        }
        /// <summary>
        /// Uses the target cell's volume as a 4D vector for the direction of gravity.
        /// </summary>
        internal Vector4 toDirection()
        {
            return toward().volume().asVector4();
        }
        internal Cell toward()
        {
            if(mCell == null)
            {
            mCell = CellFactory.instance().find(mCellId);
            }
            return mCell;
        }

		
	}
	
}
