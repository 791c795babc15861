// Stand-in for the GameSparks real-time SDK (GameSparks.RT): RTData, RTPacket and a session. The sessions of one match are its peers and the session relays each packet to the other peers; RTSession.Opponent() is a second peer that a test or the host drives in place of the human opponent.
using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>A peer's session in a match found by FindMatchRequest: each packet it sends reaches the packet listener of every other peer connected to the same match on the next frame. Sending before Connect or after GS.Reset does nothing.</summary>
    public class RTSession
    {
        static readonly List<RTSession> sessions = new List<RTSession>();

        Action<RTPacket> onPacket;
        Action<int> onPlayerConnect;
        int generation = -1;
        string matchId;
        int peerId;

        bool Connected { get { return onPacket != null && generation == GSServer.Generation; } }

        /// <summary>Joins the match as the peer the answer names; onReady(true) follows on the next frame, and each peer already in the match and this one learn of each other through onPlayerConnect.</summary>
        public void Connect(FindMatchResponse match, Action<int> onPlayerConnect, Action<int> onPlayerDisconnect, Action<bool> onReady, Action<RTPacket> onPacket)
        {
            Join(match.BaseData.GetString("matchId"), match.BaseData.GetInt("peerId") ?? 1, onPlayerConnect, onReady, onPacket);
        }

        void Join(string matchId, int peerId, Action<int> onPlayerConnect, Action<bool> onReady, Action<RTPacket> onPacket)
        {
            sessions.RemoveAll(s => s == this || !s.Connected);
            List<RTSession> others = sessions.Where(s => s.matchId == matchId).ToList();
            this.matchId = matchId;
            this.peerId = peerId;
            this.onPlayerConnect = onPlayerConnect;
            this.onPacket = onPacket;
            generation = GSServer.Generation;
            sessions.Add(this);
            GSServer.Enqueue(() =>
            {
                if (!Connected) return;
                foreach (RTSession other in others.Where(o => o.Connected))
                {
                    other.onPlayerConnect(peerId);
                    onPlayerConnect(other.peerId);
                }
                onReady(true);
            });
        }

        public void SendData(int opCode, RTData data)
        {
            if (!Connected) return;
            foreach (RTSession peer in sessions.Where(s => s != this && s.matchId == matchId).ToList())
            {
                RTPacket packet = new RTPacket(opCode, data.Copy());
                GSServer.Enqueue(() => { if (peer.Connected && peer.matchId == matchId) peer.onPacket(packet); });
            }
        }

        /// <summary>The other player of the latest match found (the peer its answer names as the opponent), for a test or the host to drive; it keeps the packets that reach it. Joins on the first call after each match is found; null before any.</summary>
        public static RTSession Opponent()
        {
            if (GSServer.LatestMatch == null) return null;
            string id = GSServer.LatestMatch.GetString("matchId");
            RTSession joined = sessions.FirstOrDefault(s => s.Connected && s.matchId == id && s.Received != null);
            if (joined != null) return joined;
            RTSession opponent = new RTSession { Received = new List<RTPacket>() };
            GSData peer = GSServer.LatestMatch.GetGSDataList("opponents")[0];
            opponent.Join(id, peer.GetInt("peerId") ?? 2, p => { }, r => { }, opponent.Received.Add);
            return opponent;
        }

        /// <summary>The packets that reached a session made by Opponent(), oldest first (null for other sessions).</summary>
        public List<RTPacket> Received { get; private set; }
    }
}
