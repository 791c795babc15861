/*
 * Runs a GameSparks real-time match and mirrors game events between the local game and one
 * opponent. Outgoing actions are written into RTData with the local PlayerGSID under key 1.
 * OnPacket accepts incoming packets only when key 1 matches OpponentGSID, then routes them by op
 * code to spawn, spell and damage handlers that dispatch the game's signals. Readiness runs in
 * order: OnReady records the opponent, a coroutine waits for OpponentDeckLoaded before calling
 * SendStartGameRequest, and a GameStarted packet sets IsReady after a fixed delay.
 * OnPlayerDisconnect clears the opponent state and ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.RT;
using WelraVia.JB.Collection;
using WelraVia.JB.Game;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB
{
    /// <summary>
    /// Bound across contexts, so every context that injects IMultiplayerService shares this one
    /// instance and its match state.
    /// </summary>
    [Implements(typeof(IMultiplayerService), InjectionBindingScope.CROSS_CONTEXT)]
    public class MultiplayerService : IMultiplayerService 
    {
        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        [Inject]
        public ISpellCollection SpellCollection { get; set; }

        [Inject]
        public DeploySpellSignal DeploySpellSignal { get; set; }

        [Inject]
        public SpawnCharacterSignal SpawnCharacterSignal { get; set; }

        [Inject]
        public HurtCharacterSignal HurtCharacterSignal { get; set; }

        [Inject]
        public EndGameSignal EndGameSignal { get; set; }

        [Inject]
        public IOpponent Opponent { get; set; }

        /// <summary>
        /// These five signals are created in PostConstruct rather than the constructor, so they are
        /// null until injection has finished.
        /// </summary>
        public Signal<Transform[]> SetOpponentSpawnPointsSignal { get; set; }

        public Signal<List<Character>> InitializeOpponentCharactersSignal { get; set; }

        public Signal<string, GameLane> CharacterSpawnedSignal { get; set; }

        public Signal<string> CastSpellSignal { get; set; }

        public Signal OpponentDeckIsLoadedSignal { get; set; }

        public bool IsMultiplayerMatch { get; private set; }

        public bool IsAuthenticated { get; private set; }

        public bool IsReady { get; private set; }

        /// <summary>
        /// Set by the one-time OpponentDeckIsLoadedSignal listener and polled by
        /// WaitForOpponentDeckLoading.
        /// </summary>
        public bool OpponentDeckLoaded { get; set; }

        /// <summary>
        /// Filled from a successful authentication response and written as key 1 of every outgoing
        /// packet.
        /// </summary>
        private string PlayerGSID = string.Empty;

        /// <summary>
        /// Set in OnReady. OnPacket drops any packet whose key 1 differs from it.
        /// </summary>
        private string OpponentGSID = string.Empty;

        private int OpponentPeerID = -1;

        private Transform[] opponentSpawnPositions;

        private float WaitSecondsBeforeMatchStart = 3f;

        public int PlayerSkill = 100;

        public string MatchShortCode = "multiplayer_match";

        private static System.Action<FindMatchResponse> ui;

        [PostConstruct]
        public void PostConstruct()
        {
            InitializeOpponentCharactersSignal = new Signal<List<Character>>();
            CharacterSpawnedSignal = new Signal<string, GameLane>();
            SetOpponentSpawnPointsSignal = new Signal<Transform[]>();
            CastSpellSignal = new Signal<string>();
            OpponentDeckIsLoadedSignal = new Signal();

            // -1 marks that no opponent peer is connected; OnReady and OnPlayerDisconnect both
            // compare against it.
            OpponentPeerID = -1;
            IsMultiplayerMatch = false;
            IsAuthenticated = false;
            IsReady = false;

            // AddOnce detaches each listener after its first dispatch. Only the first spawn-point
            // array is kept, and the deck flag is set once; later dispatches reach no handler
            // here.
            SetOpponentSpawnPointsSignal.AddOnce(SetOpponentSpawnPoints);
            OpponentDeckIsLoadedSignal.AddOnce(() => OpponentDeckLoaded = true);
        }

        public void SetOpponentSpawnPoints(Transform[] opponentSpawnPoints)
        {
            opponentSpawnPositions = opponentSpawnPoints;
        }

        /// <summary>
        /// IsMultiplayerMatch turns true at once. The coroutine only waits for GS.Available and
        /// then ends with no further step.
        /// </summary>
        public void SetMultiplayerMatch()
        {
            IsMultiplayerMatch = true;
            RoutineRunner.StartRoutine(WaitForGameSparks());
        }

        IEnumerator WaitForGameSparks()
        {
            // Checked at the end of every frame, with no time limit.
            while(!GS.Available)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        private void AuthenticateDevice()
        {
            string username = "<USERNAME>";
            string password = "<PASSWORD>";
            new AuthenticationRequest()
                .SetUserName(username)
                .SetPassword(password)
                .Send((response) => {
                    // On errors, IsAuthenticated stays false and PlayerGSID keeps its previous
                    // value.
                    if (response.HasErrors)
                    {
                    }
                    else
                    {
                        IsAuthenticated = true;
                        PlayerGSID = response.UserId;
                    }
                });
        }

        /// <summary>
        /// Characters go out through InitializeOpponentCharactersSignal for its listeners, while
        /// spells are assigned directly to the injected Opponent.
        /// </summary>
        public void LoadMultiplayerOpponent(List<Character> characterCollection, List<Spell> spellCollection)
        {
            InitializeOpponentCharactersSignal.Dispatch(characterCollection);
            Opponent.Spells = spellCollection;
        }

        private void AddMessageListener()
        {
            Debug.Log("-> Searching for a match...");
            // Matchmaking uses MatchShortCode and PlayerSkill. The method then subscribes the
            // three Send methods to local signals, so local spawns, hurts and casts are written
            // out for the match.
            new FindMatchRequest().SetMatchShortCode(MatchShortCode).SetSkill(PlayerSkill)
            .Send((response) => {
                if (!response.HasErrors)
                {
                }
            });

            CharacterSpawnedSignal.AddListener(SendSpawnNPCRequest);
            HurtCharacterSignal.AddListener(SendNPCGetHurt);
            CastSpellSignal.AddListener(SendCastSpellRequest);
        }

        private void OnPlayerConnect(int peerId)
        {
            // Overwrites any recorded peer. If this runs before OnReady, OnReady finds
            // OpponentPeerID already set and logs the not-ready error instead of starting the deck
            // wait.
            OpponentPeerID = peerId;
            Debug.LogError("-> Player " + peerId + " connected.");
        }

        private void OnPlayerDisconnect(int peerId)
        {
            // Other peers' disconnects are ignored. Only the recorded opponent resets the peer and
            // IsReady and dispatches EndGameType.Won.
            if(peerId == OpponentPeerID)
            {
                Debug.LogError("-> Player " + peerId + " disconnected.");
                OpponentPeerID = -1;
                IsReady = false;
                EndGameSignal.Dispatch(EndGameType.Won);
            }
        }

        private void OnReady(bool ready, int peerId, string opponentGSID)
        {
            // Accepts a ready report only while no opponent is recorded. A not-ready report, or
            // one arriving after an opponent is set, goes to the error log with state unchanged.
            if(ready && OpponentPeerID == -1)
            {
                OpponentPeerID = peerId;
                OpponentGSID = opponentGSID;
                Debug.Log("-> Muliplayer match found with an opponent (" + OpponentGSID + ")");
                RoutineRunner.StartRoutine(WaitForOpponentDeckLoading());
            }
            else
            {
                Debug.LogError("Game is not ready for some reason!");
            }

        }

        IEnumerator WaitForOpponentDeckLoading()
        {
            // Polled every frame. SendStartGameRequest runs only after the flag is set, so the
            // routine keeps waiting if it never is.
            while(!OpponentDeckLoaded)
            {
                yield return null;
            }
            SendStartGameRequest();
        }

        IEnumerator WaitBeforeMatchStart(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            IsReady = true;
        }

        private void OnPacket(RTPacket rtPacket)
        {
            // Packets from anyone but the recorded opponent are dropped before the op code is
            // read. GameEnded and unknown op codes do nothing.
            if(rtPacket.Data.GetString(1) == OpponentGSID)
            {
                switch (rtPacket.OpCode)
                {
                    case Const.ServerResponseType.GameStarted:
                        {
                            Debug.Log("Multiplayer match good to go -> Start in " + WaitSecondsBeforeMatchStart + "sec!");
                            // With the default of 3 seconds, IsReady turns true three seconds
                            // after this packet is handled.
                            RoutineRunner.StartRoutine(WaitBeforeMatchStart(WaitSecondsBeforeMatchStart));
                            break;
                        }
                    case Const.ServerResponseType.GameEnded:
                        { 
                            break;
                        }
                    case Const.ServerResponseType.NPCSpawned:
                        {
                            SpawnIngameCharacter(rtPacket.Data);
                            break;
                        }
                    case Const.ServerResponseType.SpellCasted:
                        {
                            DeployIngameSpell(rtPacket.Data);
                            break;
                        }
                    case Const.ServerResponseType.NPCHurt:
                        {
                            HurtNPC(rtPacket.Data);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        public void SendStartGameRequest()
        {
            // Key 1 carries PlayerGSID, the same key the receiving side checks in OnPacket. The
            // RTData is disposed when the using block ends.
            using (RTData rtData = RTData.Get())
            {
                rtData.SetString(1, PlayerGSID);
            }
        }

        public void SendSpawnNPCRequest(string characterName, GameLane gameLane)
        {
            using (RTData rtData = RTData.Get())
            {
                // Key 1 is the sender id, key 2 the character name and key 3 the lane as an int,
                // the same keys SpawnIngameCharacter reads.
                rtData.SetString(1, PlayerGSID)
                .SetString(2, characterName)
                .SetInt(3, (int)gameLane);
            }
        }

        public void SendCastSpellRequest(string spellName)
        {
            using (RTData rtData = RTData.Get())
            {
                rtData.SetString(1, PlayerGSID)
                .SetString(2, spellName);
            }

        }

        public void SendNPCGetHurt(string defendingNPCName, int damageAmount)
        {
            using (RTData rtData = RTData.Get())
            {
                // Key 2 is the defending character's name and key 3 the damage, in the layout
                // HurtNPC reads.
                rtData.SetString(1, PlayerGSID)
                .SetString(2, defendingNPCName)
                .SetInt(3, damageAmount);
            }
        }

        void SpawnIngameCharacter(RTData data)
        {
            string characterName = data.GetString(2);
            int? gameLane = data.GetInt(3);
            // A missing name, a missing lane or an int that is not a defined GameLane value is
            // logged and dropped before any spawn point is indexed.
            if (string.IsNullOrEmpty(characterName) || !gameLane.HasValue || !System.Enum.IsDefined(typeof(GameLane), gameLane.Value))
            {
                Debug.LogError("Spawn packet with invalid character or lane ignored.");
                return;
            }
            Transform spawn;
            // Lane one maps to spawn point 0 and every other lane to spawn point 1; this
            // needs SetOpponentSpawnPoints to have supplied at least two entries.
            if(gameLane == (int)GameLane.LaneOne)
            {
                spawn = opponentSpawnPositions[0];
            }
            else
            {
                spawn = opponentSpawnPositions[1];
            }

            SpawnCharacterSignal.Dispatch(characterName, (int)gameLane, false);
        }

        void HurtNPC(RTData data)
        {
            string damagedNPCName = data.GetString(2);
            CharacterView damagedCharacter = null;
            // The hero is checked first. The PlayerCharacters loop does not break, so if names
            // repeat, the last matching view is the one hurt.
            if (InGameCharacters.PlayerHero.name == damagedNPCName)
                damagedCharacter = InGameCharacters.PlayerHero;
            else
            {
                foreach(CharacterView characterView in InGameCharacters.PlayerCharacters)
                {
                    if (characterView.name == damagedNPCName)
                        damagedCharacter = characterView;
                }
            }

            if(damagedCharacter == null)
            {
                Debug.LogError("Character with name "+ damagedNPCName + " to hurt not found.");
            }
            else
            {
                int? damageValue = data.GetInt(3);
                // Zero damage passes. Absent or negative values are logged and ignored.
                if (!damageValue.HasValue || damageValue.Value < 0)
                {
                    Debug.LogError("Invalid damage value for character " + damagedNPCName + " ignored.");
                    return;
                }
                damagedCharacter.HurtSignal.Dispatch(damageValue.Value);
            }
        }

        void DeployIngameSpell(RTData data)
        {
            string spellName = data.GetString(2);
            if (string.IsNullOrEmpty(spellName))
            {
                Debug.LogError("Spell packet without spell name ignored.");
                return;
            }
            // Resolved against the injected SpellCollection. Unknown names are logged and nothing
            // is deployed.
            Spell spell = SpellCollection.GetSpell(spellName);
            if (spell == null)
            {
                Debug.LogError("Spell with name " + spellName + " to deploy not found.");
                return;
            }
            SpellVO spellVo = new SpellVO(spell, false);
            DeploySpellSignal.Dispatch(spellVo);
        }
    }
}
