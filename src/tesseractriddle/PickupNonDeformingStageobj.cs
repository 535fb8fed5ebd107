/*
 * A pickup drawn as one object positioned by rotating its 4D position and projecting it to 3D.
 * instantiated stores the transform, parents the object and places it right away. doPickup spawns
 * the flying pickup, destroys this object and records the time. isPickedup reads that time as
 * collected when it is nonzero.
 */
namespace com.quavozo.tesseractriddle {
    using UnityEngine;

	internal sealed class PickupNonDeformingStageobj : MonoBehaviour, PickupStageobjIF {
		[SerializeField] private Renderer mFadey ;
		private Transform4D mTransform4D ;

		private float mPickedupTime ;

		internal void instantiated(Transform4D pTransform4D, Transform pParent) {
			mTransform4D = pTransform4D ;
			transform.parent = pParent;
			
			update(Forinspector.hypercubeStageobj().rotation()) ;
		}

		public GameObject getGameObject() {
			return gameObject ;
		}

		public void doPickup(bool willWin) {
			// don't call it pickup, because PickupManager has this name
			PickupFlying flyingpickup = Instantiate(Forinspector.pickupFlying(), new Vector3(0, -0.64f, 0), Quaternion.identity);
			flyingpickup.instantiated(willWin) ;
			Destroy(gameObject) ;

			// Unity destroys the object only at the end of the frame, so this assignment still
			// reaches the live component.
			mPickedupTime = Time.time ;
		}

		public void setAlpha(float pAlpha) {
			// Keeps the material's RGB and replaces only the alpha.
			Color c = mFadey.material.color ;

			setColor(new Color(c.r, c.g, c.b, pAlpha)) ;
		}
	
		internal void setColor(Color foreColor) {
			mFadey.material.color= foreColor ;
		}

		public void update(Matrix4x4 pRotation) {
			transform.localPosition = Vector4Util.project3D(pRotation * mTransform4D.position()) ;
		}

		public bool isPickedup() {
			return mPickedupTime != 0;
		}
	}
}
