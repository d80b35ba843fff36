using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // The start: `dotnet run --project host [--player FILE]` installs the app into the data folder
    // (GameData under the working directory), starts the server stand-ins on loopback, loads Level0 and runs frames in real
    // time, printing the log and each page as it is shown or hidden. Each line of stdin is a touch of
    // the player (see Touches); `quit` or the end of the input ends the program.
    public static class Program
    {
        public static int Main(string[] args)
        {
            string player = null;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--player") player = Path.GetFullPath(args[i + 1]);
            string assets = FindAssets();
            Install.Run(assets);
            using (Servers servers = Servers.Start(assets, player))
            {
                Scenes.Register(assets);
                var lines = new BlockingCollection<string>();
                new Thread(() =>
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                    lines.Add(null);
                }) { IsBackground = true }.Start();

                var touches = new Touches();
                SceneManager.LoadScene("Level0");
                Stopwatch clock = Stopwatch.StartNew();
                for (long frame = 0; !EngineLoop.QuitRequested; frame++)
                {
                    EngineLoop.RunFrame();
                    touches.ReportPages();
                    if (touches.Busy) touches.Continue();
                    else if (lines.TryTake(out string line))
                    {
                        if (line == null || line.Trim() == "quit") break;
                        touches.Run(line);
                    }
                    int ahead = (int)((frame + 1) * EngineLoop.FrameStep * 1000 - clock.ElapsedMilliseconds);
                    if (ahead > 0) Thread.Sleep(ahead);
                }
                Application.Quit();
            }
            return 0;
        }

        // The project's Assets folder, above the program's own folder.
        public static string FindAssets()
        {
            for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
                if (Directory.Exists(Path.Combine(dir, "Assets", "StreamingAssets"))) return Path.Combine(dir, "Assets");
            throw new DirectoryNotFoundException("Assets/ not found above " + AppContext.BaseDirectory);
        }
    }
}
