using System.IO;
using System.Linq;
using Xunit;

namespace Tests {
  /// <summary>
  /// One test for each job of the game, started as a user starts it: the example program, in a
  /// process of its own, checked on what the screen shows.
  /// </summary>
  public class JobTests {
    /// <summary>
    /// Leaves the first game's tutorial for a game without it: the menu's New game.
    /// </summary>
    static readonly string[] kNewGame = { "wait 0.2", "key escape", "wait 0.6", "tap newgame", "wait 0.6" };

    /// <summary>
    /// kNewGame yields screens 0 to 4, so the screen of the first added command is at index 5.
    /// </summary>
    static string[] afterNewGame(params string[] commands) {
      return kNewGame.Concat(commands).ToArray();
    }

    static string[] lines(string screen) {
      return PlayRun.lines(screen);
    }

    [Fact]
    public void startShowsTheTutorialInRoomWNWithItsFloorDoorsLit() {
      // The program runs for one second without any tap: this is the first game, with its
      // tutorial.
      string[] screen = lines(PlayRun.last("wait 1"));
      Assert.Contains("player WN YN", screen);
      Assert.Contains("cube tilt=0 turn=0", screen);
      Assert.Contains("shown step-Welcome", screen);
      Assert.DoesNotContain("shown menu", screen);
      Assert.Equal(8, screen.Count(line => line.StartsWith("lit door-WN_")));
    }

    [Fact]
    public void tutorialStepsEndByTapsAfterTheirReadTimeOrByTheirActionAndThenANewGameStarts() {
      // screens[i] is the screen printed after command i, so each index below names the command
      // that produced that screen.
      var screens = PlayRun.screens(PlayRun.saveFolder(),
        "wait 1", "tap door-WN_XP-YN",
        "wait 3", "tap rotateclickable",
        "wait 3.1", "tap rotateclickable", "tap rotateclickable", "wait 2.1",
        "tap door-WN_XP-YN", "wait 2.1",
        "drag 240 160 240 660",
        "wait 3.1", "tap rotateclickable", "wait 2.1",
        "drag 240 160 240 660", "wait 2.1",
        "wait 1", "tap rotateclickable", "wait 3.1", "tap rotateclickable", "wait 2.1");
      string[] shown(int i) => lines(screens[i]).Where(line => line.StartsWith("shown step-")).ToArray();
      // A door tapped during Welcome leaves the player where they were.
      Assert.Contains("player WN YN", lines(screens[1]));
      Assert.Equal(new[] { "shown step-Welcome" }, shown(1));
      Assert.Contains("shown step-ConfinedToFloor", shown(3));
      Assert.Equal(new[] { "shown step-DoorPassage" }, shown(7));
      Assert.Contains("player XP YN", lines(screens[9]));
      Assert.Contains("cube tilt=0 turn=0", lines(screens[10]));
      Assert.Equal(new[] { "shown step-SpinsAlong4D" }, shown(10));
      Assert.Equal(new[] { "shown step-DragRotate3D" }, shown(13));
      Assert.Equal(new[] { "shown step-VisitEachFace" }, shown(15));
      Assert.Equal(new[] { "shown step-ThatsAll" }, shown(18));
      Assert.Empty(shown(20));
      Assert.Contains("player WN YN", lines(screens[20]));
      Assert.Contains("text scoretext: ", lines(screens[20]));
    }

    [Fact]
    public void dragTurnsTheCubeWhichKeepsItsSwingAndThenRightsItself() {
      var screens = PlayRun.screens(PlayRun.saveFolder(),
        afterNewGame("drag 240 360 240 560", "wait 0.1", "wait 3"));
      // "cube tilt=N turn=M" split on ' ' and '=' gives cube, tilt, N, turn, M, so index 2 is the
      // tilt.
      int tilt(string screen) =>
        int.Parse(lines(screen).First(line => line.StartsWith("cube ")).Split(' ', '=')[2]);
      // Screen 5 follows the drag, screen 6 comes 0.1 s later with the swing still growing, and
      // screen 7 comes 3 s later, upright again.
      Assert.True(tilt(screens[5]) > 20);
      Assert.True(tilt(screens[6]) > tilt(screens[5]));
      Assert.Equal(0, tilt(screens[7]));
    }

    [Fact]
    public void tappingALitDoorWalksIntoTheNextRoomAndCountsOneMove() {
      // The WP_XP door is refused (screen 6 still shows WN), and the XP_ZP tap during the walk is
      // refused too, so one move is counted.
      var screens = PlayRun.screens(PlayRun.saveFolder(), afterNewGame(
        "tap door-WP_XP-YN", "wait 2",
        "tap door-WN_XP-YN", "tap door-XP_ZP-YN", "wait 2"));
      Assert.Contains("player WN YN", lines(screens[6]));
      string[] walked = lines(screens[9]);
      Assert.Contains("player XP YN", walked);
      Assert.Contains("text winmoves: Moves: 1", walked);
      Assert.Contains("lit door-XP_YN-ZP", walked);
    }

    [Fact]
    public void tappingAFloorDoorFallsIntoTheRoomBelowWithTheReverseOfTheOldRoomsGravity() {
      string[] screen = lines(PlayRun.last(afterNewGame("tap door-WN_YN-XP", "wait 2")));
      Assert.Contains("player YN WP", screen);
      Assert.Contains("text winmoves: Moves: 1", screen);
    }

