// Stand-in for the GameSparks SDK core (GameSparks.Core): GS, GSData, and the typed request and response bases. Requests are answered in-process by GSServer on the next engine frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace GameSparks.Core
{
    public static class GS
    {
        /// <summary>
        /// Always true in this stub, with no connection behind it, whereas in the GameSparks SDK it
        /// is true only while the SDK is connected to the backend and ready to send requests.
        /// </summary>
        public static bool Available { get { return true; } }

        /// <summary>For tests: forgets every account, registration, result and pending answer, and restarts the server clock.</summary>
        public static void Reset() { GSServer.Reset(); }
    }

    /// <summary>A JSON object: nested objects are dictionaries, arrays are lists, numbers are long or double.</summary>
    public class GSData
    {
        readonly IDictionary<string, object> data;

        public GSData() : this(new Dictionary<string, object>()) { }

        public GSData(IDictionary<string, object> data) { this.data = data ?? new Dictionary<string, object>(); }

        public IDictionary<string, object> BaseData { get { return data; } }

        public string JSON { get { return JsonConvert.SerializeObject(data); } }

        public override string ToString() { return JSON; }

        object Get(string name)
        {
            object value;
            return name != null && data.TryGetValue(name, out value) ? value : null;
        }

        public object GetObject(string name)
        {
            object value = Get(name);
            IDictionary<string, object> map = value as IDictionary<string, object>;
            return map != null ? new GSData(map) : value;
        }

        public string GetString(string name)
        {
            object value = Get(name);
            return value == null || value is IDictionary<string, object> || value is IList<object> ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public long? GetLong(string name)
        {
            object value = Get(name);
            if (value is long || value is int || value is double) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return null;
        }

        public int? GetInt(string name)
        {
            long? value = GetLong(name);
            return value.HasValue ? (int?)(int)value.Value : null;
        }

        public bool? GetBoolean(string name)
        {
            object value = Get(name);
            return value is bool ? (bool?)(bool)value : null;
        }

        public GSData GetGSData(string name)
        {
            IDictionary<string, object> map = Get(name) as IDictionary<string, object>;
            return map == null ? null : new GSData(map);
        }

        public List<GSData> GetGSDataList(string name)
        {
            IList<object> list = Get(name) as IList<object>;
            return list == null ? null : list.OfType<IDictionary<string, object>>().Select(m => new GSData(m)).ToList();
        }

        public List<string> GetStringList(string name)
        {
            IList<object> list = Get(name) as IList<object>;
            return list == null ? null : list.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToList();
        }
    }

    public abstract class GSTypedRequest<RequestType, ResponseType>
        where RequestType : GSTypedRequest<RequestType, ResponseType>
        where ResponseType : GSTypedResponse
    {
        readonly string requestType;
        readonly Func<GSData, ResponseType> makeResponse;
        internal readonly Dictionary<string, object> request = new Dictionary<string, object>();

        internal GSTypedRequest(string requestType, Func<GSData, ResponseType> makeResponse)
        {
            this.requestType = requestType;
            this.makeResponse = makeResponse;
        }

        internal RequestType Set(string key, object value)
        {
            request[key] = value;
            return (RequestType)this;
        }

        public RequestType SetDurable(bool durable) { return Set("durable", durable); }

        /// <summary>The server handles the request and calls back on the next frame, in the order the requests were sent.</summary>
        public void Send(Action<ResponseType> callback)
        {
            GSData copy = new GSData(GSServer.Copy(request));
            GSServer.Enqueue(() =>
            {
                ResponseType response = makeResponse(GSServer.Handle(requestType, copy));
                if (callback != null) callback(response);
            });
        }
    }

    /// <summary>A server answer; errors are under "error" as field to code (e.g. USERNAME: TAKEN), Cloud Code data under "scriptData".</summary>
    public class GSTypedResponse
    {
        readonly GSData response;

        public GSTypedResponse(GSData response) { this.response = response; }

        public GSData BaseData { get { return response; } }
        public bool HasErrors { get { return response.BaseData.ContainsKey("error"); } }
        public GSData Errors { get { return response.GetGSData("error"); } }
        public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
        public IDictionary<string, object> JSONData { get { return response.BaseData; } }
        public string JSONString { get { return response.JSON; } }
    }
}
