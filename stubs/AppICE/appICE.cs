// Stand-in for the appICE analytics SDK (namespace semusi): prints each tagged event as one line and keeps it in Events.
using System;
using System.Collections.Generic;

namespace semusi
{
    public class appICE
    {
        /// <summary>Every call, e.g. "startContext" or "tagEvent sessionStartTime PlayerId=..., SessionStart=...".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void startContext()
        {
            Record("startContext");
        }

        public static void tagEvent(string eventName, Dictionary<string, string> data)
        {
            List<string> pairs = new List<string>();
            if (data != null)
            {
                foreach (KeyValuePair<string, string> pair in data)
                {
                    pairs.Add(pair.Key + "=" + pair.Value);
                }
            }
            Record("tagEvent " + eventName + " " + string.Join(", ", pairs));
        }

        private static void Record(string line)
        {
            Events.Add(line);
            Console.WriteLine("[appICE] " + line);
        }
    }
}
