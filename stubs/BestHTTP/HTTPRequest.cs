// Stand-in for BestHTTP's request classes, beside the game's own BestHTTP type files: a request
// sends its RawData to the URI and its callback runs on the main thread, in a frame, with the
// response (or null when the request failed), as BestHTTP's update delegator does.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public class ConnectionBase { }

    public class HTTPResponse
    {
        internal HTTPResponse(string text) { DataAsText = text; }
        public string DataAsText { get; private set; }
    }

    public class HTTPRequest
    {
        /// <summary>
        /// The stub times requests out after 10 seconds through one shared HttpClient; BestHTTP's
        /// own request timeout defaults to 60 seconds.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Uri uri;
        private readonly HTTPMethods method;
        private readonly OnRequestFinishedDelegate callback;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            method = methodType;
            this.callback = callback;
        }

        public byte[] RawData { get; set; }

        public HTTPRequest Send()
        {
            var message = new HttpRequestMessage(new HttpMethod(method.ToString().ToUpperInvariant()), uri);
            if (RawData != null) message.Content = new ByteArrayContent(RawData);
            Task<HttpResponseMessage> task = client.SendAsync(message);
            HTTPUpdateDelegator.Add(() => task.IsCompleted, () =>
            {
                HTTPResponse response = null;
                if (task.IsCompletedSuccessfully) response = new HTTPResponse(task.Result.Content.ReadAsStringAsync().Result);
                else Debug.LogError("Request to " + uri + " failed: " + (task.Exception == null ? string.Empty : task.Exception.GetBaseException().Message));
                if (callback != null) callback(this, response);
            });
            return this;
        }
    }

    /// <summary>Runs finished requests' callbacks in its Update, on the main thread.</summary>
    internal class HTTPUpdateDelegator : MonoBehaviour
    {
        private static HTTPUpdateDelegator instance;
        private readonly List<KeyValuePair<Func<bool>, Action>> waiting = new List<KeyValuePair<Func<bool>, Action>>();

        internal static void Add(Func<bool> done, Action finish)
        {
            if (instance == null)
            {
                var go = new GameObject("HTTP Update Delegator");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<HTTPUpdateDelegator>();
            }
            instance.waiting.Add(new KeyValuePair<Func<bool>, Action>(done, finish));
        }

        void Update()
        {
            foreach (KeyValuePair<Func<bool>, Action> request in waiting.ToArray())
            {
                if (!request.Key()) continue;
                waiting.Remove(request);
                request.Value();
            }
        }
    }
}

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// These classes are empty here, without the connection and event members of BestHTTP's
    /// server-sent-event classes.
    /// </summary>
    public class EventSource { }

    public class Message { }
}
