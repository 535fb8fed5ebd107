using com.quavozo.tesseractriddle;
using UnityEngine;
using Xunit;

namespace Tests {
  /// <summary>
  /// The jobs whose effects the screen's printout does not show whole, run by the example's own
  /// commands in the shared scene and checked on the scripts' state too.
  /// </summary>
  [Collection("scene")]
  public class JobSceneTests {
    readonly SceneFixture mScene;

    public JobSceneTests(SceneFixture pScene) {
      mScene = pScene;
    }

    [Fact]
    public void theCubeIsDrawnThroughTheProjectionAndTheHudIsPinnedToTheScreenCorners() {
      mScene.newGame();
      // In the projected cube, room WN's floor lies at y -0.8 with its corners at x ±0.8, and the
      // WP_XP wall lies further out at x 1.2; checks allow four decimals.
      Mesh floor = Play.Scene.instance().find("wall-WN_YN").GetComponentInChildren<MeshFilter>().mesh;
      Assert.All(floor.vertices, corner => Assert.Equal(-0.8f, corner.y, 4));
      Assert.All(floor.vertices, corner => Assert.Equal(0.8f, System.Math.Abs(corner.x), 4));
      Mesh outerSide = Play.Scene.instance().find("wall-WP_XP").GetComponentInChildren<MeshFilter>().mesh;
      Assert.All(outerSide.vertices, corner => Assert.Equal(1.2f, corner.x, 4));
      // The door's clickable part must sit at (0.8, -0.6, 0), within 1e-4 because the projection
      // works in floats.
      Vector3 click = Play.Scene.instance().find("door-WN_XP-YN").GetComponentInChildren<DoorClickableStageobj>().transform.localPosition;
      Assert.True(Vector3.Distance(new Vector3(0.8f, -0.6f, 0f), click) < 1e-4f);

      // Screen points: the menu toggle sits at 99% of the width and 1% of the height, and the
      // score sits above 90% of the height, for any screen size.
      Vector3 toggle = Camera.main.WorldToScreenPoint(Forinspector.mainMenuToggleButton().transform.position);
      Assert.Equal(0.99f * Screen.width, toggle.x, 1);
      Assert.Equal(0.01f * Screen.height, toggle.y, 1);
      Assert.True(Camera.main.WorldToScreenPoint(Forinspector.score().transform.position).y > 0.9f * Screen.height);
    }

    [Fact]
    public void landingOnAPickupCollectsItScoresItAndShowsTheWinDialog() {
      mScene.newGame();
      Room room = (Room)CellFactory.instance().find(CellId.XP);
      // A new game starts with this pickup not yet taken, so the later true can only come from the
      // tap.
      Assert.False(room.isPickedup(Gravitydir.YN));
      mScene.session.run("tap door-WN_XP-YN");
      // A walk is two steps of a third of a second, so it has landed by 0.7 s.
      string[] screen = PlayRun.lines(mScene.session.run("wait 0.7"));
      Assert.True(room.isPickedup(Gravitydir.YN));
      Assert.Contains("text scoretext: 1", screen);
      Assert.Contains("shown windialog", screen);
      Assert.Contains("text wintitle: Points: 1 of 48", screen);
      Assert.Contains("text winmoves: Moves: 1", screen);
      Assert.Contains("sound pickupsound", screen);
      Assert.Single(Forinspector.score().GetComponentsInChildren<PickupFlying>());
      Assert.Single(Forinspector.hypercubeStageobj().GetComponentsInChildren<Explosion>());
      // The burst clears within 2 s, so none is left after 2.1 s.
      mScene.wait(2.1f);
      Assert.Empty(Forinspector.hypercubeStageobj().GetComponentsInChildren<Explosion>());
    }

    [Fact]
    public void theUsableDoorsPulseAtFullAlphaAndTheArrivingFloorShowsTheCurrentFloorShaderDuringAMove() {
      mScene.newGame();
      Renderer door = Play.Scene.instance().find("door-WN_XP-YN").GetComponentInChildren<DynFace>().GetComponent<Renderer>();
      Color before = door.material.color;
      // The door keeps alpha 1 while its colour pulses, so its red channel differs after 0.5 s.
      mScene.wait(0.5f);
      Assert.Equal(1f, before.a);
      Assert.Equal(1f, door.material.color.a);
      Assert.NotEqual(before.r, door.material.color.r);

      Renderer floor = Play.Scene.instance().find("wall-XP_YN").GetComponentInChildren<DynFace>().GetComponent<Renderer>();
      mScene.session.run("tap door-WN_XP-YN");
      // The shader is checked straight after the tap, before any wait, and again after the move
      // has ended.
      Assert.Same(Forinspector.currFloorShader(), floor.material.shader);
      string[] screen = PlayRun.lines(mScene.session.run("wait 1.2"));
      Assert.Same(Forinspector.wallStandardShader(), floor.material.shader);
      // These are all the lit lines, in printed order, once the player stands in XP with gravity
      // YN.
      Assert.Equal(new[] { "lit door-WN_XP-YN", "lit door-WP_XP-YN", "lit door-XP_YN-WN", "lit door-XP_YN-WP",
                           "lit door-XP_YN-ZN", "lit door-XP_YN-ZP", "lit door-XP_ZN-YN", "lit door-XP_ZP-YN" },
                   System.Array.FindAll(screen, line => line.StartsWith("lit ")));
    }
  }
}
