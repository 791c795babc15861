/*
 * Spawns view objects for the player's and opponent's character lists under the gameplay view,
 * then signals that all are in place. Execute captures the parent transform and spawn position,
 * clears both view lists, and takes the opponent's roster from the episode unless the match is
 * Multiplayer or Tournament. It then starts a coroutine. That coroutine builds the whole player
 * list before the opponent list, one character per frame, and dispatches
 * CharactersInstantiatedSignal only after both finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welravia.Modules.RT.Service;
using Welravia.Modules.AssetBundles;
using WelraVia.JB.Episodes;
using strange.extensions.command.impl;

namespace WelraVia.JB.Game
{
public class InstantiateCharactersCommand : Command
{
	[Inject]
	public IPlayer Player { get; set; }
	
	[Inject]
	public IOpponent Opponent { get; set; }

	[Inject]
	public IEpisode Episode { get; set; }

	[Inject]
	public GameplayView GameplayView { get; set; }

	[Inject]
	public IRoutineRunner RoutineRunner { get; set; }

	[Inject]
	public CharactersInstantiatedSignal CharactersInstantiatedSignal { get; set; }

	[Inject]
	public IBaasRTMultiplayerService MultiplayerService { get; set; }

	[Inject]
	public IAssetBundleService AssetBundleService { get; set; }

    /// <summary>
    /// Captured in Execute before the coroutine starts; ConfigureTransform reads both for every
    /// spawned view.
    /// </summary>
    private Transform ParentTransform { get; set; }
	private Vector3 InstantiationPosition { get; set; }


	public override void Execute()
	{
		ParentTransform = this.GameplayView.transform;
		InstantiationPosition = this.GameplayView.InstantiationPosition;

		this.GameplayView.PlayerCharacters.Clear();
		this.GameplayView.OpponentCharacters.Clear();

        SetOpponentCharacter();

		this.RoutineRunner.StartRoutine(InstantiateCharacters());
	}

	private void SetOpponentCharacter()
	{
		// For Multiplayer and Tournament, the opponent roster already set on Opponent is left as
		// it is.
		if(this.Episode.EpisodeType != EpisodeType.Multiplayer && this.Episode.EpisodeType != EpisodeType.Tournament)
		{
			this.Opponent.Characters = this.Episode.OpponentCharacters;
		}
	}

	private IEnumerator InstantiateCharacters()
	{
		yield return this.RoutineRunner.StartRoutine(InstantiateCharacters(this.Player.Characters, true));
		yield return this.RoutineRunner.StartRoutine(InstantiateCharacters(this.Opponent.Characters, false));

        this.CharactersInstantiatedSignal.Dispatch();
    }

	/// <summary>
	/// A character whose name has a loaded asset bundle is built from it, waiting for the load
	/// callback, and gets its FX prefabs from Resources; any other character is cloned from a
	/// Resources prefab under CharacterPrefabs/. Either way the view is configured and added to the
	/// list for its side.
	/// </summary>
	private IEnumerator InstantiateCharacters(List<Character> characters, bool isPlayerCharacter)
	{
			foreach (Character character in characters)
			{
				if (this.AssetBundleService.CheckIfAssetBundleExists(character.Name))
				{
					Debug.Log ("--> Loading character " + character.Name + " from asset bundle...");
					SherkhanView sherkhanView = null;
					yield return this.RoutineRunner.StartRoutine(this.AssetBundleService.LoadCharacterFromLoadedBundles(character.Name, value => sherkhanView = value));
					ConfigureCharacterView (sherkhanView, character, isPlayerCharacter);
					sherkhanView.LateInitialize ();
					sherkhanView.PoofFXPrefab = Resources.Load ("PoofFX") as GameObject;
					sherkhanView.HitFXPrefab = Resources.Load ("ClawAttackFX") as GameObject;

					if (isPlayerCharacter)
					{
						this.GameplayView.PlayerCharacters.Add (sherkhanView);
					}
					else
					{
						this.GameplayView.OpponentCharacters.Add (sherkhanView);
					}
				}
				else
				{
					Debug.Log ("--> Loading character " + character.Name + " from ressources...");
					CharacterView characterView = this.Instantiate (character);

					ConfigureCharacterView (characterView, character, isPlayerCharacter);

					if (isPlayerCharacter)
					{
						this.GameplayView.PlayerCharacters.Add (characterView);
					}
					else
					{
						this.GameplayView.OpponentCharacters.Add (characterView);
					}
				}

                // Yields one frame after each character so spawning spreads over frames.
                yield return null;
			}
	}

	private CharacterView Instantiate(Character character)
	{
		CharacterView prefab = Resources.Load<CharacterView>("CharacterPrefabs/" + character.Name);
		CharacterView characterView = UnityEngine.Object.Instantiate<CharacterView>(prefab);
		return characterView;
	}

	private void ConfigureCharacterView(CharacterView characterView, Character character, bool isPlayerCharacter)
	{
		characterView.name = character.Name;
		characterView.IsPlayerCharacter = isPlayerCharacter;
		characterView.Character = character;
		// Marks the view as waiting at the spawn point, the state that GameUtility's card fillers
		// pick from.
		characterView.CharacterPositionType = CharacterPositionType.Instantiation;
		ConfigureTransform(characterView.transform);
	}

	private void ConfigureTransform(Transform transform)
	{
		// Parents first, then sets the world position, so the view sits at InstantiationPosition
		// whatever the parent's transform.
		transform.SetParent(ParentTransform);
		transform.position = InstantiationPosition;
	}
}
}
