using System.IO;
using com.quavozo.tesseractriddle;
using UnityEngine;
using Xunit;

namespace Tests {
  /// <summary>
  /// The rules of the scripts, one test each, in the shared in-process scene.
  /// </summary>
  [Collection("scene")]
  public class RuleTests {
    readonly SceneFixture fixture;

    public RuleTests(SceneFixture fixture) {
      this.fixture = fixture;
    }

    static GameObject find(string name) {
      return Play.Scene.instance().find(name);
    }

    static bool go(string door) {
      // True only if the cube accepted the door; when it is refused, nothing moves and no move is
      // counted.
      return Forinspector.hypercubeStageobj().atemptGoThrough(find(door).GetComponent<DoorStageobj>().door());
    }

    static string where() {
      PlayerStageobj player = Forinspector.player();
      // Room id then gravity id, e.g. "WN YN".
      return player.room().id() + " " + player.orientation().id();
    }

    /// <summary>
    /// Lets the shockwaves and bursts of this test's pickups clear (2 s) before the next test.
    /// </summary>
    void settle() {
      fixture.wait(2.1f);
    }

    static string text(string name) {
      return find(name).GetComponent<TextMesh>().text;
    }

    /// <summary>
    /// Hands GameHistory a game that reached the score with these moves and this age; returns the
    /// record text.
    /// </summary>
    static string pickup(int points, int moves, float age) {
      Game game = new Game();
      Play.Scene.set(game, "mPoints", points);
      Play.Scene.set(game, "mMoves", moves);
      // A start time age seconds ago makes the game's time equal age, e.g. age 10 gives Time.time
      // - 10.
      Play.Scene.set(game, "mStartTime", Time.time - age);
      Stage.gameHistory().doPickup(game);
      return text("record");
    }

    // HypercubeStageobj: which doors may be used.

    [Fact]
    public void aDoorInThePlayersGravityOnAWallOfTheRoomIsWalkedThroughToTheNextRoom() {
      fixture.newGame();
      Assert.True(go("door-WN_XP-YN"));
      // Two seconds cover both the walk and the cube's quarter turn.
      fixture.wait(2);
      Assert.Equal("XP YN", where());
      Assert.Equal(1, Stage.game().moves());
      Assert.Equal(CellId.XP, Forinspector.hypercubeStageobj().hypercubeRotated().currentCentermostCell().id());
    }

    [Fact]
    public void aDoorToTheRoomBelowIsFallenThroughLandingAgainstTheReverseOfTheInboundGravity() {
      fixture.newGame();
      Assert.True(go("door-WN_YN-XP"));
      fixture.wait(2);
      Assert.Equal("YN WP", where());
    }

    [Fact]
    public void otherDoorsAndAnyDoorDuringAMoveAreRefused() {
      fixture.newGame();
      Assert.False(go("door-WP_XP-YN")); // in the player's gravity, not on a wall of the room
      Assert.False(go("door-XP_YN-ZN")); // neither in the floor nor to the room below
      fixture.wait(2);
      Assert.Equal("WN YN", where());
      Assert.Equal(0, Stage.game().moves());
      Assert.Equal(CellId.WN, Forinspector.hypercubeStageobj().hypercubeRotated().currentCentermostCell().id());

      Assert.True(go("door-WN_XP-YN"));
      Assert.False(go("door-WN_YN-XP")); // the player walks
      // By 0.7 s the two-step walk is over, but the cube is still turning.
      fixture.wait(0.7f);
      Assert.False(Forinspector.player().isAnimating());
      Assert.False(go("door-WP_XP-YN")); // the cube still turns
      fixture.wait(2);
      Assert.Equal("XP YN", where());
      Assert.Equal(1, Stage.game().moves());
    }

    // PlayerMover: the move chains.

