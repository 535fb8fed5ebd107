/*
 * Destroys its game object two seconds after its first Update; a zero destroy time means not yet
 * scheduled.
 */
namespace com.quavozo.tesseractriddle {
    using UnityEngine ;

	internal sealed class Explosion : MonoBehaviour {
		private float mDestroyTime ;
	
		protected void Update() {
			if (mDestroyTime == 0) {
				mDestroyTime = Time.time + 2f ;
			}
		
			if (Time.time > mDestroyTime) {
				Destroy(gameObject) ;
			}
		}

	}
}
