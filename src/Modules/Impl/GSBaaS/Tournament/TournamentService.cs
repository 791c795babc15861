/*
 * Wraps GameSparks log-event and leaderboard requests for tournaments and hands results to the
 * rest of the game through injected signals. The list queries build a fresh list per call, fill it
 * from the response's script data and dispatch it even on error, so listeners then get an empty
 * list. Claiming a reward is a chain: ClaimTournamentReward looks up the player's leaderboard rank
 * and passes it to Claim, and either step falls back to refreshing the registered-tournament list
 * on error. RequestTournamentMatch overwrites the shared injected Opponent with the matched deck
 * before signaling.
 */
using GameSparks.Api.Requests;
using GameSparks.Core;
using Welravia.Modules.Tournament;
using WelraVia.JB;
using WelraVia.JB.Collection;
using Newtonsoft.Json;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;
using Welravia.Modules.Tournament.Signals;
using System;

namespace Welravia.Modules.Impl.GSBaaS.Tournament
{
    /// <summary>
    /// The constructor does nothing, and every collaborator arrives through property injection. The
    /// properties stay null until the container has filled them, so no method works on an instance
    /// built by hand.
    /// </summary>
    public class TournamentService : IBaasTournamentService
    {

        /// <summary>
        /// Gets a list of live tournaments
        /// </summary>
        private List<TournamentDetails> TournamentList;

        /// <summary>
        /// Constructor
        /// </summary>
        public TournamentService()
        {
        }

        /// <summary>
        /// Gets or sets the player registered tournament list response received.
        /// </summary>
        /// <value>The player registered tournament list response received.</value>
        [Inject]
        public PlayerRegisteredTournamentListResponseObtainedSignal PlayerRegisteredTournamentListResponseObtainedSignal { get; set; }

        /// <summary>
        /// Gets or sets the registrable tournament list response received.
        /// </summary>
        /// <value>The registrable tournament list response received.</value>
        [Inject]
        public RegistrableTournamentListResponseObtainedSignal RegistrableTournamentListResponseObtainedSignal { get; set; }

        /// <summary>
        /// Gets or sets the tournament reward claim response.
        /// </summary>
        /// <value>The tournament reward claim response.</value>
        [Inject]
        public TournamentRewardClaimResponseObtainedSignal TournamentRewardClaimResponseObtainedSignal { get; set; }

        /// <summary>
        /// Gets or sets the play tournament response.
        /// </summary>
        /// <value>The play tournament response.</value>
        [Inject]
        public PlayTournamentResponseObtainedSignal PlayTournamentResponseObtainedSignal { get; set; }


        /// <summary>
        /// Gets or sets the spell collection.
        /// </summary>
        /// <value>The spell collection.</value>
        [Inject]
        public ISpellCollection SpellCollection { get; set; }

        /// <summary>
        /// Gets or sets the opponent.
        /// </summary>
        /// <value>The opponent.</value>
        [Inject]
        public IOpponent Opponent { get; set; }

        /// <summary>
        /// Gets or sets the player.
        /// </summary>
        /// <value>The player.</value>
        [Inject]
        public IPlayer Player { get; set; }

        /// <summary>
        /// Gets or sets the set BaaS i ds signal.
        /// </summary>
        /// <value>The set BaaS i ds signal.</value>
        [Inject]
        public SetBaasIDsSignal SetBaasIDsSignal { get; set; }

