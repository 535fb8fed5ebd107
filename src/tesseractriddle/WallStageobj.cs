namespace com.quavozo.tesseractriddle {
    using UnityEngine;

	// Wall bridges gap between data method and graphics objects. 

	// I wish SerializableFields could be used on non-object primitives,
	// but that would require custom inspector editor (Property drawer)...
	// Also, why Wall isn't serializable, then we could just serialize wither 
	// the wall object rather than ID?
	internal sealed class WallStageobj : FindableFacePairStageobj<Wall, WallStageobj> {
        [SerializeField] private RidgeId iWall ;
        private Wall mWall ;

        override protected Wall datum() {
            return wall() ;
        }

		override protected DynFace prefab() {
			return Forinspector.wallFace() ;
		}

        /// <summary>
        /// The wall is resolved lazily from the serialized id, because only the id can be stored in
        /// the scene.
        /// </summary>
        internal Wall wall() {
            if (mWall == null) {
                mWall = RidgeFactory.instance().find(iWall) ;
            }

            return mWall ;
        }

		/// <summary>
		/// pRotation is not used here; the ridge is expected to have been rotated already.
		/// </summary>
		internal void update(Matrix4x4 pRotation, Vector4[] ridge) {
			Vector3[] tiri = Mesh4D.projectRidge3D(ridge) ;
			setverts(tiri) ;
		}
	}
}
