// Stand-in helper for the analytics stand-ins: keeps reported events and prints them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StandIns
{
    internal static class EventLog
    {
        public static void Add(List<KeyValuePair<string, Hashtable>> events, string service, string name, Hashtable parameters)
        {
            events.Add(new KeyValuePair<string, Hashtable>(name, parameters));
            Print(service, name, parameters);
        }

        public static void Print(string service, string name, Hashtable parameters)
        {
            string text = parameters == null ? string.Empty : " {" + string.Join(", ",
                parameters.Keys.Cast<object>().Select(k => k + "=" + parameters[k]).OrderBy(s => s, StringComparer.Ordinal)) + "}";
            Console.WriteLine("[" + service + "] " + name + text);
        }
    }
}
