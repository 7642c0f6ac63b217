// Stand-in for the phone: local notifications and the Android plug-in that opens other apps. Both keep what they
// were asked for, for the host to show.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static Dictionary<int, string> scheduled = new Dictionary<int, string>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        scheduled[id] = "in " + delay + "s: " + title + ": " + message;
        Host.asked.Add("notification " + id + " " + scheduled[id]);
    }

    public static void CancelNotification(int id)
    {
        scheduled.Remove(id);
    }
}

namespace OSAndroidPlugin
{
    public static class AndroidClass
    {
        public static string appPackageName;

        public static void LaunchApp()
        {
            Debug.Log("LaunchApp: " + appPackageName);
            Host.asked.Add("launch " + appPackageName);
        }

        public static void LaunchComments()
        {
            Debug.Log("LaunchComments: " + appPackageName);
            Host.asked.Add("comments " + appPackageName);
        }
    }
}
