using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tests {
  /// <summary>
  /// Starts the example program as a user does, in a process of its own (the scripts keep static
  /// state for the whole process, as in Unity), feeds it commands and splits what it prints into
  /// the screens that follow each command.
  /// </summary>
  internal static class PlayRun {
    internal static List<string> screens(string saveFolder, params string[] commands) {
      ProcessStartInfo start = new ProcessStartInfo("dotnet") {
        RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        UseShellExecute = false
      };
      start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Play.dll"));
      start.ArgumentList.Add(saveFolder);
      using (Process play = Process.Start(start)) {
        play.StandardInput.Write(string.Join("\n", commands) + "\n");
        play.StandardInput.Close();
        string output = play.StandardOutput.ReadToEnd();
        string errors = play.StandardError.ReadToEnd();
        play.WaitForExit();
        if (play.ExitCode != 0 || errors.Length > 0) {
          throw new Exception("the example failed: " + errors);
        }
        return output.Split("== t=").Skip(1).Select(screen => "== t=" + screen).ToList();
      }
    }

    /// <summary>
    /// A new, empty save folder.
    /// </summary>
    internal static string saveFolder() {
      string folder = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    internal static string last(params string[] commands) {
      return screens(saveFolder(), commands).Last();
    }

    internal static string[] lines(string screen) {
      return screen.Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }
  }
}