    [Fact]
    public void walkingTakesTwoStepsOfAThirdOfASecondAndFallingThree() {
      fixture.newGame();
      PlayerStageobj player = Forinspector.player();
      // The last step ends on the first frame at or after its end time: a frame or two late.
      go("door-WN_XP-YN");
      // A walk takes 2 × 1/3 ≈ 0.67 s, so it is still running at 0.58 s and over by 0.70 s.
      fixture.wait(0.58f);
      Assert.True(player.isAnimating());
      fixture.wait(0.12f);
      Assert.False(player.isAnimating());

      fixture.newGame();
      go("door-WN_YN-XP");
      // A fall takes 3 × 1/3 = 1 s, so it is still running at 0.88 s and over by 1.00 s.
      fixture.wait(0.88f);
      Assert.True(player.isAnimating());
      fixture.wait(0.12f);
      Assert.False(player.isAnimating());
      settle();
    }

    // GameHistory: records.

    [Fact]
    public void aScoreFirstReachedIsAPointsRecordThenFewerMovesOrLessTimeEachAlone() {
      fixture.newGame();
      // Five moves in 10 s sets the points record. Three moves beats five. Four moves does not
      // beat three, but 5 s beats 10 s. Three moves only ties, and 30 s is slower, so the text is
      // empty.
      Assert.Equal("Record points", pickup(1, 5, 10));
      Assert.Equal("Record moves 3", pickup(1, 3, 20));
      Assert.Equal("Record time " + 5f.ToString("0.0"), pickup(1, 4, 5));
      Assert.Equal("", pickup(1, 3, 30));
    }

    // Filing.

    [Fact]
    public void recordsWrittenAreReadBackAtTheNextGame() {
      fixture.newGame();
      pickup(1, 5, 10);
      pickup(2, 8, 20);
      // The file is written before the new game, which reads it back.
      Stage.gameHistory().write();
      Stage.instance().newGame(false);
      Assert.Equal("Record time " + 9f.ToString("0.0"), pickup(1, 5, 9)); // the best time of 1 point was kept
      Assert.Equal("Record moves 7", pickup(2, 7, 25)); // the best moves of 2 points were kept
    }

    [Fact]
    public void aFileOfAnotherVersionOrWithDamagedNumbersLeavesNoRecords() {
      string file = Path.Combine(fixture.saveFolder, "gamehistory.txt");
      string[] contents = {
        "version={1},bestmove={0,5},besttime={0,10}",
        "version={2},bestmove={0,5},besttime={0,10}",
        "version={1},bestmove={0,5,x},besttime={0,10}"
      };
      // The version 1 file holds 10 s for one point, so 9 s is a time record. The other version
      // and the damaged numbers leave no records, so the same point is a points record.
      string[] expected = { "Record time " + 9f.ToString("0.0"), "Record points", "Record points" };
      fixture.newGame();
      for (int i = 0; i < contents.Length; i++) {
        File.WriteAllText(file, contents[i]);
        Stage.instance().newGame(false);
        Assert.Equal(expected[i], pickup(1, 5, 9));
      }
    }

    // Tutorial.

    void tapAfter(Tutorial tutorial, float seconds) {
      // Waits until the step has been shown for this long, then taps and ticks once.
      fixture.wait(seconds);
      tutorial.click();
      tutorial.tick();
    }

    [Fact]
    public void aTapEndsATutorialStepOnlyAfterItsReadTime() {
      fixture.newGame();
      Tutorial tutorial = new Tutorial();
      tutorial.gotoFirstStep();
      // Welcome's read time lies between 2.9 and 3.1 s.
      tapAfter(tutorial, 2.9f);
      Assert.Equal(Tutorial.StepId.Welcome, tutorial.getStepId());
      tapAfter(tutorial, 0.2f);
      Assert.Equal(Tutorial.StepId.ConfinedToFloor, tutorial.getStepId());
    }

