using System;
using System.IO;
using com.quavozo.tesseractriddle;
using Play;
using UnityEngine;
using Xunit;

namespace Tests {
  /// <summary>
  /// One scene for the tests that look into the scripts' rules, built and started by the example's
  /// own Session, in this process. The scripts keep static state for the whole process, so these
  /// tests run one at a time and each starts with a new game.
  /// </summary>
  public sealed class SceneFixture {
    internal readonly Session session;
    internal readonly string saveFolder;

    public SceneFixture() {
      saveFolder = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N"));
      session = new Session(saveFolder);
      session.run("wait 0.2");
    }

    /// <summary>
    /// A new game without the tutorial, with no records file, the menu and the win dialog slid
    /// away (a new game leaves them as they are).
    /// </summary>
    internal void newGame() {
      File.Delete(Path.Combine(saveFolder, "gamehistory.txt"));
      Stage.instance().newGame(false);
      if (Forinspector.highScoreDialog().isVisible()) {
        Forinspector.highScoreDialog().setVisible(false);
      }
      if (Forinspector.mainMenu().isVisible()) {
        Forinspector.mainMenu().setVisible(false);
      }
      wait(0.6f);
    }

    internal void wait(float seconds) {
      for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++) {
        Host.Step();
      }
    }
  }

  [CollectionDefinition("scene")]
  public class SceneCollection : ICollectionFixture<SceneFixture> {
  }
}
