/*
 * Holds six FacetStageobj children, one per ridge, and builds each child's Facet on request.
 * instantiated must run first to store the volume, the six ridge ids and the offset. The wall
 * array is filled lazily from the child transforms in order, so the child at index xx gets the
 * ridge mRidges[xx]. update forwards the rotation to every wall.
 */
namespace com.quavozo.tesseractriddle {
    using System.Collections.Generic ;
    using UnityEngine;

	internal class HexahedronStageobj : MonoBehaviour, FacetFactoryIF {
		private FacetStageobj[] mWalls ;
		private VolumeDefinition mVolume ;
		private List<RidgeId> mRidges ;
		private Vector4 mTranslateBy ;

		internal void instantiated(VolumeDefinition volume, List<RidgeId> ridges, Vector4 pOffset) {
			mVolume = volume ;
			mRidges = ridges ;
			mTranslateBy = pOffset ;

			WellenorAssertException.Assert(mRidges.Count == 6) ;
		}

		public void update(Matrix4x4 pRotation) {
			foreach (FacetStageobj eachwall in walls()) {
				// The assert reports a missing wall, and the null check still skips it so the
				// other walls update.
				WellenorAssertException.Assert(eachwall != null) ;

				if (eachwall != null) {
					eachwall.update(pRotation) ;
				}
			}
		}
	
		// maps walls in volume to instantiated wall game objects
		protected FacetStageobj[] walls() {
			if (mWalls == null) {
				mWalls = new FacetStageobj[6] ;
				int xx = 0 ;
				foreach (Transform child in transform) {
					mWalls[xx] = child.GetComponent<FacetStageobj>() ;
					WellenorAssertException.Assert(mWalls[xx] != null) ;
					++xx ;
				}
			}

			return mWalls ;
		}

		public Facet newFacet(FacetStageobj pWall) {
			for (int xx = 0; xx < 6; ++xx) {
				// Walls are matched by reference; a wall that is not one of these children gets
				// null.
				if (pWall == walls()[xx]) {
					return new Facet(mRidges[xx], mVolume, mTranslateBy) ;
				}
			}
			
			return null ;
		}
	}
}
