namespace com.quavozo.tesseractriddle {
    using UnityEngine ;

	// for UI - logic and graphics not separated :-(
	internal sealed class MainMenu : MonoBehaviour {
		private MainMenuMover mMainMenuMover ;
		private DiegeticButton[] mButtons ;

		internal DiegeticButton[] buttons() {
			if (mButtons == null) {
				mButtons = GetComponentsInChildren<DiegeticButton>() ;
			}

			return mButtons ;
		}

		/* called by GameState, not UnityEngine */
		internal void update() {
			if (mMainMenuMover != null) {
				if (mMainMenuMover.done() ) {
					if (!mMainMenuMover.isShow()) {
						gameObject.SetActive(false) ;
					}
					
					mMainMenuMover = null ;
				}
				else {
					mMainMenuMover.tick() ;
				}
			}
		}

		internal bool isVisible() {
			// A menu that is sliding away counts as hidden already.
			return gameObject.activeSelf && (mMainMenuMover == null || mMainMenuMover.isShow()) ;
		}

		/// <summary>
		/// The object must be active before a show starts, otherwise its buttons would not be drawn
		/// while sliding in.
		/// </summary>
		internal void setVisible(bool becomeVisible) {
			if (becomeVisible) {
				gameObject.SetActive(true) ;
				mMainMenuMover = new MainMenuMover(true, this) ;
				mMainMenuMover.start() ;
			}
			else {
				mMainMenuMover = new MainMenuMover(false, this) ;
				mMainMenuMover.start() ;

			}
		}
	}
}
