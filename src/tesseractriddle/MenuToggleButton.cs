/*
 * Diegetic button that toggles the main menu's visibility on each click.
 */
namespace com.quavozo.tesseractriddle{
internal sealed class MenuToggleButton : DiegeticButton {

  protected override void doAction() {
    Forinspector.mainMenu().setVisible(!Forinspector.mainMenu().isVisible());
  }
}
}
