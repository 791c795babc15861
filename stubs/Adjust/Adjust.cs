// Stand-in for the Adjust attribution SDK: prints each tracked event token as one line and keeps it in Events.
using System;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }

        public string EventToken { get; private set; }
    }

    public static class Adjust
    {
        public static readonly List<string> Events = new List<string>();

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Events.Add(adjustEvent.EventToken);
            Console.WriteLine("[Adjust] event " + adjustEvent.EventToken);
        }
    }
}
