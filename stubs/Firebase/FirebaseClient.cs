// Stand-in for Firebase.Database's FirebaseClient, FirebaseOptions and FirebaseObject<T>: the database
// is a JSON tree in a file in the phone's device folder, named after the base URL's host.
using System;
using System.IO;
using Firebase.Database.Query;
using Newtonsoft.Json.Linq;
using StandIn;

namespace Firebase.Database
{
    public class FirebaseOptions
    {
    }

    public class FirebaseObject<T>
    {
        public FirebaseObject(string key, T obj)
        {
            Key = key;
            Object = obj;
        }

        public string Key { get; }
        public T Object { get; }
    }

    public class FirebaseClient
    {
        internal static readonly object Gate = new object();
        readonly string name;

        public FirebaseClient(string baseUrl, FirebaseOptions options = null)
        {
            name = new Uri(baseUrl).Host;
        }

        public ChildQuery Child(string resourceName) => new ChildQuery(this, resourceName);

        string File => Path.Combine(Phone.Folder, "firebase-" + name + ".json");

        internal JObject Load() => System.IO.File.Exists(File) ? JObject.Parse(System.IO.File.ReadAllText(File)) : new JObject();

        internal void Save(JObject tree) => System.IO.File.WriteAllText(File, tree.ToString());
    }
}
