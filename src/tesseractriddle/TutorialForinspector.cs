/*
 * Holds the scene's tutorial step objects, found once by path, and says which of them should show
 * for the tutorial's current step: that step's object alone is active and every other one is
 * inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.quavozo.tesseractriddle {

  sealed class TutorialForinspector : MonoBehaviour {

    static TutorialForinspector gInstance;

    /// <summary>
    /// Ordered like Tutorial.StepId, so element i belongs to the step whose value is i.
    /// </summary>
    [SerializeField]
    Transform[] iSteps;
    
    
    internal static TutorialForinspector instance() {
      if (gInstance == null) {
        gInstance = GameObject.Find("/tutorialforinspector").GetComponent<TutorialForinspector>();
      }
      return gInstance;
    }

    internal void deactivateAll() {
      foreach (Transform tra in iSteps) {
        tra.gameObject.SetActive(false);
      }
    }


    /// <summary>
    /// Off has no object and returns null; an id beyond the array's length throws.
    /// </summary>
    internal TutorialstepStageobj getStep(Tutorial.StepId pStep) {
      if (pStep == Tutorial.StepId.Off) {
        return null;
      }
      return iSteps[(int)pStep].GetComponent<TutorialstepStageobj>();
    }

    internal List<TutorialstepStageobj> activeSteps(Tutorial pTutorial) {
      List<TutorialstepStageobj> ret = new List<TutorialstepStageobj>();

      TutorialstepStageobj step = getStep(pTutorial.getStepId());
      if (step != null) {
        ret.Add(step);
      }

      return ret;
    }
    
    
    /// <summary>
    /// All steps except the current one; Off drops out because getStep returns null for it.
    /// </summary>
    internal List<TutorialstepStageobj> inactiveSteps(Tutorial pTutorial) {
      List<TutorialstepStageobj> ret = new List<TutorialstepStageobj>();

      foreach (Tutorial.StepId stepid in Enum.GetValues(typeof(Tutorial.StepId))) {
        TutorialstepStageobj step = getStep(stepid);
        if ((step != null) && (stepid != pTutorial.getStepId())) {
          ret.Add(step);
        }
      }

      return ret;
    }


  }

}
