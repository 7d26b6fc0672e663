// Stand-in of Xamarin.Essentials Preferences: the app's settings in preferences.json in the device folder,
// read and written on each call, so they survive a restart of the program. Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();
        static string FilePath => Path.Combine(Phone.Folder, "preferences.json");

        static Dictionary<string, JToken> Load() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JToken>();

        static T Read<T>(string key, T defaultValue)
        {
            lock (gate) return Load().TryGetValue(key, out var v) ? v.ToObject<T>() : defaultValue;
        }

        static void Write(string key, JToken value)
        {
            lock (gate)
            {
                var all = Load();
                if (value == null) all.Remove(key); else all[key] = value;
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(all, Formatting.Indented));
            }
        }

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static double Get(string key, double defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        // A date is kept as DateTime.ToBinary, which keeps its kind.
        public static DateTime Get(string key, DateTime defaultValue) => DateTime.FromBinary(Read(key, defaultValue.ToBinary()));

        public static void Set(string key, int value) => Write(key, value);
        public static void Set(string key, double value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value);
        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, DateTime value) => Write(key, value.ToBinary());
        public static void Remove(string key) => Write(key, null);
    }
}
