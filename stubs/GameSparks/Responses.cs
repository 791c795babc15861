// Stand-in for the GameSparks SDK responses (GameSparks.Api.Responses) that the game reads.
using System.Collections.Generic;
using System.Linq;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class RegistrationResponse : GSTypedResponse
    {
        public RegistrationResponse(GSData data) : base(data) { }
        public string UserId { get { return BaseData.GetString("userId"); } }
        public string DisplayName { get { return BaseData.GetString("displayName"); } }
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data) { }
        public string UserId { get { return BaseData.GetString("userId"); } }
        public string DisplayName { get { return BaseData.GetString("displayName"); } }
    }

    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data) { }
    }

    public class PushRegistrationResponse : GSTypedResponse
    {
        public PushRegistrationResponse(GSData data) : base(data) { }
    }

    /// <summary>Each requested board's short code maps to the player's entry on it (absent when the player has none).</summary>
    public class GetLeaderboardEntriesResponse : GSTypedResponse
    {
        public GetLeaderboardEntriesResponse(GSData data) : base(data) { }
    }

    public class LeaderboardDataResponse : GSTypedResponse
    {
        public LeaderboardDataResponse(GSData data) : base(data) { }

        public List<_LeaderboardData> Data
        {
            get { return (BaseData.GetGSDataList("data") ?? new List<GSData>()).Select(d => new _LeaderboardData(d.BaseData)).ToList(); }
        }

        /// <summary>One board row; other fields (e.g. wins, losses) are read with the GSData getters.</summary>
        public class _LeaderboardData : GSData
        {
            public _LeaderboardData(IDictionary<string, object> data) : base(data) { }
            public string UserName { get { return GetString("userName"); } }
            public long? Rank { get { return GetLong("rank"); } }
        }
    }

    public class FindMatchResponse : GSTypedResponse
    {
        public FindMatchResponse(GSData data) : base(data) { }

        public List<_Player> Opponents
        {
            get { return (BaseData.GetGSDataList("opponents") ?? new List<GSData>()).Select(d => new _Player(d)).ToList(); }
        }

        public class _Player
        {
            readonly GSData data;
            public _Player(GSData data) { this.data = data; }
            public string Id { get { return data.GetString("id"); } }
            public int? PeerId { get { return data.GetInt("peerId"); } }
        }
    }
}
