namespace com.quavozo.tesseractriddle {
	using UnityEngine ;

	internal sealed class QuitButton : DiegeticButton {
		protected override void doAction() {
			// Quits the application.
			Application.Quit() ;
		}
	}
}
