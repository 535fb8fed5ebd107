/*
 * Slides the main menu's buttons sideways over half a second with a bounce ease. The constructor
 * records each button's current position and sets only x. Showing moves even-indexed buttons in
 * from x=2 and odd ones from x=-2 to x=0. Hiding moves them from x=0 back out to the same sides.
 */
namespace com.quavozo.tesseractriddle {
    using UnityEngine ;

	internal sealed class MainMenuMover : Mover {
		private bool mShow;
		private DiegeticButton[] mButtons ;
		private Vector3[] mStarts ;
		private Vector3[] mEnds ;

		/* override of superclass */
		override protected float ease(float t, float b, float c, float d) {
			return prePostBounceEase(t, b, c, d) ;
		}
	
		override protected float duration() {
			return 0.5f ;
		}
	
		override protected void doTick() {
			for (int xx = 0; xx < mButtons.Length; ++xx) {
				mButtons[xx].transform.position = ease(mStarts[xx], mEnds[xx]) ;
			}
		}

		internal MainMenuMover(bool pShow, MainMenu pMainMenu) {
			mShow = pShow ;
			DiegeticButton[] buttons = pMainMenu.buttons() ;
			mButtons = buttons ;

			mStarts = new Vector3[buttons.Length] ;
			mEnds = new Vector3[buttons.Length] ;

			for (int xx = 0; xx < buttons.Length; ++xx) {
				// Both ends start as the current position, so y and z stay where the button is and
				// only x changes below.
				mStarts[xx] = mEnds[xx] = buttons[xx].transform.position ;
			
				int left_or_right = (xx % 2 == 0) ? 1 : -1 ; // left starts from left, right from rigit

				if (mShow) {
					mStarts[xx].x = 2 * left_or_right;
					mEnds[xx].x = 0 ;
				}
				else {
					mStarts[xx].x = 0 ;
					mEnds[xx].x = 2 * left_or_right ;
				}
			}
		}

		internal bool isShow() {
			return mShow ;
		}
	}
}
