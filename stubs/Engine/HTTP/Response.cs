// Stand-in for the Unity HTTP client's Response and Headers (namespace HTTP): the reply's status,
// body (bytes, and Text as UTF-8) and headers; Headers keeps names case-insensitively, each with
// its values in order.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
    public class Response
    {
        public int status;
        public byte[] bytes;
        public Headers headers = new Headers();

        public string Text
        {
            get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); }
        }

        internal static async Task<Response> Read(HttpResponseMessage reply, CancellationToken token)
        {
            Response response = new Response();
            response.status = (int)reply.StatusCode;
            response.bytes = await reply.Content.ReadAsByteArrayAsync(token);
            foreach (var header in reply.Headers)
            {
                foreach (string value in header.Value)
                {
                    response.headers.Add(header.Key, value);
                }
            }
            foreach (var header in reply.Content.Headers)
            {
                foreach (string value in header.Value)
                {
                    response.headers.Add(header.Key, value);
                }
            }
            return response;
        }
    }

    public class Headers
    {
        readonly Dictionary<string, List<string>> values = new Dictionary<string, List<string>>(System.StringComparer.OrdinalIgnoreCase);

        // A null value is kept as an empty one.
        public void Add(string name, string value)
        {
            List<string> list;
            if (!values.TryGetValue(name, out list))
            {
                list = new List<string>();
                values[name] = list;
            }
            list.Add(value ?? string.Empty);
        }

        // The first value of the header, or null when it is absent.
        public string Get(string name)
        {
            List<string> list;
            return values.TryGetValue(name, out list) && list.Count > 0 ? list[0] : null;
        }

        public List<string> GetAll(string name)
        {
            List<string> list;
            return values.TryGetValue(name, out list) ? new List<string>(list) : new List<string>();
        }

        internal IEnumerable<KeyValuePair<string, string>> All()
        {
            foreach (var pair in values)
            {
                foreach (string value in pair.Value)
                {
                    yield return new KeyValuePair<string, string>(pair.Key, value);
                }
            }
        }
    }
}
