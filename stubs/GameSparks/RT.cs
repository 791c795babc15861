// Stand-in for the GameSparks real-time SDK (GameSparks.RT): RTData, RTPacket and a session. For now a session is a one-player loopback: each packet sent comes back to the sender's own packet listener on the next frame.
using System;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.RT
{
    public class RTData : IDisposable
    {
        readonly Dictionary<uint, object> values = new Dictionary<uint, object>();

        public static RTData Get() { return new RTData(); }

        public RTData SetInt(uint index, int value) { values[index] = value; return this; }
        public RTData SetString(uint index, string value) { values[index] = value; return this; }

        public int? GetInt(uint index)
        {
            object value;
            return values.TryGetValue(index, out value) && value is int ? (int?)(int)value : null;
        }

        public string GetString(uint index)
        {
            object value;
            return values.TryGetValue(index, out value) ? value as string : null;
        }

        public void Dispose() { }

        internal RTData Copy()
        {
            RTData copy = new RTData();
            foreach (KeyValuePair<uint, object> pair in values) copy.values[pair.Key] = pair.Value;
            return copy;
        }
    }

    public class RTPacket
    {
        internal RTPacket(int opCode, RTData data)
        {
            OpCode = opCode;
            Data = data;
        }

        public int OpCode { get; private set; }
        public RTData Data { get; private set; }
    }

    /// <summary>The real-time session of a match found by FindMatchRequest. Sending before Connect or after GS.Reset does nothing.</summary>
    public class RTSession
    {
        Action<RTPacket> onPacket;
        int generation = -1;

        bool Connected { get { return onPacket != null && generation == GSServer.Generation; } }

        /// <summary>Registers the session's listeners; onReady(true) follows on the next frame. No other peer is in the match yet, so onPlayerConnect and onPlayerDisconnect are not called.</summary>
        public void Connect(FindMatchResponse match, Action<int> onPlayerConnect, Action<int> onPlayerDisconnect, Action<bool> onReady, Action<RTPacket> onPacket)
        {
            this.onPacket = onPacket;
            generation = GSServer.Generation;
            GSServer.Enqueue(() => { if (Connected) onReady(true); });
        }

        public void SendData(int opCode, RTData data)
        {
            if (!Connected) return;
            RTPacket packet = new RTPacket(opCode, data.Copy());
            GSServer.Enqueue(() => { if (Connected) onPacket(packet); });
        }
    }
}
