// Stand-in for the Firebase realtime database client (FirebaseDatabase.net, not served by the registry):
// one in-process JSON tree shared by every FirebaseClient of the process. Only the members the client calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Firebase.Auth;
using Firebase.Database.Query;
using Firebase.Database.Streaming;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseOptions
    {
        public Func<Task<string>> AuthTokenAsyncFactory { get; set; }
    }

    public class FirebaseClient
    {
        public FirebaseClient(string baseUrl, FirebaseOptions options = null)
        {
            Options = options ?? new FirebaseOptions();
        }

        internal FirebaseOptions Options { get; }

        public ChildQuery Child(string resourceName)
        {
            return new ChildQuery(this, new string[0]).Child(resourceName);
        }

        /// <summary>Each call asks the token factory, as a request to the service would; a token the sign-in service did not issue is refused.</summary>
        internal async Task Authorize()
        {
            if (Options.AuthTokenAsyncFactory == null) return;
            string token = await Options.AuthTokenAsyncFactory();
            if (!FirebaseAuthProvider.IsValidToken(token))
                throw new InvalidOperationException("Permission denied");
        }
    }

    public class FirebaseObject<T>
    {
        internal FirebaseObject(string key, T obj)
        {
            Key = key;
            Object = obj;
        }

        public string Key { get; }

        public T Object { get; }
    }

    /// <summary>Server-side values resolved when a write lands.</summary>
    public static class ServerValue
    {
        public static object Timestamp => new Dictionary<string, string> { { ".sv", "timestamp" } };
    }

    /// <summary>The one tree. Writers change it under a lock, then tell the watchers whose view changed.</summary>
    internal static class Tree
    {
        internal static readonly object Gate = new object();
        static JObject root = new JObject();
        static readonly List<(List<string> path, Action changed)> watchers = new List<(List<string>, Action)>();
        static long lastPushStamp;

        internal static JToken Get(IList<string> path)
        {
            JToken node = root;
            foreach (string key in path)
            {
                node = (node as JObject)?[key];
                if (node == null) return null;
            }
            return node;
        }

        /// <summary>Replaces the value at path; null or an empty object removes it, and emptied parents go with it.</summary>
        internal static void Set(IList<string> path, JToken value)
        {
            value = Resolve(value);
            lock (Gate)
            {
                Place(path, value);
            }
            Notify(path);
        }

        internal static void Merge(IList<string> path, JObject values)
        {
            var resolved = new JObject();
            foreach (var property in values.Properties())
                resolved[property.Name] = Resolve(property.Value);
            values = resolved;
            lock (Gate)
            {
                foreach (var property in values.Properties())
                    Place(path.Concat(Split(property.Name)).ToList(), property.Value);
            }
            Notify(path);
        }

        internal static string Push(IList<string> path, JToken value)
        {
            string key;
            lock (Gate)
            {
                // Keys grow with the time of the push, so children listed by key come in the order they were sent.
                lastPushStamp = Math.Max(DateTime.UtcNow.Ticks, lastPushStamp + 1);
                key = "-K" + lastPushStamp.ToString("D19");
            }
            Set(path.Concat(new[] { key }).ToList(), value);
            return key;
        }

        static void Place(IList<string> path, JToken value)
        {
            if (path.Count == 0)
            {
                root = (JObject)(value as JObject)?.DeepClone() ?? new JObject();
                return;
            }
            bool remove = value == null || value.Type == JTokenType.Null || (value is JObject o && !o.HasValues);
            JObject parent = root;
            for (int i = 0; i < path.Count - 1; i++)
            {
                if (!(parent[path[i]] is JObject next))
                {
                    if (remove) return;
                    next = new JObject();
                    parent[path[i]] = next;
                }
                parent = next;
            }
            if (remove)
            {
                parent.Remove(path[path.Count - 1]);
                for (int i = path.Count - 1; i > 0 && !parent.HasValues; i--)
                {
                    parent = (JObject)parent.Parent.Parent;
                    parent.Remove(path[i - 1]);
                }
            }
            else
            {
                parent[path[path.Count - 1]] = value.DeepClone();
            }
        }

        static JToken Resolve(JToken value)
        {
            if (value == null) return JValue.CreateNull();
            if (value is JObject o)
            {
                if (o.Count == 1 && (string)o[".sv"] == "timestamp")
                    return new JValue(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                // The tree keeps no nulls and no empty objects.
                var copy = new JObject();
                foreach (var property in o.Properties())
                {
                    JToken v = Resolve(property.Value);
                    if (v.Type != JTokenType.Null && !(v is JObject e && !e.HasValues)) copy[property.Name] = v;
                }
                return copy;
            }
            return value;
        }

        internal static List<string> Split(string path)
        {
            return (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        internal static IDisposable Watch(List<string> path, Action changed)
        {
            var watcher = (path, changed);
            lock (Gate) watchers.Add(watcher);
            return Disposable.Create(() => { lock (Gate) watchers.Remove(watcher); });
        }

        /// <summary>Wakes the watchers of the written path, of the nodes above it and of those below it: no other view can have changed.</summary>
        static void Notify(IList<string> path)
        {
            Action[] current;
            lock (Gate) current = watchers.Where(w => w.path.Take(path.Count).SequenceEqual(path.Take(w.path.Count))).Select(w => w.changed).ToArray();
            // A watcher's failure stays with its subscriber, as it would on the service's stream; the writer does not see it.
            foreach (var changed in current)
            {
                try { changed(); }
                catch (Exception) { }
            }
        }
    }
}

namespace Firebase.Database.Streaming
{
    /// <summary>One child of a watched node as it now stands; Object is default when the child was removed.</summary>
    public class FirebaseEvent<T> : FirebaseObject<T>
    {
        internal FirebaseEvent(string key, T obj) : base(key, obj)
        {
        }
    }
}

namespace Firebase.Database.Query
{
    /// <summary>A path in the tree with optional order, equality and limit filters on its children.</summary>
    public class ChildQuery
    {
        readonly FirebaseClient client;
        readonly List<string> path;
        string orderBy;
        JToken equalTo;
        int limitToFirst = -1, limitToLast = -1;

        internal ChildQuery(FirebaseClient client, IEnumerable<string> path)
        {
            this.client = client;
            this.path = path.ToList();
        }

        public ChildQuery Child(string resourceName)
        {
            return new ChildQuery(client, path.Concat(Tree.Split(resourceName)));
        }

        public ChildQuery OrderBy(string propertyName) => With(q => q.orderBy = propertyName);

        public ChildQuery OrderByKey() => With(q => q.orderBy = "$key");

        public ChildQuery EqualTo(string value) => With(q => q.equalTo = value);

        public ChildQuery LimitToFirst(int count) => With(q => q.limitToFirst = count);

        public ChildQuery LimitToLast(int count) => With(q => q.limitToLast = count);

        ChildQuery With(Action<ChildQuery> change)
        {
            var copy = (ChildQuery)MemberwiseClone();
            change(copy);
            return copy;
        }

        /// <summary>Writes raw JSON at this path, replacing what stands there; text that is not JSON is refused.</summary>
        public async Task PutAsync(string data)
        {
            JToken value = JToken.Parse(data);
            await client.Authorize();
            Tree.Set(path, value);
        }

        public async Task PutAsync<T>(T obj)
        {
            await PutAsync(JsonConvert.SerializeObject(obj));
        }

        /// <summary>Merges the keys of a JSON object into this path; a null value removes its key.</summary>
        public async Task PatchAsync(string data)
        {
            JObject values = JObject.Parse(data);
            await client.Authorize();
            Tree.Merge(path, values);
        }

        /// <summary>Adds a child under a new time-ordered key and returns that key.</summary>
        public async Task<FirebaseObject<string>> PostAsync(string data)
        {
            JToken value = JToken.Parse(data);
            await client.Authorize();
            return new FirebaseObject<string>(Tree.Push(path, value), data);
        }

        public async Task DeleteAsync()
        {
            await client.Authorize();
            Tree.Set(path, null);
        }

        /// <summary>The value at this path, or default when nothing stands there.</summary>
        public async Task<T> OnceSingleAsync<T>()
        {
            await client.Authorize();
            JToken value;
            lock (Tree.Gate)
            {
                value = Tree.Get(path)?.DeepClone();
            }
            return Convert<T>(value);
        }

        public async Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>()
        {
            await client.Authorize();
            List<KeyValuePair<string, JToken>> children;
            lock (Tree.Gate) children = Children().Select(c => new KeyValuePair<string, JToken>(c.Key, c.Value.DeepClone())).ToList();
            return children.Select(c => new FirebaseObject<T>(c.Key, Convert<T>(c.Value))).ToList();
        }

        /// <summary>
        /// The children that stand now, then each child that is added, changed or removed (Object default),
        /// delivered on the writer's thread. A refused token delivers nothing.
        /// </summary>
        public IObservable<FirebaseEvent<T>> AsObservable<T>()
        {
            return Observable.Create<FirebaseEvent<T>>(observer =>
            {
                var subscription = new CompositeDisposable();
                Task.Run(async () =>
                {
                    try { await client.Authorize(); }
                    catch (Exception) { return; }
                    var seen = new Dictionary<string, JToken>();
                    object order = new object();
                    Action changed = () =>
                    {
                        lock (order)
                        {
                            Dictionary<string, JToken> now;
                            lock (Tree.Gate) now = Children().ToDictionary(c => c.Key, c => c.Value.DeepClone());
                            var events = new List<FirebaseEvent<T>>();
                            foreach (var child in now)
                                if (!seen.TryGetValue(child.Key, out JToken before) || !JToken.DeepEquals(before, child.Value))
                                    events.Add(new FirebaseEvent<T>(child.Key, Convert<T>(child.Value)));
                            foreach (var gone in seen.Keys.Where(k => !now.ContainsKey(k)))
                                events.Add(new FirebaseEvent<T>(gone, default(T)));
                            seen = now;
                            foreach (var e in events)
                                if (!subscription.IsDisposed) observer.OnNext(e);
                        }
                    };
                    // Added after the subscription is disposed, the watch is disposed at once.
                    subscription.Add(Tree.Watch(path, changed));
                    changed();
                });
                return subscription;
            });
        }

        /// <summary>Children of this path, ordered and filtered; a plain value stands as one child under its own key. Call under Tree.Gate.</summary>
        IEnumerable<KeyValuePair<string, JToken>> Children()
        {
            JToken node = Tree.Get(path);
            if (node == null) return new KeyValuePair<string, JToken>[0];
            if (!(node is JObject o))
                return new[] { new KeyValuePair<string, JToken>(path.LastOrDefault() ?? "", node) };
            Func<KeyValuePair<string, JToken>, JToken> orderValue = c =>
                orderBy == null || orderBy == "$key" ? new JValue(c.Key) : (c.Value as JObject)?[orderBy];
            var children = o.Properties().Select(p => new KeyValuePair<string, JToken>(p.Name, p.Value))
                .OrderBy(c => Rank(orderValue(c))).ThenBy(c => Number(orderValue(c))).ThenBy(c => orderValue(c)?.ToString(), StringComparer.Ordinal).ThenBy(c => c.Key, StringComparer.Ordinal)
                .ToList();
            if (equalTo != null)
                children = children.Where(c => orderValue(c) != null && orderValue(c).ToString() == equalTo.ToString()).ToList();
            if (limitToFirst >= 0) children = children.Take(limitToFirst).ToList();
            if (limitToLast >= 0) children = children.Skip(Math.Max(0, children.Count - limitToLast)).ToList();
            return children;
        }

        // Order of values: missing or null, false, true, numbers, text, objects.
        static int Rank(JToken v)
        {
            switch (v?.Type)
            {
                case null: case JTokenType.Null: return 0;
                case JTokenType.Boolean: return (bool)v ? 2 : 1;
                case JTokenType.Integer: case JTokenType.Float: return 3;
                case JTokenType.String: return 4;
                default: return 5;
            }
        }

        static double Number(JToken v) => v != null && (v.Type == JTokenType.Integer || v.Type == JTokenType.Float) ? (double)v : 0;

        /// <summary>A value that does not fit T reads as default, as a child of another shape would.</summary>
        static T Convert<T>(JToken value)
        {
            if (value == null) return default(T);
            try
            {
                return value.ToObject<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
