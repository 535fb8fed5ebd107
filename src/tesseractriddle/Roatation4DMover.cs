/*
 * Turns a 4D rotation matrix by a quarter turn, π/2 radians, over one second with bounce easing.
 * Each tick computes the eased total angle and turns only the change since the last tick into a
 * matrix. That matrix is premultiplied onto the current rotation, so the increments add up to the
 * eased angle. curr returns the result so far.
 */
namespace com.quavozo.tesseractriddle {
	using UnityEngine ;

	internal sealed class Roatation4DMover : Mover {
		internal const int STEPS = 132 ;
		internal const float DURATION = 1f ;

		private RotationDirection mRotdir ;
		private Matrix4x4 mStart ;
		private Matrix4x4 mRotation ;
		private float mLastDeg ;

		/* overrides of superclass */
		override protected float duration() {
			return DURATION ;
		}
	
		override protected float ease(float t, float b, float c, float d) {
			return prePostBounceEase(t, b, c, d) ;
		}

		override protected void doTick() {
			const float sevenpitwotimes = 2f * Mathf.PI ;
			float currdeg = ease(totalSofar(), 0, sevenpitwotimes / 4f, DURATION) ;
			// If the eased angle is 0.6 and the last one was 0.5, only a 0.1 rotation is applied
			// this tick.
			float delta = currdeg - mLastDeg ;
			mLastDeg += delta ;
		
			Matrix4x4 rotation = mRotdir.toMatrix(delta) ;
			mRotation = rotation * mRotation ;
		}

		// don't know how to delegate constructor, otherwise, I'd make it package constructor
		internal Roatation4DMover(Matrix4x4 pStart, 
                                  RotationDirection pDirection) {
			mStart = pStart ;
			mRotdir = pDirection ;
			mRotation = mStart ;
		}
	
		override protected void discard() {
			base.discard() ;
			mRotdir = null ;
		}
	
		internal Matrix4x4 curr() {
			return mRotation ;
		}
	}
}
