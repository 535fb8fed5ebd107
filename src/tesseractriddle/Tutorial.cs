/*
 * Runs the in-game tutorial as a chain of seven steps held in a dictionary keyed by step id.
 * gotoFirstStep builds the chain and starts Welcome; each tick moves to the next step once the
 * current one reports done, and reaching Off sets a flag that Stage reads to start a fresh game.
 * Every step is built with pForever true, so time alone never ends one. A step ends through
 * stop(): after a click once its read time has passed, on entering a door in DoorPassage, or when
 * the hypercube turns past 50 degrees in DragRotate3D.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  sealed class Tutorial {
    private bool mLaunchNewGame = false;
    /// <summary>
    /// Off means there is no tutorial; a new instance stays Off until gotoFirstStep.
    /// </summary>
    private Tutorial.StepId mStepId = StepId.Off;
    /// <summary>
    /// Null until gotoFirstStep, so the methods that index it need a started tutorial.
    /// </summary>
    private Dictionary<Tutorial.StepId, Step> mSteps = null;

    internal Tutorial() {
      
    }

    internal void gotoFirstStep() {
      mSteps = new Dictionary<Tutorial.StepId, Step>();
      mSteps.Add(StepId.Welcome,
                 new Step(
                   pClickEnds: true,
                   pForever: true,
                   pReadtime: 3f,
                   pNextStep: StepId.ConfinedToFloor,
                   pOwner: this));
      mSteps.Add(StepId.ConfinedToFloor,
                 new Step(
                   pClickEnds: true,
                   pForever: true,
                   pReadtime: 3f,
                   pNextStep: StepId.DoorPassage,
                   pOwner: this));
      // This step ignores clicks; only enteredDoor ends it.
      mSteps.Add(StepId.DoorPassage,
                 new Step(
                   pClickEnds: false,
                   pForever: true,
                   pReadtime: 4,
                   pNextStep: StepId.SpinsAlong4D,
                   pOwner: this));
      mSteps.Add(StepId.SpinsAlong4D,
                 new Step(
                   pClickEnds: true,
                   pForever: true,
                   pReadtime: 4,
                   pNextStep: StepId.DragRotate3D,
                   pOwner: this));
      // This step ends only through spining3d, once the cube is rotated far enough.
      mSteps.Add(StepId.DragRotate3D,
                 new Step(
                   pClickEnds: false,
                   pForever: true,
                   pReadtime: 3,
                   pNextStep: StepId.VisitEachFace,
                   pOwner: this));
      mSteps.Add(StepId.VisitEachFace,
                 new Step(
                   pClickEnds: true,
                   pForever: true,
                   pReadtime: 3,
                   pNextStep: StepId.ThatsAll,
                   pOwner: this));
      // Its next step is Off, which turns the tutorial off and triggers a new game.
      mSteps.Add(StepId.ThatsAll,
                 new Step(
                   pClickEnds: true,
                   pForever: true,
                   pReadtime: 3,
                   pNextStep: StepId.Off,
                   pOwner: this));

      setStep(StepId.Welcome);
    }

    /// <summary>
    /// Moves at most one step per tick: after ThatsAll stops, setStep(Off) makes isOn false and
    /// mLaunchNewGame becomes true.
    /// </summary>
    internal void tick() {
      if (isOn() && curstep().done()) {
        setStep(curstep().nextStep());
        if (!isOn()) {
          mLaunchNewGame = true;
        }
      }
    }

    /// <summary>
    /// Stays true for this instance; Stage replaces the tutorial by building a new manager in
    /// newGame.
    /// </summary>
    internal bool launchNewGame() {
      return mLaunchNewGame;
    }
    
    /// <summary>
    /// A step must be active, since mSteps has no Off entry, and callers check isOn first. A click
    /// before the read time has passed is ignored; Welcome, for example, needs 3 seconds.
    /// </summary>
    internal void click() {
      if (mSteps[mStepId].clickEnds()) {
        mSteps[mStepId].stop();
      }
    }

    internal bool interactionAlowed() {
      return true;
    }
    internal bool clickSpinAlowed() {
      return mStepId==StepId.DragRotate3D;
    }
    internal bool gothroughDoorAlowed() {
      return mStepId==StepId.DoorPassage;
    }

    /// <summary>
    /// Quaternion.Angle is in degrees, so the step ends once the hypercube is turned more than 50
    /// degrees from identity.
    /// </summary>
    internal void spining3d() {
      if (Quaternion.Angle(Quaternion.identity,
                           Forinspector.hypercubeStageobj().transform.rotation)>50
          && mStepId==StepId.DragRotate3D) {
        mSteps[mStepId].stop();
      }
    }

    internal void enteredDoor() {
      if (mStepId==StepId.DoorPassage) {
        mSteps[mStepId].stop();
      }
    }
    
    internal StepId getStepId() {
      return mStepId;
    }
    
    internal bool isOn() {
      return mStepId!=StepId.Off;
    }

    /// <summary>
    /// Off has no entry in mSteps, so only real steps are started.
    /// </summary>
    void setStep(StepId theStep) {
      mStepId = theStep;

      if (mStepId != StepId.Off) {
        mSteps[mStepId].start();
      }
    }
    
    Step curstep() {
      return mSteps[mStepId];
    }

    /// <summary>
    /// Holds the timing and end state of one step; mDone stays true once set.
    /// </summary>
    private sealed class Step {
      private Tutorial mOwner;
      private StepId mNextStep;
      private float mRuntime;
      private bool mForever;
      private bool mClickEnds;
      private bool mDone;
      
      private float mStartedTime;

      internal Step(bool pClickEnds, bool pForever, float pReadtime,
                    StepId pNextStep, Tutorial pOwner) {
        mClickEnds = pClickEnds;
        mNextStep = pNextStep;
        mRuntime = pReadtime;
        mForever = pForever;
        mOwner = pOwner;
      }

      internal bool done() {
        if(!mDone) {
          // With mForever true this stays false, which leaves stop() as the only way to finish.
          mDone = (!mForever) && (Time.time > (mStartedTime + mRuntime));
        }
        return mDone;
      }

      internal void stop() {
        mDone = true;
      }

      internal void start() {
        // Time.time, the scaled game time, drives both the read time and the click check.
        mStartedTime = Time.time;
      }

      internal StepId nextStep() {
        return mNextStep;
      }

      internal bool clickEnds() {
        // A click ends the step only after its read time, for example 4 seconds for SpinsAlong4D.
        return mClickEnds && (Time.time > (mStartedTime + mRuntime));
      }
      
      /// <summary>
      /// Reference check against the owner's dictionary entry; the dictionary throws if pId has no
      /// entry.
      /// </summary>
      internal bool equals(StepId pId) {
        return ((object)this) == ((object)mOwner.mSteps[pId]);
      }

    }

    /// <summary>
    /// The first seven values also index TutorialForinspector's step objects, so the two orders
    /// must match.
    /// </summary>
    internal enum StepId {
    Welcome,
      ConfinedToFloor,
      DoorPassage,
      SpinsAlong4D,
      DragRotate3D,
      VisitEachFace,
      ThatsAll,
      Off
      }
		
  }

}
