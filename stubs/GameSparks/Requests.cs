// Stand-in for the GameSparks SDK request builders (GameSparks.Api.Requests) that the game sends.
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        public RegistrationRequest() : base("RegistrationRequest", d => new RegistrationResponse(d)) { }
        public RegistrationRequest SetUserName(string userName) { return Set("userName", userName); }
        public RegistrationRequest SetDisplayName(string displayName) { return Set("displayName", displayName); }
        public RegistrationRequest SetPassword(string password) { return Set("password", password); }
    }

    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        public AuthenticationRequest() : base("AuthenticationRequest", d => new AuthenticationResponse(d)) { }
        public AuthenticationRequest SetUserName(string userName) { return Set("userName", userName); }
        public AuthenticationRequest SetPassword(string password) { return Set("password", password); }
    }

    public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
    {
        public FacebookConnectRequest() : base("FacebookConnectRequest", d => new AuthenticationResponse(d)) { }
        public FacebookConnectRequest SetAccessToken(string accessToken) { return Set("accessToken", accessToken); }
    }

    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest() : base("LogEventRequest", d => new LogEventResponse(d)) { }
        public LogEventRequest SetEventKey(string eventKey) { return Set("eventKey", eventKey); }
        public LogEventRequest SetEventAttribute(string name, string value) { return Attribute(name, value); }
        public LogEventRequest SetEventAttribute(string name, long value) { return Attribute(name, value); }

        LogEventRequest Attribute(string name, object value)
        {
            if (!request.ContainsKey("attributes")) request["attributes"] = new Dictionary<string, object>();
            ((Dictionary<string, object>)request["attributes"])[name] = value;
            return this;
        }
    }

    public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
    {
        public LeaderboardDataRequest() : base("LeaderboardDataRequest", d => new LeaderboardDataResponse(d)) { }
        public LeaderboardDataRequest SetLeaderboardShortCode(string shortCode) { return Set("leaderboardShortCode", shortCode); }
        public LeaderboardDataRequest SetEntryCount(long entryCount) { return Set("entryCount", entryCount); }
    }

    public class GetLeaderboardEntriesRequest : GSTypedRequest<GetLeaderboardEntriesRequest, GetLeaderboardEntriesResponse>
    {
        public GetLeaderboardEntriesRequest() : base("GetLeaderboardEntriesRequest", d => new GetLeaderboardEntriesResponse(d)) { }
        public GetLeaderboardEntriesRequest SetLeaderboards(List<string> leaderboards) { return Set("leaderboards", leaderboards.Cast<object>().ToList()); }
        public GetLeaderboardEntriesRequest SetPlayer(string player) { return Set("player", player); }
    }

    public class FindMatchRequest : GSTypedRequest<FindMatchRequest, FindMatchResponse>
    {
        public FindMatchRequest() : base("FindMatchRequest", d => new FindMatchResponse(d)) { }
        public FindMatchRequest SetMatchShortCode(string matchShortCode) { return Set("matchShortCode", matchShortCode); }
        public FindMatchRequest SetSkill(long skill) { return Set("skill", skill); }
    }

    public class PushRegistrationRequest : GSTypedRequest<PushRegistrationRequest, PushRegistrationResponse>
    {
        public PushRegistrationRequest() : base("PushRegistrationRequest", d => new PushRegistrationResponse(d)) { }
        public PushRegistrationRequest SetPushId(string pushId) { return Set("pushId", pushId); }
    }
}