    [Fact]
    public void recordsAreKeptInTheSaveFolderAndADamagedFileLeavesNone() {
      string folder = PlayRun.saveFolder();
      // The first run scores a point and writes the file. The second run, in the same folder,
      // reads that file back and scores the same point with the same moves but sooner, which gives
      // only a time record.
      string[] first = lines(PlayRun.screens(folder, afterNewGame("wait 2", "tap door-WN_XP-YN", "wait 1")).Last());
      Assert.Contains("text record: Record points", first);
      Assert.True(File.Exists(Path.Combine(folder, "gamehistory.txt")));
      string[] again = lines(PlayRun.screens(folder, afterNewGame("tap door-WN_XP-YN", "wait 1")).Last());
      Assert.Contains(again, line => line.StartsWith("text record: Record time "));
      // The "x" among the numbers makes the whole file count for nothing, so the next point is a
      // points record again.
      File.WriteAllText(Path.Combine(folder, "gamehistory.txt"), "version={1},bestmove={0,1,x},besttime={0,0.5}");
      string[] damaged = lines(PlayRun.screens(folder, afterNewGame("tap door-WN_XP-YN", "wait 1")).Last());
      Assert.Contains("text record: Record points", damaged);
    }

    [Fact]
    public void tappingTheScoreShowsAndHidesTheWinDialogAndTappingTheDialogHidesIt() {
      // Screen 6 follows the first "tap score", screen 8 the second, screen 10 the third, and
      // screen 12 the tap on the dialog.
      var screens = PlayRun.screens(PlayRun.saveFolder(), afterNewGame(
        "tap score", "wait 0.6", "tap score", "wait 0.6", "tap score", "wait 0.6", "tap windialog", "wait 0.6"));
      Assert.Contains("shown windialog", lines(screens[6]));
      Assert.Contains("text wintitle: Points: 0 of 48", lines(screens[6]));
      Assert.DoesNotContain("shown windialog", lines(screens[8]));
      Assert.Contains("shown windialog", lines(screens[10]));
      Assert.DoesNotContain("shown windialog", lines(screens[12]));
    }

    [Fact]
    public void mainMenuShowsByToggleOrBackKeyAndItsButtonsResumeOrStartGames() {
      // No new game here: the menu opens over the first game, and resume goes back to its open
      // tutorial step (screen 4).
      var screens = PlayRun.screens(PlayRun.saveFolder(),
        "wait 1", "tap menutoggle", "wait 0.6", "tap resume", "wait 0.6",
        "key escape", "wait 0.6", "tap menutoggle", "wait 0.6",
        "tap menutoggle", "wait 0.6", "tap newgame", "wait 0.6",
        "tap menutoggle", "wait 0.6", "tap tutorial", "wait 0.6");
      Assert.Contains("shown menu", lines(screens[2]));
      Assert.DoesNotContain("shown menu", lines(screens[4]));
      Assert.Contains("shown step-Welcome", lines(screens[4]));
      Assert.Contains("shown menu", lines(screens[6]));
      Assert.DoesNotContain("shown menu", lines(screens[8]));
      Assert.DoesNotContain("shown menu", lines(screens[12]));
      Assert.DoesNotContain(lines(screens[12]), line => line.StartsWith("shown step-"));
      Assert.Contains("shown step-Welcome", lines(screens[16]));
    }

    [Fact]
    public void muteSwapsItsIconAndSilencesThePickup() {
      // Screen 7 follows the mute tap and screen 11 the pickup. No screen of the run may hold a
      // sound line.
      var screens = PlayRun.screens(PlayRun.saveFolder(), afterNewGame(
        "tap menutoggle", "wait 0.6", "tap mute", "tap resume", "wait 0.6", "tap door-WN_XP-YN", "wait 1"));
      Assert.Contains("shown mute-off", lines(screens[7]));
      Assert.DoesNotContain("shown mute-on", lines(screens[7]));
      Assert.Contains("text scoretext: 1", lines(screens[11]));
      Assert.DoesNotContain(screens, screen => screen.Contains("sound "));
    }

    [Fact]
    public void quitButtonQuitsTheApplication() {
      // The process ends at "tap quit", so the last wait prints nothing: four screens for five
      // commands.
      var screens = PlayRun.screens(PlayRun.saveFolder(), "wait 0.2", "key escape", "wait 0.6", "tap quit", "wait 1");
      Assert.Equal(4, screens.Count);
      Assert.Contains("quit", lines(screens[3]));
    }

    [Fact]
    public void rateButtonOpensTheStorePage() {
      string[] screen = lines(PlayRun.last("wait 0.2", "key escape", "wait 0.6", "tap rateus"));
      Assert.Contains("url market://details?id=com.quavozo.tesseractriddle", screen);
    }

    [Fact]
    public void theRefusedLicenceLeavesTheAdHocDoorsOutOfEachNewGame() {
      // Screen 0 is still the first game; screen 4 follows the new game.
      var screens = PlayRun.screens(PlayRun.saveFolder(), afterNewGame());
      Assert.Contains("lit door-WN_ZP-YN", lines(screens[0]));
      Assert.Contains("lit door-WN_YN-ZP", lines(screens[0]));
      Assert.DoesNotContain("lit door-WN_ZP-YN", lines(screens[4]));
      Assert.DoesNotContain("lit door-WN_YN-ZP", lines(screens[4]));
      Assert.Contains("lit door-WN_XP-YN", lines(screens[4]));
    }
  }
}
