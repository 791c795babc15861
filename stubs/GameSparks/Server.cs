// Stand-in for the GameSparks back end and its Cloud Code, in-process: answers each request on the next engine frame from what earlier requests stored (accounts, registrations, posted results, decks, push IDs, reports; each report and upload is printed as one line) and from server.json (tournaments, the match bot, the daily-bonus wheel). Its clock is game time since the first request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameSparks.Core
{
    internal static class GSServer
    {
        // ---------------- frames ----------------
        class Pending { public int frame; public Action action; }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                clock += Time.unscaledDeltaTime;
                int frame = Time.frameCount;
                List<Pending> due = queue.Where(p => p.frame != frame).ToList();
                queue.RemoveAll(due.Contains);
                foreach (Pending p in due)
                {
                    try { p.action(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        static readonly List<Pending> queue = new List<Pending>();
        static Runner runner;
        static double clock;
        internal static int Generation;

        /// <summary>Runs the action during the first frame after this one.</summary>
        internal static void Enqueue(Action action)
        {
            queue.Add(new Pending { frame = Time.frameCount, action = action });
            if (runner == null)
            {
                GameObject go = new GameObject("GameSparks");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
        }

        // ---------------- state ----------------
        class Account { public string Id, UserName, Password, DisplayName; }
        class Result { public string TournamentId, PlayerId; public long Wins, Losses; }
        class Match { public string TournamentId, PlayerId; public bool Posted; }
        class Instance { public GSData Config; public long Cycle; public string Id; public double RegistrationEnd, Start, End; }

        static readonly Account guest = new Account { Id = "guest", DisplayName = "Guest" };
        /// <summary>
        /// Accounts and all other state live only in this process's memory and are cleared by
        /// Reset, whereas the real service keeps them on its servers.
        /// </summary>
        static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static Account current;
        static readonly Dictionary<string, List<string>> registrations = new Dictionary<string, List<string>>();
        static readonly Dictionary<string, Match> matches = new Dictionary<string, Match>();
        static readonly List<Result> results = new List<Result>();
        static readonly HashSet<string> claims = new HashSet<string>();
        static readonly Dictionary<string, GSData> decks = new Dictionary<string, GSData>();
        static readonly Dictionary<string, GSData> collections = new Dictionary<string, GSData>();
        static readonly Dictionary<string, string> pushIds = new Dictionary<string, string>();
        static readonly List<KeyValuePair<string, GSData>> reports = new List<KeyValuePair<string, GSData>>();
        static int counter;
        static GSData config;
        /// <summary>The answer to the latest FindMatchRequest (its match is the one RTSession.Opponent joins).</summary>
        internal static GSData LatestMatch;

        static readonly string[] reportKeys = { "GSStore", "CoinSink", "resource_count", "iap_details", "shop_purchase", "offerwall_details", "push_notification_received", "daily_bonus_received" };

        internal static void Reset()
        {
            queue.Clear();
            clock = 0;
            Generation++;
            accounts.Clear();
            current = null;
            registrations.Clear();
            matches.Clear();
            results.Clear();
            claims.Clear();
            decks.Clear();
            collections.Clear();
            pushIds.Clear();
            reports.Clear();
            counter = 0;
            LatestMatch = null;
        }

        /// <summary>
        /// Requests sent before registering or authenticating act for one shared guest account
        /// here, whereas the real service refuses most requests until the player has authenticated.
        /// </summary>
        static Account Player { get { return current ?? guest; } }

        static string NameOf(string playerId) { return (accounts.Values.FirstOrDefault(a => a.Id == playerId) ?? guest).DisplayName; }

        static string NewId(string prefix) { return prefix + "-" + (++counter); }

        static GSData Config
        {
            get
            {
                if (config == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "GameSparks", "server.json");
                    if (!File.Exists(path)) path = Path.Combine(Path.GetDirectoryName(typeof(GSServer).Assembly.Location), "GameSparks", "server.json");
                    config = new GSData((IDictionary<string, object>)Plain(JToken.Parse(File.ReadAllText(path))));
                }
                return config;
            }
        }

        static object Plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JTokenType.Array: return token.Select(Plain).ToList();
                default: return ((JValue)token).Value;
            }
        }

        /// <summary>A deep copy, so that answers never share objects with the server's state.</summary>
        internal static Dictionary<string, object> Copy(IDictionary<string, object> map) { return (Dictionary<string, object>)CopyValue(map); }

        static object CopyValue(object value)
        {
            IDictionary<string, object> map = value as IDictionary<string, object>;
            if (map != null) return map.ToDictionary(p => p.Key, p => CopyValue(p.Value));
            System.Collections.IEnumerable list = value as System.Collections.IEnumerable;
            if (list != null && !(value is string)) return list.Cast<object>().Select(CopyValue).ToList();
            return value is int ? (long)(int)value : value;
        }

        static GSData Error(string field, string code)
        {
            return new GSData(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { field, code } } } });
        }

        static GSData Answer(Dictionary<string, object> data) { return new GSData(data); }

        static GSData Script(Dictionary<string, object> scriptData) { return Answer(new Dictionary<string, object> { { "scriptData", scriptData } }); }

        // ---------------- requests ----------------
        internal static GSData Handle(string requestType, GSData request)
        {
            switch (requestType)
            {
                case "RegistrationRequest": return Register(request);
                case "AuthenticationRequest": return Authenticate(request);
                // Every Facebook sign-in fails here, whatever the token, whereas the real service
                // signs the player in when given a valid Facebook access token.
                case "FacebookConnectRequest": return Error("accessToken", "NOTAUTHENTICATED");
                case "LogEventRequest": return LogEvent(request.GetString("eventKey"), request.GetGSData("attributes") ?? new GSData());
                case "LeaderboardDataRequest": return LeaderboardData(request);
                case "GetLeaderboardEntriesRequest": return LeaderboardEntries(request);
                case "FindMatchRequest": return FindMatch(request);
                case "PushRegistrationRequest": return PushRegistration(request);
            }
            return Error("request", "UNKNOWN");
        }

        static GSData Register(GSData request)
        {
            string userName = request.GetString("userName"), password = request.GetString("password");
            if (string.IsNullOrEmpty(userName)) return Error("USERNAME", "REQUIRED");
            if (string.IsNullOrEmpty(password)) return Error("PASSWORD", "REQUIRED");
            if (accounts.ContainsKey(userName)) return Error("USERNAME", "TAKEN");
            string displayName = request.GetString("displayName");
            current = new Account { Id = NewId("player"), UserName = userName, Password = password, DisplayName = string.IsNullOrEmpty(displayName) ? userName : displayName };
            accounts[userName] = current;
            return Answer(new Dictionary<string, object> { { "userId", current.Id }, { "displayName", current.DisplayName }, { "newPlayer", true } });
        }

        static GSData Authenticate(GSData request)
        {
            Account account;
            if (!accounts.TryGetValue(request.GetString("userName") ?? "", out account) || account.Password != request.GetString("password"))
                return Error("DETAILS", "UNRECOGNISED");
            current = account;
            return Answer(new Dictionary<string, object> { { "userId", account.Id }, { "displayName", account.DisplayName }, { "newPlayer", false } });
        }

        static GSData PushRegistration(GSData request)
        {
            string pushId = request.GetString("pushId");
            if (string.IsNullOrEmpty(pushId)) return Error("pushId", "REQUIRED");
            pushIds[Player.Id] = pushId;
            return Answer(new Dictionary<string, object> { { "registrationId", NewId("push") } });
        }

        static GSData FindMatch(GSData request)
        {
            GSData match = Config.GetGSData("match");
            if (request.GetString("matchShortCode") != match.GetString("shortCode")) return Error("matchShortCode", "NOT_FOUND");
            GSData bot = match.GetGSData("bot");
            return LatestMatch = Answer(new Dictionary<string, object>
            {
                { "matchId", NewId("match") },
                { "peerId", 1L },
                { "playerId", Player.Id },
                { "opponents", new List<object> { new Dictionary<string, object> { { "id", bot.GetString("id") }, { "displayName", bot.GetString("displayName") }, { "peerId", 2L } } } },
                { "scriptData", new Dictionary<string, object> { { "Opponent", new Dictionary<string, object> { { "Deck", new Dictionary<string, object> {
                    { "Cards", CopyValue(bot.BaseData["cards"]) }, { "Spells", CopyValue(bot.BaseData["spells"]) } } } } } } }
            });
        }

        // ---------------- LogEventRequest, by event key ----------------
        static GSData LogEvent(string eventKey, GSData attributes)
        {
            switch (eventKey)
            {
                case "registrable_tournament": return Script(new Dictionary<string, object> { { "registrableTournamentsList", RegistrableTournaments() } });
                case "available_tournament": return Script(new Dictionary<string, object> { { "availableTournamentsList", CurrentTournaments().Select(Details).ToList<object>() } });
                case "player_active_tournaments": return Script(new Dictionary<string, object> { { "activeTournamentsList", PlayerTournaments() } });
                case "player_tournament_registration": return RegisterToTournament(attributes.GetString("tournament_id"));
                case "match_request": return MatchRequest(attributes.GetString("tID"));
                case "post_tournament_match_result": return PostResult(attributes);
                case "claim_tournament_reward": return Claim(attributes.GetString("tournamentID"));
                case "daily_bonus": return DailyBonus(attributes.GetInt("day") ?? 0);
                case "active_deck": decks[Player.Id] = attributes; return Stored(eventKey, attributes);
                case "active_collection": collections[Player.Id] = attributes; return Stored(eventKey, attributes);
            }
            if (reportKeys.Contains(eventKey))
            {
                reports.Add(new KeyValuePair<string, GSData>(eventKey, attributes));
                return Stored(eventKey, attributes);
            }
            return Error("eventKey", "INVALID");
        }

        /// <summary>Prints what a report or upload stored, as one line (long values cut short).</summary>
        static GSData Stored(string eventKey, GSData attributes)
        {
            string text = attributes.JSON;
            Console.WriteLine("[GameSparks] " + eventKey + " " + (text.Length > 160 ? text.Substring(0, 160) + "..." : text));
            return Script(new Dictionary<string, object>());
        }

        // ---------------- tournaments ----------------
        static Instance MakeInstance(GSData tournament, long cycle)
        {
            double begin = cycle * (double)tournament.GetLong("durationSeconds").Value;
            return new Instance
            {
                Config = tournament,
                Cycle = cycle,
                Id = tournament.GetString("id") + "-" + cycle,
                RegistrationEnd = begin + tournament.GetLong("registrationSeconds").Value,
                Start = begin + tournament.GetLong("startSeconds").Value,
                End = begin + tournament.GetLong("durationSeconds").Value
            };
        }

        static IEnumerable<Instance> CurrentTournaments()
        {
            return Config.GetGSDataList("tournaments").Select(t => MakeInstance(t, (long)Math.Floor(clock / t.GetLong("durationSeconds").Value)));
        }

        /// <summary>The tournament instance with that ID ("quick-0" is the first Quick Cup), or null.</summary>
        static Instance FindTournament(string id)
        {
            int dash = id == null ? -1 : id.LastIndexOf('-');
            long cycle;
            if (dash < 0 || !long.TryParse(id.Substring(dash + 1), out cycle) || cycle < 0) return null;
            GSData tournament = Config.GetGSDataList("tournaments").FirstOrDefault(t => t.GetString("id") == id.Substring(0, dash));
            return tournament == null ? null : MakeInstance(tournament, cycle);
        }

        static long SecondsLeft(double moment) { return (long)Math.Ceiling(moment - clock); }

        static Dictionary<string, object> Details(Instance t)
        {
            return new Dictionary<string, object>
            {
                { "name", t.Config.GetString("name") }, { "tID", t.Id },
                { "timeLeftForTournamentEnd", SecondsLeft(t.End) },
                { "timeLeftForRegistration", SecondsLeft(t.RegistrationEnd) },
                { "timeLeftForTournamentStart", SecondsLeft(t.Start) },
                { "rewardValue", t.Config.GetLong("rewardValue").Value }, { "fee", t.Config.GetLong("fee").Value },
                { "rewardType", t.Config.GetString("rewardType") }, { "feeType", t.Config.GetString("feeType") }
            };
        }

        static List<object> RegistrableTournaments()
        {
            return CurrentTournaments().Where(t => clock < t.RegistrationEnd).Select(Details).ToList<object>();
        }

        static bool IsRegistered(Instance t, string playerId)
        {
            List<string> players;
            return registrations.TryGetValue(t.Id, out players) && players.Contains(playerId);
        }

        /// <summary>Every tournament the player registered for and has not claimed, ended ones included.</summary>
        static List<object> PlayerTournaments()
        {
            return registrations.Where(r => r.Value.Contains(Player.Id) && !claims.Contains(r.Key + "|" + Player.Id))
                .Select(r => (object)Details(FindTournament(r.Key))).ToList();
        }

        static GSData RegisterToTournament(string id)
        {
            Instance t = FindTournament(id);
            if (t == null) return Error("tournament_id", "INVALID");
            if (CurrentTournaments().All(c => c.Id != t.Id) || clock >= t.RegistrationEnd) return Error("tournament_id", "REGISTRATION_CLOSED");
            if (IsRegistered(t, Player.Id)) return Error("tournament_id", "ALREADY_REGISTERED");
            if (!registrations.ContainsKey(t.Id)) registrations[t.Id] = new List<string>();
            registrations[t.Id].Add(Player.Id);
            return Script(new Dictionary<string, object>());
        }

        /// <summary>Pairs the player with another registered player whose deck was uploaded, otherwise with the match bot.</summary>
        static GSData MatchRequest(string id)
        {
            Instance t = FindTournament(id);
            if (t == null) return Error("tID", "INVALID");
            string refusal = !IsRegistered(t, Player.Id) ? "You are not registered for this tournament"
                : clock < t.Start ? "The tournament has not started yet"
                : clock >= t.End ? "The tournament is over" : null;
            Dictionary<string, object> result;
            if (refusal != null)
            {
                result = new Dictionary<string, object> { { "Message", refusal }, { "playerAvailable", false } };
            }
            else
            {
                string opponentId = registrations[t.Id].FirstOrDefault(p => p != Player.Id && decks.ContainsKey(p) && DeckList(decks[p], "Cards").Count > 0);
                GSData bot = Config.GetGSData("match").GetGSData("bot");
                string matchId = NewId("match");
                matches[matchId] = new Match { TournamentId = t.Id, PlayerId = Player.Id };
                result = new Dictionary<string, object>
                {
                    { "Message", "Opponent found" }, { "playerAvailable", true }, { "mId", matchId },
                    { "Cards", opponentId != null ? DeckList(decks[opponentId], "Cards") : CopyValue(bot.BaseData["cards"]) },
                    { "Spells", opponentId != null ? DeckList(decks[opponentId], "Spells") : CopyValue(bot.BaseData["spells"]) },
                    { "opponentPlayerName", opponentId != null ? NameOf(opponentId) : bot.GetString("displayName") }
                };
            }
            return Script(new Dictionary<string, object> { { "Result", result } });
        }

        /// <summary>An uploaded deck attribute is a JSON array (cards as character objects, spells as names).</summary>
        static List<object> DeckList(GSData deck, string key)
        {
            string json = deck.GetString(key);
            return string.IsNullOrEmpty(json) ? new List<object>() : (List<object>)Plain(JToken.Parse(json));
        }

        static GSData PostResult(GSData attributes)
        {
            Match match;
            string tournamentId = attributes.GetString("tournamentId"), matchId = attributes.GetString("matchId");
            if (matchId == null || !matches.TryGetValue(matchId, out match) || match.Posted || match.TournamentId != tournamentId || match.PlayerId != Player.Id)
                return Error("matchId", "INVALID");
            match.Posted = true;
            results.Add(new Result { TournamentId = tournamentId, PlayerId = Player.Id, Wins = attributes.GetLong("wins") ?? 0, Losses = attributes.GetLong("losses") ?? 0 });
            return Script(new Dictionary<string, object>());
        }

        /// <summary>Rows of a tournament's board: most wins first, then fewest losses, then who posted first.</summary>
        static List<Dictionary<string, object>> Board(string tournamentId)
        {
            return results.Where(r => r.TournamentId == tournamentId).GroupBy(r => r.PlayerId)
                .Select(g => new { Player = g.Key, Wins = g.Sum(r => r.Wins), Losses = g.Sum(r => r.Losses) })
                .OrderByDescending(r => r.Wins).ThenBy(r => r.Losses)
                .Select((r, i) => new Dictionary<string, object>
                {
                    { "userId", r.Player }, { "rank", (long)(i + 1) }, { "wins", r.Wins }, { "losses", r.Losses },
                    { "userName", NameOf(r.Player) }
                }).ToList();
        }

        static GSData Claim(string id)
        {
            Instance t = FindTournament(id);
            if (t == null) return Error("tournamentID", "INVALID");
            if (!IsRegistered(t, Player.Id)) return Error("tournamentID", "NOT_REGISTERED");
            if (clock < t.End) return Error("tournamentID", "NOT_OVER");
            if (!claims.Add(t.Id + "|" + Player.Id)) return Error("tournamentID", "ALREADY_CLAIMED");
            Dictionary<string, object> row = Board(t.Id).FirstOrDefault(r => (string)r["userId"] == Player.Id);
            long rank = row == null ? 0 : (long)row["rank"];
            GSData prize = rank == 0 ? null : t.Config.GetGSDataList("prizes").FirstOrDefault(p => rank <= p.GetLong("maxRank").Value);
            string name = t.Config.GetString("name");
            return Script(new Dictionary<string, object>
            {
                { "hasReward", prize != null }, { "rewardType", t.Config.GetString("rewardType") },
                { "rewardValue", prize == null ? 0L : prize.GetLong("rewardValue").Value },
                { "rewardMessage", prize == null ? "No prize in " + name : "Rank " + rank + " in " + name }
            });
        }

        // ---------------- leaderboards ("leaderboard.tournamentId.<tournament>") ----------------
        const string TournamentBoard = "leaderboard.tournamentId.";

        static string BoardTournament(string shortCode)
        {
            return shortCode != null && shortCode.StartsWith(TournamentBoard) && FindTournament(shortCode.Substring(TournamentBoard.Length)) != null
                ? shortCode.Substring(TournamentBoard.Length) : null;
        }

        static GSData LeaderboardData(GSData request)
        {
            string shortCode = request.GetString("leaderboardShortCode"), tournamentId = BoardTournament(shortCode);
            if (tournamentId == null) return Error("leaderboardShortCode", "INVALID");
            int count = request.GetInt("entryCount") ?? 50;
            return Answer(new Dictionary<string, object> { { "leaderboardShortCode", shortCode }, { "data", Board(tournamentId).Take(count).ToList<object>() } });
        }

        static GSData LeaderboardEntries(GSData request)
        {
            string playerId = request.GetString("player") ?? Player.Id;
            Dictionary<string, object> answer = new Dictionary<string, object>();
            foreach (string shortCode in request.GetStringList("leaderboards") ?? new List<string>())
            {
                string tournamentId = BoardTournament(shortCode);
                Dictionary<string, object> row = tournamentId == null ? null : Board(tournamentId).FirstOrDefault(r => (string)r["userId"] == playerId);
                if (row != null) answer[shortCode] = row;
            }
            return Answer(answer);
        }

        // ---------------- daily bonus ----------------
        /// <summary>The bonus and wheel of that day of the streak; a day outside the table is not eligible.</summary>
        static GSData DailyBonus(int day)
        {
            List<GSData> days = Config.GetGSDataList("dailyBonus");
            GSData bonus = day >= 1 && day <= days.Count ? days[day - 1] : null;
            return Script(new Dictionary<string, object>
            {
                { "bonusEligible", bonus != null }, { "day", (long)day },
                { "bonusType", bonus == null ? "" : bonus.GetString("bonusType") },
                { "bonusValue", bonus == null ? 0L : bonus.GetLong("bonusValue").Value },
                { "wheel", bonus == null ? new List<object>() : CopyValue(Config.GetGSData("wheels").BaseData[bonus.GetString("wheel")]) }
            });
        }
    }
}