        /// <summary>
        /// Gets Active Tournaments
        /// </summary>
        public void GetActiveTournaments()
        {
            // Only an error response has an effect here, where it is logged; a successful response
            // is not read and dispatches nothing.
            new LogEventRequest()
                .SetEventKey("available_tournament")
                .Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        Debug.Log("response has errors:" + response.Errors.JSON);
                    }
                    else
                    {

                    }
                });
        }

        /// <summary>
        /// Gets the player registrable tournaments.
        /// </summary>
        public void GetRegistrableTournaments()
        {
            // Created per call and captured by the callback, so each request dispatches its own
            // list.
            List<TournamentDetails> registrableTournaments = new List<TournamentDetails>();

            new LogEventRequest()
                .SetEventKey("registrable_tournament")
                .Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        Debug.Log("response has errors:" + response.Errors.JSON);
                    }
                    else
                    {
                        // Each entry must carry every key read below. GetLong and GetInt give
                        // nullable values, and .Value throws if a number is missing, ending the
                        // callback before the dispatch.
                        foreach (GSData data in response.ScriptData.GetGSDataList("registrableTournamentsList"))
                        {
                            // The fourth argument here is the time left for registration.
                            // GetPlayerTournaments passes the time left until the tournament
                            // starts in the same position.
                            registrableTournaments.Add
                                (new TournamentDetails
                                    (
                                        data.GetString("name"),
                                        data.GetString("tID"),
                                        data.GetLong("timeLeftForTournamentEnd").Value,
                                        data.GetLong("timeLeftForRegistration").Value,
                                        data.GetInt("rewardValue").Value,
                                        data.GetInt("fee").Value,
                                        data.GetString("rewardType"),
                                        data.GetString("feeType")
                                    )
                                );
                        }
                    }
                    // Runs after both branches, so an error response yields an empty list rather
                    // than no signal.
                    RegistrableTournamentListResponseObtainedSignal.Dispatch(registrableTournaments);
                });
        }

        /// <summary>
        /// Gets the player tournaments.
        /// </summary>
        public void GetPlayerTournaments()
        {
            // Same pattern as the registrable list, but read from the "activeTournamentsList" key.
            List<TournamentDetails> registeredTournaments = new List<TournamentDetails>();
            new LogEventRequest()
                .SetEventKey("player_active_tournaments")
                .Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        Debug.Log("response has errors:" + response.Errors.JSON);
                    }
                    else
                    {
                        foreach (GSData data in response.ScriptData.GetGSDataList("activeTournamentsList"))
                        {
                            registeredTournaments.Add
                                (new TournamentDetails
                                    (
                                        data.GetString("name"),
                                        data.GetString("tID"),
                                        data.GetLong("timeLeftForTournamentEnd").Value,
                                        data.GetLong("timeLeftForTournamentStart").Value,
                                        data.GetInt("rewardValue").Value,
                                        data.GetInt("fee").Value,
                                        data.GetString("rewardType"),
                                        data.GetString("feeType")
                                    )
                                );
                        }

                    }
                    // Dispatched even after an error, when the list is still empty.
                    PlayerRegisteredTournamentListResponseObtainedSignal.Dispatch(registeredTournaments);
                });
        }

        /// <summary>
        /// Registers to tournament.
        /// </summary>
        /// <param name="tournamentID"></param>
        public void RegisterToTournament(string tournamentID)
        {
            // Only errors are logged, and a successful registration sends no signal. The
            // tournament lists must be requested again to show the change.
            new LogEventRequest()
                .SetEventKey("player_tournament_registration")
                .SetEventAttribute("tournament_id", tournamentID)
                .Send((response) =>
                {

                    if (response.HasErrors)
                    {
                        Debug.Log("response has errors:" + response.Errors.JSON);
                    }
                    else
                    {
                    }
                });
        }

        /// <summary>
        /// Posts the match results to baas.
        /// </summary>
        /// <param name="win">boolean value for match result</param>
        /// <param name="tournamentID">tournament id for the match</param>
        /// <param name="matchID">match id for the match</param>
        public void PostMatchResult(bool win, string tournamentID, string matchID)
        {
            // Encodes one match as a wins/losses pair. For example, win=true sends wins=1,
            // losses=0, and win=false sends wins=0, losses=1.
            int wins, loss;
            if (win)
            {
                wins = 1;
                loss = 0;
            }
            else
            {
                loss = 1;
                wins = 0;
            }
            // The outcome is only logged; no signal is dispatched either way.
            new LogEventRequest()
                .SetEventKey("post_tournament_match_result")
                .SetEventAttribute("wins",wins)
                .SetEventAttribute("losses",loss)
                .SetEventAttribute("tournamentId",tournamentID)
                .SetEventAttribute("matchId",matchID)
                .Send((response) =>
                {

                    if (response.HasErrors)
                    {
                        Debug.Log("post tournament match request/response has errors:" + response.Errors.JSON);
                    }
                    else
                    {
                        Debug.Log("post tournament match request sucess");
                    }
                });
        }



        /// <summary>
        /// To Claim tournament reward
        /// </summary>
        /// <param name="tournamentID">tournament id</param>
        public void ClaimTournamentReward(string tournamentID)
        {
            int rank;

            // The short code is built from the tournament id, so "T1" gives
            // "leaderboard.tournamentId.T1". The same key reads the entry back from BaseData
            // below, and GetLeaderboardCommand builds it the same way.
            List<string> leaderboards = new List<string>();
            leaderboards.Add("leaderboard.tournamentId." + tournamentID);
            GetLeaderboardEntriesRequest request = new GetLeaderboardEntriesRequest();
            // SetPlayer narrows the lookup to the current player's entry, using Player.ID.
            request.SetLeaderboards(leaderboards).SetPlayer(Player.ID);
            request
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        // The response stores each requested leaderboard under its short code, and
                        // the cast expects a GSData object there.
                        GSData data = (GSData)response.BaseData.GetObject("leaderboard.tournamentId." + tournamentID);
                        // If the entry is absent (a null cast) or has no rank, the resulting
                        // exception is caught and rank 50 is claimed instead.
                        try
                        {
                            rank = data.GetInt("rank").Value;
                            Claim(rank, tournamentID);
                        }
                        catch (Exception)
                        {
                            Claim(50, tournamentID);
                        }
                    }
                    else
                    {
                        Debug.Log("Get Player Score Leaderboard: FAIL with error " + response.Errors.JSON);
                        // A failed lookup claims nothing; instead the registered-tournament list
                        // is fetched again for that signal's listeners.
                        GetPlayerTournaments();

                    }
                });
        }
        /// <summary>
        /// Claim the reward
        /// </summary>
        /// <param name="rank"> Player Rank in the tournament</param>
        /// <param name="tournamentID">Tournament Id</param>
        public void Claim(int rank, string tournamentID)
        {
            // Assigned only in the success branch of the callback below.
            Reward reward;

            // The rank travels as an event attribute, and the reward comes back in the response's
            // script data rather than from any local calculation.
            new LogEventRequest()
                    .SetEventKey("claim_tournament_reward")
                    .SetEventAttribute("tournamentID", tournamentID)
                    .SetEventAttribute("rank", rank)
                    .Send((response) =>
                    {
                        if (response.HasErrors)
                        {
                            Debug.Log("response has errors:" + response.Errors.JSON);
                            // On error the registered list is refreshed instead, so
                            // TournamentRewardClaimResponseObtainedSignal is not dispatched.
                            GetPlayerTournaments();
                        }
                        else
                        {
                            // hasReward and rewardValue are read with .Value, so a success
                            // response without them throws before the dispatch.
                            reward = new Reward(response.ScriptData.GetBoolean("hasReward").Value, response.ScriptData.GetString("rewardType"), response.ScriptData.GetInt("rewardValue").Value, response.ScriptData.GetString("rewardMessage"));
                            TournamentRewardClaimResponseObtainedSignal.Dispatch(reward);
                        }
                    });
        }
		
        /// <summary>
        /// Request tournament match
        /// </summary>
        /// <param name="tournamentID"> Tournament id</param>
        public void RequestTournamentMatch(string tournamentID)
        {
            // Sends the current player's id along with the tournament id.
            new LogEventRequest()
                .SetEventKey("match_request")
                .SetEventAttribute("tID", tournamentID)
                .SetEventAttribute("playerID", Player.ID)
                .Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        Debug.Log(response.JSONString);
                        // On error the Opponent is passed as it was, with false and the error JSON
                        // as the message.
                        PlayTournamentResponseObtainedSignal.Dispatch(Opponent, false, response.Errors.JSON);
                    }
                    else
                    {
                        // Opponent is a shared injected object, so any successful response, even
                        // one with no player available, wipes the previous opponent data. Only
                        // Characters and Spells are refilled below.
                        Opponent.Characters.Clear();
                        Opponent.CharacterNames.Clear();

                        Opponent.SpellNames.Clear();
                        Opponent.Spells.Clear();

						Debug.Log(response.ScriptData.GetObject ("Result"));

						// The message is read before branching, so both outcomes pass it to
						// listeners.
						string message = response.ScriptData.GetGSData("Result").GetString ("Message");
						if (response.ScriptData.GetGSData ("Result")
                            .GetBoolean ("playerAvailable").Value) {

							Debug.Log ("player available");
							// Each card's JSON is deserialized into a Character, and spells are
							// resolved by name through SpellCollection.
							List<GSData> characters = response.ScriptData.GetGSData ("Result")
								.GetGSDataList ("Cards");
							foreach (GSData character in characters) {
								Opponent.Characters.Add (Newtonsoft.Json.JsonConvert
									.DeserializeObject<WelraVia.JB.Character> (character.JSON));
								Debug.Log (character.JSON);
							}

							List<string> spells = response.ScriptData.GetGSData ("Result")
								.GetStringList ("Spells");
							foreach (string spell in spells) {
								Opponent.Spells.Add (SpellCollection.GetSpell (spell));
							}
							// The play response is dispatched before the IDs below are published
							// through SetBaasIDsSignal.
							PlayTournamentResponseObtainedSignal.Dispatch (Opponent, true, message);
							// These keys must match what SetBaasIDsSignal listeners look up;
							// OpponentID is always sent empty from here.
							Dictionary<string, string> IDs = new Dictionary<string, string> ();
							IDs.Add ("OpponentName", response.ScriptData.GetGSData ("Result").GetString ("opponentPlayerName"));
							IDs.Add ("matchID", response.ScriptData.GetGSData ("Result").GetString ("mId"));
							IDs.Add ("TournamentID", tournamentID);
							IDs.Add ("OpponentID", string.Empty);
							SetBaasIDsSignal.Dispatch (IDs);
						} else {
							Debug.Log (response.ScriptData.GetGSData ("Result")
								.GetBoolean ("playerAvailable").Value);
							Debug.Log ("player not available");
							// With no player available, Opponent stays emptied by the clears
							// above, and false is reported with the server message.
							PlayTournamentResponseObtainedSignal.Dispatch (Opponent, false, message);

						}
                    }

                });
        }
    }
}
