/*
 * Builds a small 4D facet from one hypercube ridge and draws it. Each FacetStageobj asks its
 * parent HexahedronStageobj for its Facet once and caches it. On every update it rotates the
 * facet's vertices, projects each ridge to 3D and passes the vertices to setverts. Facet copies
 * the ridge, scales it by 0.1, places it in the given volume and shifts it 0.9 along the wall
 * direction.
 */
namespace com.quavozo.tesseractriddle {
	using System.Collections.Generic ;

	using UnityEngine ;
	
	internal sealed class Facet : Mesh4D {
		internal override Mesh4D rotated(Matrix4x4 theRotation) {
			Vector4[] v = rotatedVerts(theRotation) ;
			// The rotated facet reuses the same ridge index arrays; only the vertex array is new.
			return new Facet(this, mRidges, v) ;
		}
	
		// package constructor
		internal Facet(RidgeId pRidgeId, VolumeDefinition pRoom, Vector4 dirToWall) {
			Mesh4D wall = Hypercube.copyRidge(pRidgeId) ;
			wall = scale(wall, 0.1f);
			wall = putInVolume(wall, pRoom) ;
			// For dirToWall (0,1,0,0) the facet is shifted by (0,0.9,0,0).
			Vector4 translateBy = dirToWall * 0.9f ;
			wall = translate(wall, translateBy) ;
	
			mVerts = wall.verts() ;
			mRidges = wall.ridges() ;
		}
	
		// private constructor
		private Facet(Facet pOriginal, int[][] pRidges, Vector4[] pVerts) {
			mRidges= pRidges ;
			mVerts = pVerts ;
		} 
	}
	
	internal sealed class FacetStageobj : FaceStageobj {
		[SerializeField] private DynFace iDynFacePrefab ;
		private FacetFactoryIF mOwner ; 
		private Facet mFacet ;

		private FacetFactoryIF owner() {
			if (mOwner == null) {
				mOwner = transform.parent.GetComponent<HexahedronStageobj>() ;
			}

			return mOwner ;
		}

		private Facet facet() {
			if (mFacet == null) {
				mFacet = owner().newFacet(this) ;
			}

			return mFacet ;
		}

		internal void update(Matrix4x4 pRotation) {
			List<Vector3[]> ridgeverts = Mesh4D.ridgesProjected3D(facet().rotated(pRotation).getRidges()) ;

			for (int xx = 0; xx < ridgeverts.Count; ++xx) {
				setverts(ridgeverts[xx]);
			}
		}

        override protected DynFace prefab() {
			return iDynFacePrefab ;
        }
    }
}
