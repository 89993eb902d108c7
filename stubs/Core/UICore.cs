// Stand-in for the background font core: surface, request queue, worker thread and dispatch.
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Suitcase.UICoreInterface
{
    public partial class UICore : IDisposable
    {
        readonly Queue<KeyValuePair<string, string>> queue = new Queue<KeyValuePair<string, string>>();
        readonly Dictionary<string, Action<JObject>> handlers = new Dictionary<string, Action<JObject>>();
        MessageRouterDelegate callback;
        Thread worker;
        volatile bool stopping;
        bool stopped;
        const int GoogleLibraryId = -1;

        // Where links point; empty keeps every link local and inert.
        static readonly string LinkBase = Environment.GetEnvironmentVariable("SUITCASE_LINK_BASE") ?? string.Empty;
        static readonly Dictionary<string, string> Links = new Dictionary<string, string>
        {
            { "sparkle", "appcast.xml" }, { "eula", "eula.html" }, { "old_vault_kba", "old-vault.html" },
        };

        public UICore()
        {
            RegisterStartupHandlers();
            RegisterFontHandlers();
            RegisterInfoHandlers();
            RegisterDocumentHandlers();
        }

        public void Initialize(MessageRouterDelegate callback)
        {
            this.callback = callback;
            LoadState();
            worker = new Thread(Run) { IsBackground = true, Name = "UICore" };
            worker.Start();
        }

        public void SendMessageToUICore(string messageName, string payload)
        {
            lock (queue)
            {
                queue.Enqueue(new KeyValuePair<string, string>(messageName, payload));
                Monitor.Pulse(queue);
            }
        }

        public string Linkinate(string docName)
        {
            string page;
            if (LinkBase.Length == 0 || docName == null || !Links.TryGetValue(docName, out page))
                return string.Empty;
            return LinkBase.TrimEnd('/') + "/" + page;
        }

        // No account service here.
        public string GetConnectLoginURL()
        {
            return string.Empty;
        }

        public bool GetIsSendMetricsDisabled()
        {
            return true;
        }

        public int IsValidVault(string vaultPath, bool skipSchemaVersionCheck)
        {
            return (int)CheckVault(vaultPath, skipSchemaVersionCheck);
        }

        public void Dispose()
        {
            stopping = true;
            lock (queue) Monitor.PulseAll(queue);
            if (worker != null && worker != Thread.CurrentThread)
                worker.Join(2000);
        }

        void Run()
        {
            RestoreActivations();
            while (true)
            {
                KeyValuePair<string, string> item;
                lock (queue)
                {
                    while (queue.Count == 0 && !stopping) Monitor.Wait(queue);
                    if (stopping) return;
                    item = queue.Dequeue();
                }
                Action<JObject> handler;
                if (!handlers.TryGetValue(item.Key, out handler)) continue;
                // A stopped core is relaunched by the next request.
                if (stopped && item.Key != "RelaunchCore" && !Relaunch()) continue;
                try
                {
                    handler(ParsePayload(item.Value));
                    if (!stopped) SaveState();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("UICore: " + item.Key + ": " + e);
                }
            }
        }

        // Dates stay text, so stamps can be echoed verbatim.
        static JObject ParsePayload(string payload)
        {
            if (string.IsNullOrEmpty(payload)) return new JObject();
            var token = JsonConvert.DeserializeObject<JToken>(payload, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            return token as JObject ?? new JObject();
        }

        void Send(string name, JObject data)
        {
            if (stopping || callback == null) return;
            callback(name, (data ?? new JObject()).ToString(Formatting.None));
        }

        void On(string name, Action<JObject> handler)
        {
            handlers[name] = handler;
        }

        static string Stamp(DateTime t)
        {
            return t.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        static List<int> Ints(JToken t)
        {
            var list = new List<int>();
            if (t is JArray)
                foreach (var v in t) if (v.Type == JTokenType.Integer) list.Add((int)v);
            return list;
        }

        static List<string> Strings(JToken t)
        {
            var list = new List<string>();
            if (t is JArray)
                foreach (var v in t) if (v.Type != JTokenType.Null) list.Add((string)v);
            return list;
        }
    }
}
