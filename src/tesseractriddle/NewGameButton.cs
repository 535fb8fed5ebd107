/*
 * Starts a new game passing false, then hides the main menu.
 */
namespace com.quavozo.tesseractriddle {
	internal sealed class NewGameButton : DiegeticButton {
		protected override void doAction() {
			Stage.instance().newGame(false) ;
			Forinspector.mainMenu().setVisible(false) ;
		}
	}
}
