// Stand-in for Firebase.Database.Query's ChildQuery: a path into the client's JSON tree, read and
// written on each call (Once, Post with a new unique key, Put, Delete).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase.Database;
using Newtonsoft.Json.Linq;

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        readonly FirebaseClient client;
        readonly string[] path;

        internal ChildQuery(FirebaseClient client, params string[] path)
        {
            this.client = client;
            this.path = path.SelectMany(p => p.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
        }

        public ChildQuery Child(string resourceName) => new ChildQuery(client, path.Concat(new[] { resourceName }).ToArray());

        public Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>()
        {
            lock (FirebaseClient.Gate)
            {
                var node = Node(client.Load(), false) as JObject;
                IReadOnlyCollection<FirebaseObject<T>> items = node == null ? new List<FirebaseObject<T>>()
                    : node.Properties().Select(p => new FirebaseObject<T>(p.Name, p.Value.ToObject<T>())).ToList();
                return Task.FromResult(items);
            }
        }

        public Task<FirebaseObject<T>> PostAsync<T>(T obj)
        {
            // The real database makes a push key on its server, and those keys sort by the time of
            // posting; this stub makes a random Guid key instead, so sorting keys does not put
            // posted children in posting order.
            var key = Guid.NewGuid().ToString("N"); // a new unique key
            Child(key).Write(JToken.FromObject(obj));
            return Task.FromResult(new FirebaseObject<T>(key, obj));
        }

        public Task PutAsync<T>(T obj)
        {
            Write(JToken.FromObject(obj));
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            Write(null);
            return Task.CompletedTask;
        }

        void Write(JToken value)
        {
            lock (FirebaseClient.Gate)
            {
                var tree = client.Load();
                var parent = path.Length == 1 ? tree : (JObject)new ChildQuery(client, path.Take(path.Length - 1).ToArray()).Node(tree, value != null);
                if (parent != null)
                {
                    if (value == null) parent.Remove(path.Last());
                    else parent[path.Last()] = value;
                }
                client.Save(tree);
            }
        }

        JToken Node(JObject tree, bool create)
        {
            JToken node = tree;
            foreach (var name in path)
            {
                var next = node[name];
                if (next == null || next.Type == JTokenType.Null)
                {
                    if (!create) return null;
                    node[name] = next = new JObject();
                }
                node = next;
            }
            return node;
        }
    }
}
