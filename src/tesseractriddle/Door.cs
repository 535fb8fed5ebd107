/*
 * Builds door meshes: each door is a shrunken copy of the square ridge that forms its wall, pulled
 * toward the gravity side, and doors are registered per wall in a static table. The table is
 * filled on first access by asking every DoorStageobj under the hypercube stage object for its
 * door, and a door's wall tells which room lies on its other side.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.quavozo.tesseractriddle
{
    
    internal sealed class Door : Mesh4D
    {
		static Dictionary<Wall,List<Door>> gAll;
		private Wall mWall;
		private Gravitydir mGravitydir;

		internal static List<Door> forWall(Wall pWall)
		{
			List<Door> result;
			all().TryGetValue(pWall,out result);
			if (result == null)
			{
				return new List<Door>();
			}
			return result;
		}

        internal static Door create(Wall pWall, Gravitydir pGravitydir, int pSidewaysOffset)
        {
            Door d;
			List<Door>temp;
			all().TryGetValue(pWall,out temp);
			if (temp == null)
			{
				temp = new List<Door>();
				all().Add(pWall, temp);
			}
            d = new Door(pWall, pGravitydir, pSidewaysOffset);
            temp.Add(d);
            return d;
        }
		private static Dictionary<Wall, List<Door>> all()
		{
			if(gAll == null)
			{
				gAll = new Dictionary<Wall, List<Door>>();
				// gAll is assigned before this loop, so any call back into all() made while the
				// stage objects build their doors sees the new table instead of starting the scan
				// again.
				foreach(DoorStageobj e in Forinspector.hypercubeStageobj().GetComponentsInChildren<DoorStageobj>())
				{
					e.door();
				}
			}
			return gAll;
		}
		
        private Door(Wall pWall, Gravitydir pGravitydir, int pSidewaysOffset)
        {
            mWall = pWall;
            mGravitydir = pGravitydir;

            Mesh4D template = Hypercube.copyRidge(pWall.ridgeId());
			template = shrinkPlane(template, mGravitydir, pSidewaysOffset);
            mVerts = template.verts();
            mRidges = template.ridges();
        }
        private Door(Door pOriginal, int[][] pRidges, Vector4[] pVerts)
        {
            mWall = pOriginal.mWall;
            mGravitydir = pOriginal.mGravitydir;
            mRidges = pRidges;
            mVerts = pVerts;
        }

		/// <summary>
		/// Keeps the wall's edge on the gravity side and moves the other edge to half way: with a
		/// vertex coordinate of 1 and plumbDir -1 the product is negative, so it becomes -0.5.
		/// Sideways each coordinate becomes its sign times 0.3 plus offset times 0.4, so offset 0
		/// spans -0.3 to 0.3 and offset 1 spans 0.1 to 0.7.
		/// </summary>
		private static Mesh4D shrinkPlane(Mesh4D pWall, Gravitydir pGravitydir, int sidewaysOffset)
		{
			int plumbIdx = pGravitydir.volume().v4Idx();
			int plumbDir = pGravitydir.volume().valAtV4Idx();
			int varingOne = -1;
			int varingTwo = -1;
			pWall.calcVaringCoords(out varingOne, out varingTwo);
			int sidewaysIdx = -1;

			if(plumbIdx == varingOne)
			{
				sidewaysIdx = varingTwo;
			} else if (plumbIdx == varingTwo)
			{
				sidewaysIdx = varingOne;
			}else {
				WellenorAssertException.Assert(false);
			}
			for (int d = 0; d < pWall.verts().Length; d++)
			{
				if(pWall.verts()[d][plumbIdx] * plumbDir < 0)
				{
					pWall.verts()[d][plumbIdx] = plumbDir * 0.5f;
				}
				float sideSign2 = Mathf.Sign(pWall.verts()[d][sidewaysIdx]);
				pWall.verts()[d][sidewaysIdx] = sideSign2 * 0.3f + sidewaysOffset * 0.4f;
			}
			return pWall;
		}

		internal bool connectsRoom(Room pRoom)
		{
			return mWall.hasRoom(pRoom);
		}

		internal Room otherRoom(Room pRoom)
		{
			return mWall.otherRoom(pRoom);
		}

		internal Gravitydir gravitydir()
		{
			return mGravitydir;
		}

		internal RotationDirection directionFrom(Room pRoom, Hypercube pRotated)
		{
			Room roomOnOtherSide = otherRoom(pRoom);
			return RotationDirection.fromOffset(pRotated.cellCenter(roomOnOtherSide));
		}

		internal override Mesh4D rotated(Matrix4x4 theRotation)
		{
			Vector4[] vv = rotatedVerts(theRotation); 
			return new Door(this,mRidges, vv);
		}
	}
	
}
