// Stand-in for the AppsFlyer attribution SDK: prints its start with the dev key and app id as one line and keeps it in Calls.
using System;
using System.Collections.Generic;

public static class AppsFlyer
{
    public static readonly List<string> Calls = new List<string>();

    public static void initSDK(string devKey, string appId)
    {
        string line = "init " + devKey + " " + appId;
        Calls.Add(line);
        Console.WriteLine("[AppsFlyer] " + line);
    }
}
