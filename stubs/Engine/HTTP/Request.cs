// Stand-in for the Unity HTTP client's Request (namespace HTTP): sends one request over a shared
// HttpClient. Send() returns a yield instruction a coroutine waits on until the reply or the error
// is in. Any HTTP reply gives a response (whatever its status); a timeout gives an exception whose
// text ends with "timed out"; a failed connection gives another exception.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Request
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            // The game only talks to its own server; header values may hold non-ASCII device names.
            UseProxy = false,
            RequestHeaderEncodingSelector = (name, request) => Encoding.UTF8
        })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        public string method;
        public string uri;
        public byte[] bytes;
        public Headers headers = new Headers();
        // Seconds before the request gives up (0: never).
        public int timeout = 60;
        public Response response;
        public Exception exception;
        public volatile bool isDone;

        public Request(string method, string uri)
        {
            this.method = method;
            this.uri = uri;
        }

        public Request(string method, string uri, byte[] bytes)
            : this(method, uri)
        {
            this.bytes = bytes;
        }

        public CustomYieldInstruction Send()
        {
            isDone = false;
            response = null;
            exception = null;
            EngineHost.BeginIO();
            Task.Run(Run);
            return new WaitForRequest(this);
        }

        async Task Run()
        {
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan))
                using (HttpRequestMessage message = BuildMessage())
                {
                    try
                    {
                        using (HttpResponseMessage reply = await client.SendAsync(message, cts.Token))
                        {
                            response = await Response.Read(reply, cts.Token);
                        }
                    }
                    catch (OperationCanceledException) when (cts.IsCancellationRequested)
                    {
                        exception = new TimeoutException("Request to " + uri + " timed out");
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                isDone = true;
                EngineHost.EndIO();
            }
        }

        HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri);
            if (bytes != null)
            {
                message.Content = new ByteArrayContent(bytes);
            }
            foreach (var pair in headers.All())
            {
                if (!message.Headers.TryAddWithoutValidation(pair.Key, pair.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                }
            }
            return message;
        }

        class WaitForRequest : CustomYieldInstruction
        {
            readonly Request request;

            public WaitForRequest(Request request)
            {
                this.request = request;
            }

            public override bool keepWaiting
            {
                get { return !request.isDone; }
            }
        }
    }
}
