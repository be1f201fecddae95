using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;

// The host's part: sets the data path, loads the first scene and runs the frame loop, one
// action per line of standard input: tap <object>, key <name>, wait <seconds>,
// send <object> <method> [arg] (not ConsumableInAppBought), pause, quit. It ends
// too once the game calls Application.Quit.
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "game-data");
        MainScene.Start(data);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] p = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#")) continue;
            switch (p[0])
            {
                case "tap":
                    GameObject go = GameObject.Find(line.Trim().Substring(4).Trim());
                    if (go == null) { Console.WriteLine("[host] no active object " + line.Substring(4).Trim()); break; }
                    Host.Tap(go);
                    break;
                case "key":
                    Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true));
                    Host.Frame();
                    break;
                case "wait":
                    Host.Wait(float.Parse(p[1], CultureInfo.InvariantCulture));
                    break;
                case "send":
                    // Only billing grants a purchase; its callback is not a host action.
                    if (p.Length > 2 && p[2] == "ConsumableInAppBought") { Console.WriteLine("[host] refused: " + p[2] + " is the billing's answer, and the billing stand-in never pays"); break; }
                    Android.UnitySendMessage(p[1], p[2], p.Length > 3 ? p[3] : "");
                    Host.Frame();
                    break;
                case "pause":
                    Host.Pause(true);
                    Host.Pause(false);
                    break;
                case "quit":
                    Host.Quit();
                    return 0;
                default:
                    Console.WriteLine("[host] unknown action: " + line);
                    break;
            }
            // The game called Application.Quit: the program ends as on quit.
            if (Host.QuitRequested) break;
        }
        Host.Quit();
        return 0;
    }
}
