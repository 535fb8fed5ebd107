// The engine's part for the example: reads commands from standard input and prints the screen after
// each. It is not a rule of the game.
using System;
using System.IO;

namespace Play {
  internal static class Program {
    static void Main(string[] args) {
      string saveFolder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
      Session session = new Session(saveFolder);
      string line;
      while (!session.quit && (line = Console.In.ReadLine()) != null) {
        if (line.Trim().Length == 0) {
          continue;
        }
        Console.Write(session.run(line));
      }
    }
  }
}
