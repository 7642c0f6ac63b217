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
            string[] p = line.Trim().Split(' ', 2);
            string arg = p.Length > 1 ? p[1] : string.Empty;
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
                    Host.Type(arg);
                    break;
                case "wait":
                    Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.Write(arg == string.Empty || Host.Find(arg) != null ? Host.Show(arg) : "no active object called " + arg + "\n");
                    break;
                default:
                    Console.WriteLine("commands: click NAME[#N], key KEY, hold KEY, release KEY, type TEXT, wait SECONDS, show [NAME]");
                    break;
            }
        }
    }
}
