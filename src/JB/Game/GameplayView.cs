/*
 * Drives the match loop. Initialize resets counters and lists, and StartGame queues the first
 * opponent unit and starts two timed loops. The mana loop adds one point per second. Each spawn
 * tick starts a delayed AI coroutine that may queue the next opponent unit, deploys any unit
 * already queued at alternating spawn positions, refreshes entry points and clears the per-tick
 * deployed flags. The queued units are static, so other code shares them through the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using WelraVia.JB.Episodes;
using UnityEngine.UI;
namespace WelraVia.JB.Game
{
	public class GameplayView : View
	{
		public GameObject StartGameButton, NoNetworkPopup,MultiplayerIntroPopup;
		public Text MultiplayerOpponentName;
		public GameObject[] Lanes;
		public GameObject CountDown;
		public GameObject[] AllInteractibleGameObjects;

		public GameObject[] TutorialStep0;
		public GameObject[] TutorialStep1;
		public GameObject[] SpellTutorialStep;

		private List<CharacterView> aliveCharacters,aliveRangedCharacters;
		private List<CharacterView> opponentCharacters,playerCharacters;
		private List<CharacterView> LaneOneCharacters,LaneTwoCharacters;
		private List<List<CharacterView>> LaneList;
		public string PvPName = "PvP";
		public bool IsPVPMatch;

		[Inject]
		public DeployCharacterSignal DeployCharacterSignal {get;set;}

		[Inject]
		public IEpisode Episode {get;set;}

		[Inject]
		public EnableUISignal EnableUISignal {get;set;}

		[Inject]
		public DisableUISignal DisableUISignal {get;set;}

		[Inject]
		public ShootParticleFromToSignal ShootParticleFromToSignal {get;set;}

		[Inject]
		public DeployCharactersThroughAISignal DeployCharactersThroughAISignal {get;set;}

		public Slider ManaBar;

		public DeckScrollView PlayerDeckScrollView, OpponentDeckScrollView;

		internal EntryPointView ActiveEntrypoint;
		internal float TimeInterval;
		public int OpponentCharacterCount , PlayerCharacterCount;
		public Transform PlayerHeroSpawnPosition,OpponentHeroSpawnPosition;
		public Transform[] PlayerSpawnPositions,OpponentSpawnPositions;
		/// <summary>
		/// Both iterators only take the values 0 and 1, indexing the first two spawn positions.
		/// </summary>
		private int TimeBetweenSpawns, PlayerSpawnPositionIter  = 0 ,OpponentSpawnPositionIter = 0;
		public bool IsUIDisabled;
		internal float Counter = 0;
		/// <summary>
		/// Static, so the value outlives this view; Initialize clears it.
		/// </summary>
		public static bool PlayerUnitDeployed= false;
		public bool OpponentUnitDeployed= false;
		internal bool IsMultiplayer;
		public static CharacterView ToBeDeployedPlayerUnit;
		public static CharacterView ToBeDeployedOpponentUnit;
		internal bool UnitAttacked = false;
		/// <summary>
		/// These count the deployments left. Each opponent deployment decrements the opponent
		/// count, and at 0 no more opponents are queued or deployed.
		/// </summary>
		internal int PlayerInactiveChances , OpponentInactiveChances;

		public Vector3 InstantiationPosition;
		public Transform PlayerSpawnPoint, OpponentSpawnPoint;
		public List<EntryPointView> PlayerEntryPoints;
		public List<EntryPointView> OpponentEntryPoints;
		[HideInInspector]
		public List<CharacterView> PlayerCharacters;
		[HideInInspector]
		public List<CharacterView> OpponentCharacters;
		[HideInInspector]
		public List<SpellView> Spells;


		internal void Initialize()
		{
			PlayerCharacters = new List<CharacterView>();
			OpponentCharacters = new List<CharacterView>();
			Spells = new List<SpellView>();
			PlayerSpawnPositionIter = 0;
			OpponentSpawnPositionIter = 0;
			TimeBetweenSpawns = 3;
			TimeInterval = 1.0f;
			Counter = 0;
			IsUIDisabled = false;
			// The player gets one fewer chance than its count, while the opponent gets its full
			// count; for example, PlayerCharacterCount 4 gives 3.
			PlayerInactiveChances = PlayerCharacterCount - 1;
			OpponentInactiveChances =  OpponentCharacterCount  ;
			PlayerUnitDeployed = false;
			OpponentUnitDeployed =false;

			InitializeManaBar();
		
		}

		/// <summary>
		/// Mana starts full, at 5 of 5, and the slider keeps later increments from exceeding 5.
		/// </summary>
		void InitializeManaBar()
		{
			ManaBar.minValue = 0;
			ManaBar.maxValue = 5;
			ManaBar.value = 5;
		}

		/// <summary>
		/// The first opponent unit is queued at once rather than a tick later. The spawn loop starts
		/// after 1 s and repeats every 3 s; mana ticks every 1 s starting at 0.5 s.
		/// </summary>
		public void StartGame()
		{
			DeployCharacter(false);
			// Both loops are invoked by string name. The spawn interval is the 3 set in
			// Initialize, so Initialize has to run first.
			InvokeRepeating("CharacterSpawnControlLoop",1f,TimeBetweenSpawns);
			InvokeRepeating("ManaIncrementLoop",0.5f,1f);
		}

		void ManaIncrementLoop()
		{
			if(CheckForMultiplayer())
			{
				ManaBar.value++;
			}
		}
		void CharacterSpawnControlLoop()
		{

			// The AI coroutine is started first but waits 1 s. DeployQueuedCharacters therefore
			// acts on a unit queued in an earlier tick, or by StartGame. A unit queued by this
			// tick's coroutine is deployed on the next tick.
			if(CheckForMultiplayer())
			{//Character Spawn control
				StartCoroutine("DeployCharacterThroughAI");
				DeployQueuedCharacters();
				GameUtility.DisplayPlayerDeployableUnits(PlayerEntryPoints,PlayerCharacters);
				// In multiplayer episodes, the opponent entry points are filled through a signal;
				// otherwise GameUtility fills them locally.
				if(Episode.EpisodeType == EpisodeType.Multiplayer)
				{
					DeployCharactersThroughAISignal.Dispatch(OpponentEntryPoints,OpponentCharacters);
				}
				else
				{
					GameUtility.SetOpponentUnits(OpponentEntryPoints,OpponentCharacters);
				}
				PlayerUnitDeployed= false;
				OpponentUnitDeployed =false;
			}

		}

		/// <summary>
		/// Returns true, so both loops act on every tick.
		/// </summary>
		bool CheckForMultiplayer()
		{
			return true;
		}
		public IEnumerator RedirectToMainMenu()
		{
			NoNetworkPopup.SetActive(true);
			// The integer overload of Random.Range excludes its maximum, so the wait is 1 or 2
			// seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(1,3));
			Application.LoadLevelAsync("MainMenu");
		}



		//Check character queue
		void DeployQueuedCharacters()
		{
			//Deploy Queued Opponent Characters
			if(ToBeDeployedOpponentUnit!=null && OpponentInactiveChances > 0)
			{
				// If an opponent with the same name is already in play, the method returns with
				// the unit still queued. A queued unit also stops the AI from queuing another.
				foreach(CharacterView cv in InGameCharacters.OpponentCharacters)
				{
					if(cv.Character.Name == ToBeDeployedOpponentUnit.Character.Name)
					{
						return;
					}
				}
				Debug.LogWarning("Deploy " +  ToBeDeployedOpponentUnit.Character.Name);
				ToBeDeployedOpponentUnit.IsPlayerCharacter = false;
				// The spawn position is dispatched before the unit joins the in-game lists, and
				// its rotation is recorded after the dispatch.
				DeployCharacterSignal.Dispatch(ToBeDeployedOpponentUnit, OpponentSpawnPositions[OpponentSpawnPositionIter]);
				InGameCharacters.AliveCharacters.Add(ToBeDeployedOpponentUnit);
				InGameCharacters.OpponentCharacters.Add(ToBeDeployedOpponentUnit);
				OpponentDeckScrollView.AddCharacter(ToBeDeployedOpponentUnit);
				ToBeDeployedOpponentUnit.DefaultRotation = ToBeDeployedOpponentUnit.transform.rotation;
				ToBeDeployedOpponentUnit.CharacterPositionType = CharacterPositionType.DropZone;
				OpponentInactiveChances--;
				// Position 0 maps to lane two and position 1 to lane one. The first unit goes to
				// lane two, the second to lane one, and the third back to lane two.
				if(OpponentSpawnPositionIter == 0)
				{
					InGameCharacters.LaneTwoCharacters.Add(ToBeDeployedOpponentUnit);
					ToBeDeployedOpponentUnit.CurrentLane = GameLane.LaneTwo;
				}
				else
				{
					InGameCharacters.LaneOneCharacters.Add(ToBeDeployedOpponentUnit);
					ToBeDeployedOpponentUnit.CurrentLane = GameLane.LaneOne;
				}
				ToBeDeployedOpponentUnit = null;
				OpponentSpawnPositionIter++;
				if(OpponentSpawnPositionIter > 1)
				{
					OpponentSpawnPositionIter = 0;
				}
			}
		}		//Call AI Logic

		/// <summary>
		/// After 1 s, queues a unit only if none was deployed this tick, none is still queued and
		/// chances remain.
		/// </summary>
		IEnumerator DeployCharacterThroughAI()
		{
			yield return new WaitForSeconds(1f);
			if(OpponentUnitDeployed == false && ToBeDeployedOpponentUnit == null && OpponentInactiveChances > 0)
			{
				DeployCharacter(false);
			}
		}

		//Queue one character from the entry points for deployment
		void DeployCharacter(bool isplayerCharacter)
		{
			if(isplayerCharacter)
			{
				// Takes the unit from entry point 1 unless it is empty, in which case it takes
				// entry point 0, so at least two entry points are needed.
				if(PlayerEntryPoints[1].IsEmpty)
				{
					ToBeDeployedPlayerUnit = PlayerEntryPoints[0].Character;
					PlayerEntryPoints[0].IsEmpty = true;
				}
				else
				{
					ToBeDeployedPlayerUnit = PlayerEntryPoints[1].Character;
					PlayerEntryPoints[1].IsEmpty = true;
				}
			}
			else
			{
				// The first filled entry point gives the unit and is freed for a new card; with
				// none filled nothing is queued.
				EntryPointView entryPoint = OpponentEntryPoints.Find(e => !e.IsEmpty);
				ToBeDeployedOpponentUnit = entryPoint != null ? entryPoint.Character : null;
				if (entryPoint != null) entryPoint.IsEmpty = true;
			}
		}



		/// <summary>
		/// Enables the player's entry points 2 s after the coroutine starts.
		/// </summary>
		public IEnumerator EnableUI()
		{
			yield return new WaitForSeconds(2f);
			EnableUISignal.Dispatch(PlayerEntryPoints);
		}

		public void DisableUI()
		{
			DisableUISignal.Dispatch();
			IsUIDisabled = true;
		}

	}
}
