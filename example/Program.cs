/*
 * Reads commands from standard input, one per line, and turns each into a call on the host that
 * drives the game. Commands cover clicks by object name, key presses and holds, typed text,
 * switches for video ads and network reachability, waiting in simulated frames, and printing the
 * active object tree. The first word picks the command and the rest of the line is its argument.
 * The loop ends at end of input or once Host.quit is set.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Start(args.Contains("--editor"));
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] p = line.TrimStart().Split(' ', 2);
            // Type receives this untrimmed copy so leading and trailing spaces reach the input
            // string; the other commands use the trimmed one.
            string typed = p.Length > 1 ? p[1] : string.Empty;
            string arg = typed.Trim();
            switch (p[0])
            {
                case "click":
                    if (!Host.Click(arg))
                    {
                        Console.WriteLine("no active object called " + arg);
                    }
                    break;
                case "key":
                    Host.Press(Input.Key(arg));
                    break;
                case "hold":
                case "release":
                    Host.Hold(Input.Key(arg), p[0] == "hold");
                    break;
                case "type":
                    Host.Type(typed);
                    break;
                case "host":
                    if (arg == "video" || arg == "novideo")
                    {
                        DeveloperCtaInterface.videoAvailable = arg == "video";
                    }
                    else if (arg == "online" || arg == "offline")
                    {
                        Application.internetReachability = arg == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    }
                    break;
                case "wait":
                    // The invariant culture reads a point as the decimal separator whatever the
                    // system locale is.
                    Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.Write(arg == string.Empty || Host.Find(arg) != null ? Host.Show(arg) : "no active object called " + arg + "\n");
                    break;
                default:
                    Console.WriteLine("commands: click NAME[#N], key KEY, hold KEY, release KEY, type TEXT, host video|novideo|online|offline, wait SECONDS, show [NAME]");
                    break;
            }
        }
    }
}
