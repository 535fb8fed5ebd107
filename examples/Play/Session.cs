// The engine's part for the example: runs the frames, feeds the pointer and the back key, and prints
// what the screen would show. It is not a rule of the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using com.quavozo.tesseractriddle;

namespace Play {
  internal sealed class Session {
    const int DRAG_FRAMES = 10;
    static readonly string[] kTexts = { "scoretext", "record", "wintitle", "winmoves", "wintime" };
    static readonly string[] kShown = { "menu", "windialog", "pleaserate", "buydialog",
                                        "step-Welcome", "step-ConfinedToFloor", "step-DoorPassage",
                                        "step-SpinsAlong4D", "step-DragRotate3D", "step-VisitEachFace",
                                        "step-ThatsAll", "mute-on", "mute-off" };
    static readonly CultureInfo kInv = CultureInfo.InvariantCulture;

    readonly Scene mScene;

    /// <summary>
    /// True once the game asked the engine to quit.
    /// </summary>
    internal bool quit { get; private set; }

    /// <summary>
    /// The scene is built by the first Session of the process; a later one drives the same scene.
    /// </summary>
    internal Session(string saveFolder) {
      Directory.CreateDirectory(saveFolder); // Unity's persistentDataPath always exists
      Host.PersistentDataPath = saveFolder;
      Screen.SetResolution(480, 720, false);
      mScene = Scene.instance();
    }

    /// <summary>
    /// Runs one command and returns the printout; an unknown command goes to stderr as "? LINE"
    /// and returns "".
    /// </summary>
    internal string run(string commandLine) {
      string[] w = commandLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
      bool ok = false;
      if (w.Length == 2 && w[0] == "wait") {
        float seconds;
        if (float.TryParse(w[1], NumberStyles.Float, kInv, out seconds) && seconds >= 0) {
          steps((int)Math.Round(seconds / Time.fixedDeltaTime));
          ok = true;
        }
      } else if (w.Length == 2 && w[0] == "tap") {
        ok = tap(w[1]);
      } else if (w.Length == 5 && w[0] == "drag") {
        float[] xy = new float[4];
        ok = true;
        for (int i = 0; i < 4; i++) {
          ok = ok && float.TryParse(w[i + 1], NumberStyles.Float, kInv, out xy[i]);
        }
        if (ok) {
          drag(new Vector3(xy[0], xy[1], 0), new Vector3(xy[2], xy[3], 0));
        }
      } else if (w.Length == 2 && w[0] == "key" && w[1] == "escape") {
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        ok = true;
      }
      if (!ok) {
        Console.Error.WriteLine("? " + commandLine);
        return "";
      }
      return screen();
    }

    static void steps(int count) {
      for (int i = 0; i < count; i++) {
        Host.Step();
      }
    }

    /// <summary>
    /// Presses the pointer for one frame where the object's collider (or the first active one below
    /// it) is drawn, then releases it there for one frame.
    /// </summary>
    bool tap(string name) {
      GameObject go = mScene.find(name);
      BoxCollider collider = go == null ? null : go.GetComponentInChildren<BoxCollider>();
      if (collider == null) {
        return false;
      }
      Vector3 p = Camera.main.WorldToScreenPoint(collider.transform.TransformPoint(collider.center));
      p.z = 0;
      Host.SetPointer(p, true);
      Host.Step();
      Host.SetPointer(p, false);
      Host.Step();
      return true;
    }

    static void drag(Vector3 from, Vector3 to) {
      Host.SetPointer(from, true);
      Host.Step();
      for (int i = 1; i <= DRAG_FRAMES; i++) {
        Host.SetPointer(Vector3.Lerp(from, to, i / (float)DRAG_FRAMES), true);
        Host.Step();
      }
      Host.SetPointer(to, false);
      Host.Step();
    }

    string screen() {
      StringBuilder sb = new StringBuilder();
      line(sb, "== t=" + Time.time.ToString("F2", kInv));
      PlayerStageobj player = Forinspector.player();
      line(sb, "player " + player.room().id() + " " + player.orientation().id());
      Transform cube = mScene.cube().transform;
      line(sb, "cube tilt=" + Vector3.Angle(cube.up, Vector3.up).ToString("F0", kInv)
           + " turn=" + Quaternion.Angle(Quaternion.identity, cube.rotation).ToString("F0", kInv));
      foreach (string name in kTexts) {
        GameObject go = mScene.find(name);
        if (go.activeInHierarchy) {
          line(sb, "text " + name + ": " + go.GetComponent<TextMesh>().text);
        }
      }
      foreach (string name in kShown) {
        if (mScene.find(name).activeInHierarchy) {
          line(sb, "shown " + name);
        }
      }
      foreach (GameObject door in mScene.doors()) {
        DynFace face = door.activeInHierarchy ? door.GetComponentInChildren<DynFace>() : null;
        if (face != null && face.GetComponent<Renderer>().material.color.a >= 0.999f) {
          line(sb, "lit " + door.name);
        }
      }
      foreach (string request in Host.Requests) {
        line(sb, request);
        quit = quit || request == "quit";
      }
      Host.Requests.Clear();
      return sb.ToString();
    }

    static void line(StringBuilder sb, string text) {
      sb.Append(text).Append('\n');
    }
  }
}
