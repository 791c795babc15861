using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.RT;
using Welravia.Modules.RT;
using Welravia.Modules.RT.Service;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Game;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welravia.Modules.Impl.GSBaaS.RT
{

    /// <summary>
    /// Finds a real-time match, connects the session, and relays local game signals as packets.
    /// Incoming packets become local signals, with sides swapped to this player's view.
    /// </summary>
    public class RTMultiplayerService : IBaasRTMultiplayerService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RTMultiplayerService()
        {
        }

        /// <summary>
        /// Gets or sets the player.
        /// </summary>
        /// <value>The player.</value>
        [Inject]
        public IPlayer Player { get; set; }

        /// <summary>
        /// Gets or sets the match making response received signal.
        /// </summary>
        /// <value>The match making response received signal.</value>
        [Inject]
        public RTMatchMakingResponseReceivedSignal RTMatchMakingResponseReceivedSignal { get; set; }

        /// <summary>
        /// Gets or sets the opponent.
        /// </summary>
        /// <value>The opponent.</value>
        [Inject]
        public IOpponent Opponent { get; set; }

        /// <summary>
        /// Gets or sets the spell collection.
        /// </summary>
        /// <value>The spell collection.</value>
        [Inject]
        public ISpellCollection SpellCollection { get; set; }

        [Inject]
        public EndGameSignal EndGameSignal { get; set; }

        [Inject]
        public SpawnCharacterSignal SpawnCharacterSignal { get; set; }

        [Inject]
        public HurtCharacterSignal HurtCharacterSignal { get; set; }

        [Inject]
        public DeploySpellSignal DeploySpellSignal { get; set; }

        [Inject]
        public SetNewMultiplayerBattleSignal SetNewMultiplayerBattleSignal { get; set; }

        [Inject]
        public DiedCharacterDetailsSignal DiedCharacterDetailsSignal { get; set; }

        public Signal<Transform[]> SetOpponentSpawnPointsSignal { get; set; }

        public Signal<List<Character>> InitializeOpponentCharactersSignal { get; set; }

        public Signal<string, GameLane> CharacterSpawnedSignal { get; set; }

        public Signal<string> CastSpellSignal { get; set; }

        /// <summary>
        /// The opponent spawn positions.
        /// </summary>
        private Transform[] opponentSpawnPositions;

        /// <summary>
        /// Gets the player GS ID
        /// </summary>
        private string PlayerGSID = string.Empty;

        /// <summary>
        /// Gets the opponent GSID
        /// </summary>
        private string OpponentGSID = string.Empty;

        /// <summary>
        /// The opponent peer I.
        /// </summary>
        private int OpponentPeerID = -1;

        /// <summary>
        /// The wait seconds before match start.
        /// </summary>
        private float WaitSecondsBeforeMatchStart = 3.0f;

        /// <summary>
        /// The real-time session of the current match.
        /// </summary>
        private readonly RTSession RTSession = new RTSession();

        /// <summary>
        /// Gets a value indicating whether this instance is multiplayer match.
        /// </summary>
        /// <value><c>true</c> if this instance is multiplayer match; otherwise, <c>false</c>.</value>
        public bool IsMultiplayerMatch { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is authenticated.
        /// </summary>
        /// <value><c>true</c> if this instance is authenticated; otherwise, <c>false</c>.</value>
        public bool IsAuthenticated { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is ready.
        /// </summary>
        /// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
        public bool IsReady { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the opponent deck is loaded.
        /// </summary>
        public bool OpponentDeckLoaded { get; set; }

        /// <summary>
        /// Gets the signal to indicate that opponent deck is loaded successfully.
        /// </summary>
        public Signal OpponentDeckIsLoadedSignal
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the signal for game end on multiplayer match.
        /// </summary>
        public Signal<bool> GameEndSignal
        {
            get;
            set;
        }

        /// <summary>
        /// Posts the construct.
        /// </summary>
        [PostConstruct]
        public void PostConstruct()
        {
            InitializeOpponentCharactersSignal = new Signal<List<Character>>();
            CharacterSpawnedSignal = new Signal<string, GameLane>();
            SetOpponentSpawnPointsSignal = new Signal<Transform[]>();
            CastSpellSignal = new Signal<string>();
            OpponentDeckIsLoadedSignal = new Signal();
            GameEndSignal = new Signal<bool>();
            OpponentPeerID = -1;
            IsMultiplayerMatch = false;
            IsAuthenticated = false;
            IsReady = false;
            // AddOnce keeps only the first dispatch, and nothing here resets OpponentDeckLoaded to
            // false afterwards.
            SetOpponentSpawnPointsSignal.AddOnce(SetOpponentSpawnPoints);
            OpponentDeckIsLoadedSignal.AddOnce(() => OpponentDeckLoaded = true);

            DiedCharacterDetailsSignal.AddListener(SendDiedCharacterDetails);
            // A match is over once any battle ends, so later battles are not played as this match.
            EndGameSignal.AddListener(type => IsReady = IsMultiplayerMatch = false);
        }

        /// <summary>
        /// Sets the opponent spawn points.
        /// </summary>
        /// <param name="opponentSpawnPoints">Opponent spawn points.</param>
        public void SetOpponentSpawnPoints(Transform[] opponentSpawnPoints)
        {
            opponentSpawnPositions = opponentSpawnPoints;
        }

        /// <summary>
        /// Fetchs the opponent.
        /// </summary>
        public void FetchOpponent()
        {
            // Every request asks for the same match code with a fixed skill of 100.
            new FindMatchRequest()
                .SetMatchShortCode("multiplayer_match")
                .SetSkill(100)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {

                        Debug.Log(response.JSONString);

                        // The previous match's deck is cleared before refilling. The name lists
                        // are only cleared here and are not refilled.
                        Opponent.Characters.Clear();
                        Opponent.CharacterNames.Clear();

                        Opponent.SpellNames.Clear();
                        Opponent.Spells.Clear();

                        foreach (KeyValuePair<string, object> d in response.JSONData)
                        {
                            Debug.Log(d.Key + ":" + d.Value.ToString());
                        }

                        // This expects the script data to carry Opponent.Deck with a Cards list
                        // and a Spells list.
                        List<GSData> characters = response.ScriptData.GetGSData("Opponent").GetGSData("Deck").GetGSDataList("Cards");
                        foreach (GSData character in characters)
                        {
                            Opponent.Characters.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<Character>(character.JSON));
                            Debug.Log(character.JSON);
                        }

                        List<string> spells = response.ScriptData.GetGSData("Opponent").GetGSData("Deck").GetStringList("Spells");
                        foreach (string spell in spells)
                        {
                            Opponent.Spells.Add(SpellCollection.GetSpell(spell));
                        }

                        // The loop keeps the last entry in Opponents. With no opponents, the empty
                        // placeholder's peer id falls back to -1 in OnReady.
                        FindMatchResponse._Player player = new FindMatchResponse._Player(new GSData());
                        foreach (FindMatchResponse._Player p in response.Opponents)
                        {
                            player = p;
                        }
                        RTSession.Connect(response, OnPlayerConnect, OnPlayerDisconnect, (ready) => OnReady(ready, player.PeerId.GetValueOrDefault(-1), player.Id), OnPacket);

                        // Both flags are set as soon as Connect is called, before the session
                        // reports ready.
                        IsReady = true;
                        IsMultiplayerMatch = true;

                        // The outgoing listeners are attached only after this dispatch, so
                        // anything its handlers dispatch synchronously is not sent.
                        RTMatchMakingResponseReceivedSignal.Dispatch();

                        GameEndSignal.AddOnce(SendEndGame);
                        CharacterSpawnedSignal.AddListener(SendSpawnNPCRequest);
                        HurtCharacterSignal.AddListener(SendNPCGetHurt);
                        CastSpellSignal.AddListener(SendCastSpellRequest);         
                    }
                });
        }

        /// <summary>
        /// Any peer that connects is recorded as the opponent. Once this has run, OnReady no longer
        /// records the peer id or OpponentGSID.
        /// </summary>
        private void OnPlayerConnect(int peerId)
        {
            OpponentPeerID = peerId;
            Debug.LogError("-> Player " + peerId + " connected.");
        }


        private void OnPlayerDisconnect(int peerId)
        {
            // Only the recorded opponent's disconnect ends the match, and it counts as a win for
            // this player.
            if (peerId == OpponentPeerID)
            {
                Debug.LogError("-> Player " + peerId + " disconnected.");
                OpponentPeerID = -1;
                IsReady = false;
                EndGameSignal.Dispatch(EndGameType.Won);
            }
        }

        /// <summary>
        /// Raises the ready event.
        /// </summary>
        /// <param name="ready">If set to <c>true</c> ready.</param>
        /// <param name="peerId">Peer identifier.</param>
        private void OnReady(bool ready, int peerId, string opponentGSID)
        {
            // The opponent is recorded only on the first ready while no peer is known. Later ready
            // calls change nothing.
            if (ready && OpponentPeerID == -1)
            {
                OpponentPeerID = peerId;
                OpponentGSID = opponentGSID;
                Debug.Log("-> Muliplayer match found with an opponent (" + OpponentGSID + ")");
            }
            else
            {
                // Wait for other player to get ready.
            }
        }

        /// <summary>
        /// Callback for a new packet.
        /// </summary>
        /// <param name="rtPacket">RT packet.</param>
        private void OnPacket(RTPacket rtPacket)
        {
            // Unlisted opcodes are ignored, and GameStarted has no effect here.
            switch (rtPacket.OpCode)
            {
                case Const.ServerResponseType.GameStarted:
                    {
                        break;
                    }
                case Const.ServerResponseType.GameEnded:
                    {
                        EndGame(rtPacket.Data);
                        break;
                    }
                case Const.ServerResponseType.NPCSpawned:
                    {
                        SpawnIngameCharacter(rtPacket.Data);
                        break;
                    }
                case Const.ServerResponseType.CharacterDied:
                    {
                        RemoveCharacter(rtPacket.Data);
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
                    break;
            }
        }

        /// <summary>
        /// Sends the end game.
        /// </summary>
        private void SendEndGame(bool playerHasWon)
        {
            // The using block disposes the packet data once SendData returns.
            using (RTData data = RTData.Get())
            {
                // Key 1 always carries the sender's id. Key 2 here is the sender's own result: 1
                // for won, 0 for lost.
                int win = playerHasWon ? 1 : 0;
                data.SetString(1, PlayerGSID)
                    .SetInt(2, win);
                RTSession.SendData(Const.ServerEventType.EndGame, data);
            }
        }

        /// <summary>
        /// Sends the start game request.
        /// </summary>
        public void SendStartGameRequest()
        {
            using (RTData data = RTData.Get())
            {
                data.SetString(1, PlayerGSID);
                RTSession.SendData(Const.ServerEventType.StartGame, data);
            }
        }

        public void SendDiedCharacterDetails(bool isPlayerCharacter, string characterName)
        {
            // The side is seen from the sender: 0 is the sender's own unit and 1 the opponent's.
            // RemoveCharacter on the receiver maps 0 to its opponent list.
            int playerUnitOrOpponent = isPlayerCharacter ? 0 : 1;

            using (RTData data = RTData.Get())
            {
                data.SetString(1, PlayerGSID).SetInt(2, playerUnitOrOpponent).SetString(3, characterName);
                RTSession.SendData(Const.ServerEventType.CharacterDied, data);
            }
        }

        /// <summary>
        /// Sends the spawn NPC request.
        /// </summary>
        /// <param name="characterName">character name</param>
        /// <param name="gameLane">lane in which to spawn</param>
        public void SendSpawnNPCRequest(string characterName, GameLane gameLane)
        {
            using (RTData data = RTData.Get())
            {
                data.SetString(1, PlayerGSID)
                    .SetString(2, characterName)
                    .SetInt(3, (int)gameLane);
                RTSession.SendData(Const.ServerEventType.SpawnNPC, data);
            }
        }

        /// <summary>
        /// Sends the cast spell request.
        /// </summary>
        /// <param name="spellName">spell name to cast</param>
        public void SendCastSpellRequest(string spellName)
        {
            using (RTData data = RTData.Get())
            {
                data.SetString(1, PlayerGSID)
                    .SetString(2, spellName);
                RTSession.SendData(Const.ServerEventType.CastSpell, data);
            }
        }

        /// <summary>
        /// Sends the NPC Hurt request.
        /// </summary>
        /// <param name="defendingNPCName">name of the hurt character</param>
        /// <param name="damageAmount">amount of damage</param>
        public void SendNPCGetHurt(string defendingNPCName, int damageAmount)
        {
            using (RTData data = RTData.Get())
            {
                data.SetString(1, PlayerGSID)
                    .SetString(2, defendingNPCName)
                    .SetInt(3, damageAmount);
                RTSession.SendData(Const.ServerEventType.HurtNPC, data);
            }
        }

        /// <summary>
        /// Spawns the ingame character.
        /// </summary>
        /// <param name="data">RTData</param>
        private void SpawnIngameCharacter(RTData data)
        {
            string characterName = data.GetString(2);
            // Value throws if key 3 is missing, and then no spawn is dispatched.
            int gameLane = data.GetInt(3).Value;
            SpawnCharacterSignal.Dispatch(characterName, gameLane, false);
        }

        private void HurtNPC(RTData data)
        {
            String attackedNPCName = data.GetString(2);
            CharacterView attackedNPC = null;
            // Only this player's hero and characters are searched. If several characters share the
            // name, the last match in the list is hurt.
            if (InGameCharacters.PlayerHero.name == attackedNPCName)
            {
                attackedNPC = InGameCharacters.PlayerHero;
            }
            else
            {
                foreach (CharacterView player in InGameCharacters.PlayerCharacters)
                {
                    if (player.name == attackedNPCName)
                    {
                        attackedNPC = player;
                    }
                }
            }
            if (attackedNPC == null)
            {
                // A name that matches nothing is logged and the packet is dropped.
                Debug.LogError("Character with name " + attackedNPCName + " to hurt not found.");
            }
            else
            {
                // Value throws if the damage key is missing.
                int damageVal = data.GetInt(3).Value;
                if(attackedNPC != null)
                {
                    attackedNPC.HurtSignal.Dispatch(damageVal);
                }
            }
        }

        /// <summary>
        /// Deploys the ingame spell.
        /// </summary>
        /// <param name="data">RTData</param>
        private void DeployIngameSpell(RTData data)
        {
            string spellName = data.GetString(2);
            // The spell is looked up by name in the local collection, so both clients need the
            // same spell names.
            WelraVia.JB.Spell spell = SpellCollection.GetSpell(spellName);
            SpellVO vo = new SpellVO(spell, false);
            DeploySpellSignal.Dispatch(vo);
        }

        /// <summary>
        /// Ends the game.
        /// </summary>
        private void EndGame(RTData data)
        {
            // The packet carries the sender's result, so 1 means this player lost. Any other
            // value, including a missing key, counts as a win here.
            int? playerHasWon = data.GetInt(2);
            if (playerHasWon == 1)
            {
                EndGameSignal.Dispatch(EndGameType.Lost);
            }
            else
            {
                EndGameSignal.Dispatch(EndGameType.Won);
            }
        }

        /// <summary>
        /// Removes the character.
        /// </summary>
        private void RemoveCharacter(RTData data)
        {
            bool isPlayerCharacter;
            // 0 selects the receiver's opponent list. Any other value, including a missing key,
            // selects the player's list.
            int? playerUnitOrOpponent = data.GetInt(2);
            
            if (playerUnitOrOpponent == 0)
            {
                isPlayerCharacter = false;
            }
            else
            {
                isPlayerCharacter = true;
            }

            string characterName = data.GetString(3);

            // explode agent in game
            if (isPlayerCharacter)
            {
                // Exceptions from the lookup or from Dead are logged as the character already
                // being dead.
                try
                {
                    if (InGameCharacters.PlayerCharacters.Exists(c => c.Character.Name == characterName))
                    {
                        InGameCharacters.PlayerCharacters.Find(c => c.Character.Name == characterName).Dead();
                    }
                }
                catch (Exception)
                {
                    Debug.Log("character is already dead");
                }
            }
            else
            {
                try
                {
                    if (InGameCharacters.OpponentCharacters.Exists(c => c.Character.Name == characterName))
                    {
                        InGameCharacters.OpponentCharacters.Find(c => c.Character.Name == characterName).Dead();
                    }
                }
                catch (Exception)
                {
                    Debug.Log("character is already dead");
                }
            }
        }
    }
}