    [Fact]
    public void doorAndSpinStepsEndOnlyByTheirActionAndThatsAllLaunchesANewGame() {
      fixture.newGame();
      Transform cube = Forinspector.hypercubeStageobj().transform;
      Tutorial tutorial = new Tutorial();
      tutorial.gotoFirstStep();
      try {
        // During Welcome, neither a 60° turn nor an entered door ends the step.
        cube.rotation = Quaternion.AngleAxis(60, Vector3.up);
        tutorial.enteredDoor();
        tutorial.spining3d();
        tutorial.tick();
        Assert.Equal(Tutorial.StepId.Welcome, tutorial.getStepId());
        cube.rotation = Quaternion.identity;

        // These taps pass steps whose read times are about 3, 3 and 4 s.
        tapAfter(tutorial, 3.1f);
        tapAfter(tutorial, 3.1f);
        tapAfter(tutorial, 4.1f);
        Assert.Equal(Tutorial.StepId.DoorPassage, tutorial.getStepId());
        tutorial.enteredDoor();
        tutorial.tick();
        Assert.Equal(Tutorial.StepId.SpinsAlong4D, tutorial.getStepId());

        tapAfter(tutorial, 4.1f);
        tapAfter(tutorial, 3.1f);
        // A 45° turn ends the step before DragRotate3D, and a 55° turn ends DragRotate3D.
        cube.rotation = Quaternion.AngleAxis(45, Vector3.up);
        tutorial.spining3d();
        tutorial.tick();
        Assert.Equal(Tutorial.StepId.DragRotate3D, tutorial.getStepId());
        cube.rotation = Quaternion.AngleAxis(55, Vector3.up);
        tutorial.spining3d();
        tutorial.tick();
        Assert.Equal(Tutorial.StepId.VisitEachFace, tutorial.getStepId());
      } finally {
        // The cube is shared by the scene's tests, so it is put back upright even when a check
        // fails.
        cube.rotation = Quaternion.identity;
      }

      tapAfter(tutorial, 3.1f);
      Assert.Equal(Tutorial.StepId.ThatsAll, tutorial.getStepId());
      // ThatsAll launches a new game only after a tap past its read time.
      Assert.False(tutorial.launchNewGame());
      tapAfter(tutorial, 3.1f);
      Assert.True(tutorial.launchNewGame());
    }

    // Roatation4DMover, RotationDirection, Hypercube, Door.

    [Fact]
    public void aFourDRotationEndsOnExactlyAQuarterTurnDespiteTheBounce() {
      Roatation4DMover mover = new Roatation4DMover(Matrix4x4.identity, RotationDirection.XWN);
      mover.start();
      // At most 100 ticks of 0.02 s, so a mover that never finishes fails after 2 s.
      for (int i = 0; i < 100 && !mover.done(); i++) {
        fixture.wait(0.02f);
        mover.tick();
      }
      Assert.True(mover.done());
      // XWN from the identity must end on exactly the X–W rotation by -π/2, whatever the bounce on
      // the way.
      Matrix4x4 quarter = Hypercube.matrix_X_W(-Mathf.PI / 2);
      for (int i = 0; i < 16; i++) {
        // Entry i is row i / 4, column i % 4.
        Assert.InRange(mover.curr()[i / 4, i % 4] - quarter[i / 4, i % 4], -1e-5f, 1e-5f);
      }
    }

    [Fact]
    public void theLargestProjectedAxisAndItsSignPickTheRotation() {
      // The largest of |x|, |y|, |z| picks the axis and w is ignored. A negative y gives YWN and a
      // positive z gives ZWP, but a positive x gives XWN. Ties go to x before y before z, and all
      // zeros give XWP.
      Assert.Same(RotationDirection.YWN, RotationDirection.fromOffset(new Vector4(0.2f, -0.9f, 0.1f, 0)));
      Assert.Same(RotationDirection.YWP, RotationDirection.fromOffset(new Vector4(0, 0.9f, 0, 0)));
      Assert.Same(RotationDirection.XWN, RotationDirection.fromOffset(new Vector4(0.9f, 0.2f, 0, -1)));
      Assert.Same(RotationDirection.XWP, RotationDirection.fromOffset(new Vector4(-0.9f, 0, 0.2f, 0)));
      Assert.Same(RotationDirection.ZWP, RotationDirection.fromOffset(new Vector4(0, 0.1f, 0.5f, 0)));
      Assert.Same(RotationDirection.ZWN, RotationDirection.fromOffset(new Vector4(0.1f, 0, -0.5f, 0)));
      Assert.Same(RotationDirection.XWN, RotationDirection.fromOffset(new Vector4(0.5f, -0.5f, 0.5f, 0)));
      Assert.Same(RotationDirection.YWP, RotationDirection.fromOffset(new Vector4(0, 0.5f, -0.5f, 0)));
      Assert.Same(RotationDirection.XWP, RotationDirection.fromOffset(new Vector4(0, 0, 0, 0)));
    }

