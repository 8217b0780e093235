// Stand-in for the remote-settings service: the values come from remote-settings.json, shipped
// beside this assembly, instead of a server. They are read in the first frame of a session, and
// Updated is raised then. Not the service: written from what src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static Dictionary<string, bool> values;

        public static bool GetBool(string key) => values != null && values.TryGetValue(key, out var v) && v;

        internal static void Fetch()
        {
            if (values != null) return;
            var path = Path.Combine(AppContext.BaseDirectory, "remote-settings.json");
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, bool>>(File.ReadAllText(path)) : new Dictionary<string, bool>();
            Updated?.Invoke();
        }

        internal static void Reset() { values = null; Updated = null; }
    }
}
