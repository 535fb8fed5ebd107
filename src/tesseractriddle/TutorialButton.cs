namespace com.quavozo.tesseractriddle {
	internal sealed class TutorialButton : DiegeticButton {
		protected override void doAction() {
			// Same as a new game, with the tutorial flag set.
			Stage.instance().newGame(true) ;
			Forinspector.mainMenu().setVisible(false) ;
		}
	}
}