    [Fact]
    public void theNearestRoomCentreContainsAPointAndAQuarterTurnBringsTheNextRoomToTheCentre() {
      // The coordinate of largest size and its sign name the room, e.g. w -0.7 gives WN.
      Assert.Equal(CellId.XP, Hypercube.cellContaining(new Vector4(0.6f, 0.1f, -0.2f, 0.3f)).id());
      Assert.Equal(CellId.YN, Hypercube.cellContaining(new Vector4(-0.1f, -0.8f, 0.3f, 0.2f)).id());
      Assert.Equal(CellId.WN, Hypercube.cellContaining(new Vector4(0, 0, 0, -0.7f)).id());
      Hypercube cube = new Hypercube();
      Assert.Equal(CellId.WN, cube.currentCentermostCell().id());
      // From WN, the -π/2 X–W turn brings XP to the centre and the Z–W turn brings ZN.
      Assert.Equal(CellId.XP, ((Hypercube)cube.rotated(Hypercube.matrix_X_W(-Mathf.PI / 2))).currentCentermostCell().id());
      Assert.Equal(CellId.ZN, ((Hypercube)cube.rotated(Hypercube.matrix_Z_W(-Mathf.PI / 2))).currentCentermostCell().id());
    }

    [Fact]
    public void aDoorStandsOnItsFloorHalfTheWallHighAndPointSixWide() {
      // x = 1 and w = -1 put the door on the XP side of WN; y runs from -1 to -0.5 and z from -0.3
      // to 0.3.
      Vector4[] verts = find("door-WN_XP-YN").GetComponent<DoorStageobj>().door().verts();
      Assert.Equal(4, verts.Length);
      foreach (float y in new[] { -1f, -0.5f }) {
        foreach (float z in new[] { -0.3f, 0.3f }) {
          Assert.Contains(new Vector4(1, y, z, -1), verts);
        }
      }
    }

    // The win and buy dialogs.

    [Fact]
    public void theFortyEighthPickupCompletesTheGameWithTheRateAreaAndABurst() {
      fixture.newGame();
      Transform cube = Forinspector.hypercubeStageobj().transform;
      int bursts() {
        int count = 0;
        foreach (Transform child in cube) {
          count += child.name == "burst(Clone)" ? 1 : 0;
        }
        return count;
      }
      // 46 points, so the next two pickups make 47 and then 48.
      Play.Scene.set(Stage.game(), "mPoints", 46);
      go("door-WN_XP-YN");
      fixture.wait(2.2f);
      Assert.Equal("Points: 47 of 48", text("wintitle"));
      Assert.False(find("pleaserate").activeSelf);
      Assert.Equal(0, bursts());

      go("door-WP_XP-YN");
      fixture.wait(1.2f);
      Assert.Equal(48, Stage.game().points());
      Assert.True(find("windialog").activeSelf);
      Assert.Equal("Completed!", text("wintitle"));
      Assert.True(find("pleaserate").activeSelf);
      Assert.Equal(1, bursts());
      settle();
    }

    [Fact]
    public void theBuyDialogShowsOncePointsPassTenWhenTheLicenceWasRefused() {
      fixture.newGame();
      GameObject buy = find("buydialog");
      // Hidden first so that only this test's points can show the dialog. At 10 points it stays
      // hidden; the pickup to 11 shows it.
      buy.SetActive(false);
      Play.Scene.set(Stage.game(), "mPoints", 10);
      fixture.wait(0.1f);
      Assert.False(buy.activeSelf);
      go("door-WN_XP-YN");
      fixture.wait(1);
      Assert.Equal(11, Stage.game().points());
      Assert.True(buy.activeSelf);
      Assert.Contains("url market://details?id=com.quavozo.tesseractriddle", fixture.session.run("tap buydialog"));
      // Hidden again because the next test shares the scene.
      buy.SetActive(false);
      settle();
    }
  }
}
