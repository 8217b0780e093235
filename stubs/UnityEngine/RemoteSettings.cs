// Stand-in for the remote-settings service: the values come from remote-settings.json, shipped
// beside this assembly, instead of a server. As the values fetched last time, they are readable from
// the session's start; Updated is raised in the first frame, as the new ones arrive.
// Not the service: written from what src/ calls.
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
        static bool fetched;

        public static bool GetBool(string key) => Values.TryGetValue(key, out var v) && v;

        static Dictionary<string, bool> Values => values ??= Read(Path.Combine(AppContext.BaseDirectory, "remote-settings.json"));

        static Dictionary<string, bool> Read(string path) =>
            File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, bool>>(File.ReadAllText(path)) : new Dictionary<string, bool>();

        internal static void Fetch()
        {
            if (fetched) return;
            fetched = true;
            Updated?.Invoke();
        }

        internal static void Reset() { values = null; fetched = false; Updated = null; }
    }
}
