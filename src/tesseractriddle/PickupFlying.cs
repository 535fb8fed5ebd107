/*
 * Animates a collected pickup flying to the score object's origin along a one-second eased
 * quadratic curve. When the curve ends, the score destroys all but one pickup. instantiated
 * reparents to the score, spawns a shockwave and, when willWin is set, a burst under the
 * hypercube, and plays the pickup sound. Update ticks the curve.
 */
namespace com.quavozo.tesseractriddle {
	using UnityEngine ;

	internal sealed class PickupFlying : MonoBehaviour {
		private juice.QuadraticCurve mMover ;
	
		protected void Update() {
			update() ;
		}

		internal void update() {
			if (mMover != null) {
				mMover.tick() ;
				if (mMover.isDone()) {
					mMover = null ;

					Forinspector.score().destroyallButOne() ;
				}
			}
		}

		internal void instantiated(bool willWin) {
			transform.parent = Forinspector.score().transform ;
			Vector3 startPos = transform.localPosition ;
			Vector3 targetPos = new Vector3(0f, 0f, 0f) ;
			Vector3 middlePos = (startPos + targetPos) * 0.5f;
			// The control point is the midpoint with y set to 0: from local (2,4,0) the curve
			// bends through (1,0,0).
			middlePos.y = 0f ;

			mMover = new juice.QuadraticCurve(transform, duration: 1f, 
			                                       start: startPos, 
			                                         center: middlePos, 
			                                          end: targetPos, 
			                                          eased: true) ;

			ParticleSystem shockwave = Instantiate(Forinspector.shockwave(), transform.position, Quaternion.identity);
			shockwave.transform.parent = Forinspector.hypercubeStageobj().transform ;

			if (willWin) {
				
				ParticleSystem burst = Instantiate(Forinspector.burst(), transform.position, Quaternion.identity);
				burst.transform.parent = Forinspector.hypercubeStageobj().transform ;
			}

			SoundForinspector.playPickupSound() ;
		}
	}
}
