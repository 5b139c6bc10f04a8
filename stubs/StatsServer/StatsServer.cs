// Stand-in for the game's statistics server that Net.HTTP posts level statistics to: an HTTP server on 127.0.0.1 that records each post, answers {"msgs": {"deviceID": ...}} (Net.LevelResponse) and prints both on the game's loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace StatsServer
{
    public class Server
    {
        private HttpListener listener;
        private readonly List<string> posts = new List<string>();

        public string Url { get; private set; }

        /// <summary>
        /// The bodies posted so far, in order.
        /// </summary>
        public List<string> Posts
        {
            get
            {
                lock (posts)
                {
                    return new List<string>(posts);
                }
            }
        }

        /// <summary>
        /// Listens on a free port of 127.0.0.1.
        /// </summary>
        public void Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            listener.BeginGetContext(OnRequest, listener);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListener l = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = l.EndGetContext(result);
                l.BeginGetContext(OnRequest, l);
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 405;
                context.Response.Close();
                return;
            }
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            lock (posts)
            {
                posts.Add(body);
            }
            string reply = Answer(body);
            EngineHost.Post(() =>
            {
                EngineHost.Print("[stats] post " + body);
                EngineHost.Print("[stats] reply " + reply);
            });
            byte[] answer = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        // Net.HTTP.Send posts {"rpc": ..., "msgs": request}; the reply names the device the request came from.
        private static string Answer(string body)
        {
            Dictionary<string, object> msgs = new Dictionary<string, object>();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(body))
                {
                    JsonElement request;
                    JsonElement deviceId;
                    if (doc.RootElement.TryGetProperty("msgs", out request) && request.ValueKind == JsonValueKind.Object
                        && request.TryGetProperty("deviceId", out deviceId))
                    {
                        msgs["deviceID"] = deviceId.ToString();
                    }
                    else
                    {
                        msgs["error"] = "no deviceId";
                    }
                }
            }
            catch (JsonException)
            {
                msgs["error"] = "bad json";
            }
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "msgs", msgs } });
        }
    }
}
