namespace com.quavozo.tesseractriddle {
	internal sealed class ResumeGameButton : DiegeticButton {
		protected override void doAction() {
			// Hides the menu only; game state is untouched.
			Forinspector.mainMenu().setVisible(false) ;
		}
	}
}
