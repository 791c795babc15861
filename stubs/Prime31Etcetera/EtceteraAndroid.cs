// Stand-in for Prime31's Etcetera Android plugin: a scheduled local notification is printed as one line and kept in Notifications.
using System;
using System.Collections.Generic;

public static class EtceteraAndroid
{
    public static readonly List<string> Notifications = new List<string>();

    public static void scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string smallIcon, string largeIcon, string extraData, int requestCode)
    {
        string line = "notification in " + secondsFromNow + "s " + title + "/" + subtitle + "/" + tickerText + " request " + requestCode;
        Notifications.Add(line);
        Console.WriteLine("[Etcetera] " + line);
    }
}
