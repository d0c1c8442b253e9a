// Stand-in for the Unity engine's WWW: a GET (or a POST when postData is given) over a shared
// HttpClient, started at once and completed on a pool thread; file:// URLs read the file. The game
// sees it through isDone polling or by yielding it (it waits while the reply is pending). While it is
// pending the frame loop counts it as network work (EngineHost.BeginIO/EndIO).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly string address;
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private byte[] data = new byte[0];
        private string failure;
        private Dictionary<string, string> headers = new Dictionary<string, string>();
        private AssetBundle bundle;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            address = url;
            EngineHost.BeginIO();
            Task.Run(() => Fetch(url, postData, headers));
        }

        public string url { get { return address; } }

        public bool isDone { get { return done; } }

        /// <summary>
        /// Only 0 or 1 here. Unity's WWW reports fractions while the download runs.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        public override bool keepWaiting { get { return !done; } }

        public byte[] bytes { get { return done ? data : new byte[0]; } }

        // The body as UTF-8 (without a byte order mark).
        public string text
        {
            get
            {
                byte[] b = bytes;
                // Any charset named in the reply's Content-Type is ignored here. Unity's WWW
                // decodes with that charset and falls back to UTF-8.
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        // null on a 2xx reply; otherwise "<status> <reason>" or what went wrong.
        public string error { get { return done ? failure : null; } }

        // Upper-case header names, with the status line under "STATUS".
        public Dictionary<string, string> responseHeaders
        {
            get { return done ? headers : new Dictionary<string, string>(); }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && failure == null)
                {
                    bundle = AssetBundle.LoadFromMemory(data);
                }
                return bundle;
            }
        }

        public void Dispose()
        {
            cancel.Cancel();
        }

        private async Task Fetch(string url, byte[] postData, Dictionary<string, string> requestHeaders)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    ReadFile(url);
                    return;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    if (requestHeaders != null)
                    {
                        foreach (KeyValuePair<string, string> h in requestHeaders)
                        {
                            if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                            {
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                            else
                            {
                                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                    {
                        data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                        Dictionary<string, string> received = new Dictionary<string, string>();
                        received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (var h in response.Headers)
                        {
                            received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        foreach (var h in response.Content.Headers)
                        {
                            received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        headers = received;
                        int code = (int)response.StatusCode;
                        failure = code >= 200 && code < 300 ? null : code + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                failure = cancel.IsCancellationRequested ? "Request aborted" : "Request timeout";
            }
            catch (Exception ex)
            {
                failure = ex.Message;
            }
            finally
            {
                done = true;
                EngineHost.EndIO();
            }
        }

        private void ReadFile(string url)
        {
            string path = Uri.UnescapeDataString(url.Substring("file://".Length));
            if (File.Exists(path))
            {
                data = File.ReadAllBytes(path);
            }
            else
            {
                failure = "Couldn't open file " + path;
            }
        }
    }
}
