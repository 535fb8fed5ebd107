/*
 * Drives each frame of the play scene as a single Unity component found by path. Update reads
 * Escape and advances the tutorial, then updates the menu, the player, the door colours and, when
 * the hypercube has changed, every room with its rotation. LateUpdate then processes clicks, with
 * this class's InteractionVetoer methods deciding what they may do, and polls the splash screen
 * handler and the buy dialog. newGame resets the per-game objects in a fixed order, while the
 * nested TutorialStagemanager turns tutorial steps into gates on clicks, spins and door passage
 * and fades the step objects. Game, GameHistory and Ruleset are created lazily and kept on the
 * single instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  sealed class Stage : MonoBehaviour, InteractionVetoer {

    /// <summary>
    /// Cached by instance(); the lookup runs only while this is null.
    /// </summary>
    static Stage gInstance;
    InputInfo mInputInfo;

    TutorialStagemanager mTutorialStagemanager;
    GameHistory mGameHistory;
    Game mGame;

    SplashscreenHandler mSplashscreenHandler;

    Ruleset mRuleset = null;
    internal const int DOOR_COLIDER_LAYER_MASK = 0x100;

    bool mAppPaused = false;

    
    /// <summary>
    /// Escape only shows the main menu; this method never hides it.
    /// </summary>
    void doMetaInput() {
      if (Input.GetKeyDown(KeyCode.Escape)) {
        Forinspector.mainMenu().setVisible(true);
      }
    }

    /// <summary>
    /// Only the press that begins a click reaches the tutorial, so one tap advances it at most
    /// once.
    /// </summary>
    public void clickOccured(ClickPhase pClickPhase) {
      if (pClickPhase == ClickPhase.Began) {
        mTutorialStagemanager.click();
      }
    }

    public bool interactionAlowed() {
      return mTutorialStagemanager.interactionAlowed();
    }

    public bool clickSpinAlowed() {
      return mTutorialStagemanager.clickSpinAlowed();
    }

    internal bool gothroughDoorAlowed() {
      return mTutorialStagemanager.gothroughDoorAlowed();
    }

    internal void spining3d() {
      mTutorialStagemanager.spining3d();
    }

    internal void enteredDoor() {
      mTutorialStagemanager.enteredDoor();
    }


    /// <summary>
    /// Finds the object at path /stage the first time and caches its Stage; the static helpers
    /// below all go through this.
    /// </summary>
    internal static Stage instance() {
      if (gInstance == null) {
        gInstance = GameObject.Find("/stage").GetComponent<Stage>();
      }
      return gInstance;
    }


    void Start() {
      mSplashscreenHandler = new SplashscreenHandler(ruleset(), Forinspector.buyDialog());
      mAppPaused = false;

      // We adjust the Z position of the camera depending on the aspect ratio
      // of the viewport to create a nice "Zoom" effect.
      float wideningRatio = 3.83877f * (0.6667f - Camera.main.aspect);
      // On a 9:16 portrait view (aspect 0.5625) the ratio is 3.83877 × 0.1042 ≈ 0.40, so the
      // camera sits at z −4.50. At aspect 0.6667 the ratio is 0 and z stays −4.10, and wider
      // screens bring the camera closer.
      Camera.main.transform.position = new Vector3(0f, 0f, -4.10f + -wideningRatio);

      // The same ratio is added to each overlay's distance, so the corner widgets follow the
      // camera's shift.
      TransformUtil.putInView(Forinspector.mainMenuToggleButton().transform, new Vector2(0.99f, 0.01f),
                              1.5f + wideningRatio);
      TransformUtil.putInView(Forinspector.score().transform, new Vector2(1.00f, 1.00f),
                              3f + wideningRatio);
      // Nudges the score inward from the top-right corner after it is placed; the high score gets
      // the mirrored nudge from the top-left.
      Forinspector.score().transform.position += new Vector3(-0.1f, -0.1f, 0f);

      TransformUtil.putInView(Forinspector.highScore().transform, new Vector2(0, 1),
                              3f + wideningRatio);
      Forinspector.highScore().transform.position += new Vector3(+0.1f, -0.1f, 0f);

      Forinspector.mainMenu().setVisible(false);
      
      // Start opens the first game with the tutorial on, which also creates the mInputInfo that
      // LateUpdate needs.
      newGame(true);
    }

    void OnApplicationPause(bool pauseStatus) {
      mAppPaused = pauseStatus;
    }

    void Update() {

      doMetaInput();
      // The tutorial ticks before the launch check so that a final step ending this frame starts
      // the new game at once. The rest of the frame is skipped because newGame has replaced the
      // tutorial and input state.
      mTutorialStagemanager.tick();
      if (mTutorialStagemanager.launchNewGame()) {
        newGame(false);
        return;
      }

      Forinspector.mainMenu().update();
      Forinspector.player().update();

      // Only the doors returned for the player's current orientation are recoloured.
      foreach(DoorStageobj door in Forinspector.player().room().doorsByGravity(Forinspector.player().orientation())) {
        door.updateColor();
      }

      // Rooms are repositioned only on frames where the hypercube reports a change, each with the
      // hypercube's new rotation.
      if (Forinspector.hypercubeStageobj().needsUpdate()) {
        Forinspector.hypercubeStageobj().update();
        foreach (Cell room in rooms()) {
          ((Room)room).update(Forinspector.hypercubeStageobj().rotation());
        }
      }
    }

    /// <summary>
    /// Every cell the factory holds must be a Room, since Update casts each one.
    /// </summary>
    internal static ICollection<Cell> rooms() {
      return CellFactory.instance().all().Values;
    }

    void LateUpdate() {
      // Clicks are handled after every Update, with this Stage as the vetoer consulted for each
      // phase.
      mInputInfo.doClicking(this, Forinspector.clickrotateStageobj());
      mSplashscreenHandler.lateUpdate();
      Forinspector.buyDialog().lateUpdate();
    }


    /// <summary>
    /// The order matters: old tutorial steps are hidden before the manager is replaced, mGame is
    /// cleared so that game() builds a fresh one, and history is read before the new game starts.
    /// With isTutorial false the new tutorial stays off, so every gate allows play.
    /// </summary>
    internal void newGame(bool isTutorial) {
      if (mTutorialStagemanager!=null) {
        mTutorialStagemanager.deactivateAll();
      }
      
      rulesetAdhocdoors();
      mGame = null;
      mInputInfo = new InputInfo(this);
      mTutorialStagemanager = new TutorialStagemanager();
      gameHistory().read();
      game().newGame();
      Forinspector.player().newGame();
      Forinspector.hypercubeStageobj().newGame();
      if (isTutorial) {
        mTutorialStagemanager.gotoFirstStep();
      }
    }

    

    
    void antiPiracy() {
    }
    
    
    /// <summary>
    /// Created on first use and held on the Stage found by instance().
    /// </summary>
    internal static GameHistory gameHistory() {
      if (instance().mGameHistory==null) {
        instance().mGameHistory = new GameHistory();
      }
      return instance().mGameHistory;
    }
    
    
    internal static Game game() {
      if (instance().mGame==null) {
        instance().mGame = new Game();
      }
      return instance().mGame;
    }
    
    
    /// <summary>
    /// Created on first use; Start passes it to the splash screen handler, and rulesetAdhocdoors
    /// reads it at each new game.
    /// </summary>
    Ruleset ruleset(){
      if (mRuleset==null) {
        mRuleset = new Ruleset();
      }
      return mRuleset;
    }


    /// <summary>
    /// The ad hoc doors take part in a new game only while the rules allow them.
    /// </summary>
    void rulesetAdhocdoors() {
      foreach (DoorStageobj door in Forinspector.addhocDoors()) {
        door.gameObject.SetActive(ruleset().adhocDoors());
      }
    }

    /// <summary>
    /// Wraps one Tutorial per game and translates its state for Stage: while the tutorial is off
    /// every gate returns true, and while it is on each gate and event goes to the tutorial.
    /// </summary>
    private class TutorialStagemanager {
      Tutorial mTutorial;
      /// <summary>
      /// The last step whose fades were triggered; it is compared on each tick so the fades run
      /// once per step change.
      /// </summary>
      Tutorial.StepId mLastStepDrawn = Tutorial.StepId.Off;

      internal TutorialStagemanager() {}
      
      internal void gotoFirstStep() {
        tutorial().gotoFirstStep();
      }
      
      /// <summary>
      /// A fresh manager's tutorial stays Off until gotoFirstStep is called.
      /// </summary>
      internal Tutorial tutorial() {
        if (mTutorial==null) {
          mTutorial = new Tutorial();
        }
        return mTutorial;
      }

      internal void tick() {
        tutorial().tick();
        // When the final step ends the tutorial turns off and no fade runs here; the next newGame
        // hides every step through deactivateAll.
        if (tutorial().isOn() && mLastStepDrawn != tutorial().getStepId()) {
          mLastStepDrawn = tutorial().getStepId();
          stepchanged();
        }
      }

      /// <summary>
      /// The next tutorial() call creates a new tutorial that is off, so stepchanged then fades out
      /// every step.
      /// </summary>
      internal void stop() {
        mTutorial = null;
        mLastStepDrawn = Tutorial.StepId.Off;
        stepchanged();
      }

      internal void deactivateAll() {
        TutorialForinspector.instance().deactivateAll();
      }

      internal void click() {
        if (tutorial().isOn()) {
          tutorial().click();
        }
      }

      internal bool launchNewGame() {
        return tutorial().launchNewGame();
      }

      internal bool interactionAlowed() {
        return !tutorial().isOn() || tutorial().interactionAlowed();
      }

      internal bool clickSpinAlowed() {
        return !tutorial().isOn() || tutorial().clickSpinAlowed();
      }

      internal bool gothroughDoorAlowed() {
        return !tutorial().isOn() || tutorial().gothroughDoorAlowed();
      }

      internal void spining3d() {
        if (tutorial().isOn()) {
          tutorial().spining3d();
        }
      }

      internal void enteredDoor() {
        if (tutorial().isOn()) {
          tutorial().enteredDoor();
        }
      }
      
      /// <summary>
      /// Fades in the object for the current step and fades out all the others; with the tutorial
      /// off the list of steps to fade in is empty.
      /// </summary>
      void stepchanged() {
        List<TutorialstepStageobj> on = TutorialForinspector.instance().activeSteps(tutorial());
        List<TutorialstepStageobj> off = TutorialForinspector.instance().inactiveSteps(tutorial());
        
        foreach (TutorialstepStageobj step in on) {
          step.fadeActivate();
        }
        foreach (TutorialstepStageobj step in off) {
          step.fadeDeactivate();
        }
      }
    }
  }
}
