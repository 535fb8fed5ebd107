/*
 * A diegetic button that toggles the global mute when pressed; setState shows iOff while muted and
 * iOn otherwise.
 */
namespace com.quavozo.tesseractriddle {
    using UnityEngine ;

	internal sealed class MuteButton : DiegeticButton {
		[SerializeField] private GameObject iOn ;
		[SerializeField] private GameObject iOff ;

		/* overrides of superclass */
		protected override void doAction() {
			SoundForinspector.toggleMute() ;
		}
	
		/* package methods */
		internal void setState(bool mute) {
			if (mute) {
				iOn.SetActive(false) ;
				iOff.SetActive(true) ;
			}
			else {
				iOn.SetActive(true) ;
				iOff.SetActive(false) ;
			}
		}
	}
}
