/*
 * Declares the game's signals. Each is a typed message whose type arguments are the payload a
 * dispatcher sends and listeners or bound commands receive. It also declares several commands that
 * run when their signal fires. ContinueBeyondGameCommand settles a finished match: it records the
 * result and skill points, resets and empties the decks, then applies rewards, honor points and
 * win or loss streaks according to episode type. DeployCharacterCommand moves a character to its
 * spawn point, and DeploySpellCommand forwards player spells in multiplayer and applies each spell
 * by name to one character, reporting the outcome on SpellDeploymentStatusSignal. DisableUICommand
 * turns off card buttons.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using WelraVia.JB.Episodes;
using WelraVia.JB.Collection;


using WelraVia.JB;

namespace WelraVia.JB.Game
{
    public class StartGameSignal : Signal
    {
    }

    public class SetCharacterCountSignal : Signal<int, int> //oldValue, new value
    {
    }
    
    public class SetEpisodeNameSignal : Signal<string>
    {
    }

    public class ShowMissionIntroPopupSignal : Signal<ImageTextPair>
    {
    }

    public class ShowMultiplayerIntroPopupSignal : Signal<string>
    {
    }

    public class ShowMissionOutroPopupSignal : Signal<bool, OutroState>
    {
    }

    public class EndTurnSignal : Signal<EndTurnType>
    {
    }

    public class EndGameSignal : Signal<EndGameType>
    {
    }

    public class ContinueBeyondGameSignal : Signal<bool>
    {
    }

    /// <summary>
    /// Bound with Once to InstantiateCharactersCommand, so only the first dispatch in a context
    /// creates characters.
    /// </summary>
    public class InstantiateCharactersSignal : Signal<GameplayView>
    {
    }

    public class CharactersInstantiatedSignal : Signal
    {
    }

    public class InitializeAISignal : Signal<GameplayView>
    {

    }

    /// <summary>
    /// Dispatched with the GameplayView so AINewMediator builds its strategies. It has to fire
    /// before the other AI request signals below.
    /// </summary>
    public class InitializeNewAISignal : Signal<GameplayView>
    {

    }

    public class SpellStrategyAISignal : Signal<ISpellCollection, IOpponent>
    {

    }

    /// <summary>
    /// Carries entry points and candidate characters. AINewMediator deploys one character chosen
    /// from those still at their Instantiation position.
    /// </summary>
    public class DeployCharactersThroughAISignal : Signal<List<EntryPointView>, List<CharacterView>>
    {

    }

    /// <summary>
    /// Request and reply pair. A dispatch with no payload asks AINewMediator for an attack
    /// decision, which comes back as an int on SetAttackSignalBack. The Mowgli pair below works the
    /// same way but only answers in multiplayer bot matches.
    /// </summary>
    public class SetAttackThroughAISignal : Signal
    {

    }

    public class SetAttackSignalBack : Signal<int>
    {

    }
    
    public class SetMowgliAttackThroughAISignal : Signal
    {

    }

    public class SetMowgliAttackSignalBack : Signal<int>
    {

    }

    public class PlacePlayerCharactersAtEntryPointsSignal : Signal
    {

    }

    public class PlayerReadySignal : Signal
    {
    }

    public class DeployCharacterSignal : Signal<CharacterView, Transform>
    {
    }

    /// <summary>
    /// Bound to DeploySpellCommand. The SpellVO's IsPlayer flag decides which side the spell acts
    /// on.
    /// </summary>
    public class DeploySpellSignal : Signal<SpellVO>
    {
    }

    public class SpellDeploymentStatusSignal : Signal<string, bool>
    {
        //Spell name and bool signifying if spell was deployed sucessfully
    }

    public class SetStrategySignal : Signal
    {
    }

    public class DisableUISignal : Signal
    {
    }

    public class EnableUISignal : Signal<List<EntryPointView>>
    {
    }

    public class ShootParticleFromToSignal : Signal<CharacterView, GameObject>
    {
    }

    public class LaneSelectedSignal : Signal<ActionLaneView, bool>
    {
    }

    public class ShowLanesSignal : Signal<EntryPointView>
    {
    }

    public class HideLanesSignal : Signal<ActionLaneView>
    {
    }

    public class CharacterDiedSignal : Signal<CharacterView>
    {
    }

    public class SpellTutorialStep0CompletedSignal : Signal
    {
    }

    public class ShowStatisticsPopupSignal : Signal<bool>
    {
    }

    public class SetAISpellsSignal : Signal
    {

    }
     public class ReadyUpMultiplayerMatch : Signal
    {
        
    }
    public class ShowDailyBonusPopupSignal : Signal<DailyRewardsState>
    {

    }

    public class SpawnCharacterSignal : Signal<string, int, bool>
    {
        //name, count, isPlayer
    }

    public class HurtCharacterSignal : Signal<string, int>
    {
        //name, influence Amount
    }

    /// <summary>
    /// Bound with Once in GameContext. Won is the bool payload of ContinueBeyondGameSignal.
    /// </summary>
    public class ContinueBeyondGameCommand : Command
    {
		[Inject]
		public bool Won { get; set; }

		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public WelraVia.JB.Collection.IActiveCharacterCollection ActiveCharacterCollection { get; set;}

		[Inject]
		public WelraVia.JB.Collection.ICharacterCollection CharacterCollection { get; set;}

		[Inject]
		public WelraVia.JB.Collection.IActiveSpellCollection ActiveSpellCollection { get; set;}

		[Inject]
		public WelraVia.JB.Collection.ISpellCollection SpellCollection { get; set;}

		[Inject]
		public IEpisode Episode { get; set; }

		[Inject]
		public IOpponent Opponent { get; set;}

		[Inject]
		public ICommonConfig CommonConfig { get; set;}

		[Inject]
		public IConfiguration Configuration { get; set; }

		[Inject]
		public CheckCharactersLevelSignal CheckCharactersLevelSignal { get; set; }

		[Inject]
		public Welravia.Modules.Tournament.Signals.PostMatchResultSignal PostMatchResultSignal{ get; set; }

		[Inject]
		public WelraVia.JB.Arena.IArena Arena {get; set;}

		[Inject]
		public Welravia.Analytics.SendAnalyticsSignal SendAnalyticsSignal { get; set; }
        
        //Mowgli Mission
        [Inject]
        public WelraVia.JB.Collection.ICharacterCollectionsService CharacterCollectionsService { get; set; }
        [Inject]
        public WelraVia.JB.Collection.ICharacterCollection characterCollection { get; set; }

        /// <summary>
        /// Order matters here. CheckCharactersLevelSignal and UpdateSkillPoints read
        /// Player.Characters, and UpdatePlayerDeck later removes every character from Player, so
        /// those reads must come first.
        /// </summary>
        public override void Execute()
		{
			// Story episodes show the outro story whether the match was won or lost.
			if (Episode.EpisodeType == EpisodeType.Story) {
				CommonConfig.ShouldShowOutroStory = true;
			}

			CommonConfig.Won = Won;
			CheckCharactersLevelSignal.Dispatch(Player.Characters);
			var showOutroStory = UpdateSkillPoints();


			ResetCharactersCurrentValues(Player.Characters);
			ResetCharactersCurrentValues(Opponent.Characters);
			UpdatePlayerDeck();

			// A Story win only merges rewards. Arena marks the arena visited on any result. An
			// Arena win also merges rewards, moves Arena.CurrentLevel to Episode.Next and lowers
			// the count of remaining levels by one.
			if (Episode.EpisodeType == EpisodeType.Story) {
				if (Won) {
					UpdateConsumables();
				}
			} else if(Episode.EpisodeType == EpisodeType.Arena)
			{
				if (Won)
				{
					UpdateConsumables();
					Player.ArenaVisited = true;
					Arena.CurrentLevel = Episode.Next;
					Arena.NumberOfLevelsRemaining--;						

						
				} else {
					Player.ArenaVisited = true;
				}
			}
			else if(Episode.EpisodeType == EpisodeType.Tournament)
			{
				// Tournament and Multiplayer share the same honor and streak rules; Multiplayer
				// also pays 250 coins on a win and logs analytics for both results. A win adds 20
				// honor points, extends WinStreak and zeroes LossStreak, and a loss does the
				// reverse. AINewMediator.InitializeAI picks AI difficulty from these streaks; for
				// example, a third straight win sets WinStreak to 3.
				PostMatchResultSignal.Dispatch (Won);
				if (Won)
				{
					Player.Consumables["HonorPoint"] += 20;
                    Player.WinStreak++;
                    Player.LossStreak = 0;
				}
				else
				{
                    // On a loss, a positive honor total loses 10, and a total of zero or less is
                    // set to 0. The HonorPoint entry is read as already present.
                    if (Player.Consumables["HonorPoint"] > 0)
                    {
                        Player.Consumables["HonorPoint"] -= 10;
                    }
                    else
                    {
                        Player.Consumables["HonorPoint"] = 0;
                    }
                    Player.LossStreak++;
                    Player.WinStreak = 0;
				}
			}
			else if(Episode.EpisodeType == EpisodeType.Multiplayer)
			{
                if (Won)
                {
                    Player.AddCoins(250);
                    Player.Consumables["HonorPoint"] += 20;
                    Player.WinStreak++;
                    Player.LossStreak = 0;
                   
                    SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("Multiplayer", "Multiplayer game won, player coins credited +100", "Multiplayer"));
                }
                else
                {
                    if (Player.Consumables["HonorPoint"] > 0)
                    {
                        Player.Consumables["HonorPoint"] -= 10;
                    }
                    else
                    {
                        Player.Consumables["HonorPoint"] = 0;
                    }
                    Player.LossStreak++;
                    Player.WinStreak = 0;
                    SendAnalyticsSignal.Dispatch(new Welravia.Analytics.Models.EventHit("Multiplayer", "Multiplayer game Lost", "Multiplayer"));
                }
			}
		}

        /// <summary>
        /// Finds the first player character whose name is among the available hero cards and sets
        /// its current health back to its full Health.
        /// </summary>
        private void HealMowgli()
        {
            var HeroCards = CharacterCollectionsService.GetAllAvailableHeroCards(characterCollection);
            Character MowgliChar = Player.Characters.Find(c => HeroCards.Contains(c.Name));
            MowgliChar.CurrentHealth = MowgliChar.Health;

        }

		/// <summary>
		/// The loop walks a copy of the list, so RemoveCharacter can change Player.Characters
		/// without disturbing the enumeration.
		/// </summary>
		private void UpdatePlayerDeck()
		{
			List<Character> characters = new List<Character>(Player.Characters);
			foreach (var character in characters)
			{
				Player.RemoveCharacter(character);
			}
		}

		/// <summary>
		/// Runs only on Story or Arena wins. A reward with a new name creates an entry, and
		/// repeated names add up. The current honor total is then posted to the leaderboard.
		/// </summary>
		private void UpdateConsumables()
		{
			IDictionary<string, int> InventoryConsumables = Player.Consumables;

			foreach (var reward in Episode.Rewards)
			{
				if (InventoryConsumables.ContainsKey(reward.Name))
				{
					InventoryConsumables[reward.Name] += reward.Count;
				}
				else
				{
					InventoryConsumables.Add(reward.Name, reward.Count);
				}
			}

			// The score is read after rewards are merged, so a reward named HonorPoint is included
			// in the posted total.
			string HonorId = GPGS.getInstance ().honorId;
            GPGS.getInstance().OnAddScoreToLeaderBorad(Player.Consumables["HonorPoint"],HonorId);

		}

		/// <summary>
		/// Rebuilds CommonConfig.SkillPoints from scratch, keeping only characters whose
		/// InGameHealth is above 0. Returns true if any such character has skill points. For
		/// example, survivors with 0 and 2 points give true, and a dead character's points are
		/// ignored.
		/// </summary>
		private bool UpdateSkillPoints()
		{
			bool showOutroStory = false;
				CommonConfig.SkillPoints.Clear ();
				foreach (Character c in Player.Characters) {
					if (c.InGameHealth > 0) {
						CommonConfig.SkillPoints.Add (c, c.SkillPoints);
						if (c.SkillPoints > 0) {
							showOutroStory = true;
						}
					}
				}
			return showOutroStory;
		}

		/// <summary>
		/// Called for both sides before the player's deck is emptied.
		/// </summary>
		private void ResetCharactersCurrentValues(List<Character> characters)
		{
			foreach (Character c in characters) {
				c.ResetCurrentValues ();
			}
		}
    }

    /// <summary>
    /// CharacterView and SpawnPosition are the DeployCharacterSignal payload.
    /// </summary>
    public class DeployCharacterCommand : Command
    {
        [Inject]
        public CharacterView CharacterView { get; set; }

        [Inject]
        public Transform SpawnPosition { get; set; }

        public override void Execute()
        {
            // Once a character leaves the Instantiation position, it is no longer among the
            // candidates AINewMediator offers to its deploy strategy.
            CharacterView.CharacterPositionType = CharacterPositionType.DropZone;
            // Player characters sit 0.5 units to the right of the spawn point on x, and opponent
            // characters 0.5 units to the left. The rotation is copied from the spawn point.
            CharacterView.transform.position = SpawnPosition.position + (CharacterView.IsPlayerCharacter ? new Vector3(0.5f, 0, 0) : new Vector3(-0.5f, 0, 0));
            CharacterView.transform.rotation = SpawnPosition.rotation;

            if (CharacterView.AttackType == AttackType.Range)
            {
                InGameCharacters.AliveRangedCharacters.Add(CharacterView);
            }
        }

        private void InstantiationEffect()
        {
            GameObject.Instantiate(Resources.Load("Birth"), SpawnPosition.position + (CharacterView.IsPlayerCharacter ? new Vector3(0.5f, 0, 0) : new Vector3(-0.5f, 0, 0)), SpawnPosition.rotation);
        }
    }

    /// <summary>
    /// Pooled in GameContext, so instances are reused. Spell is injected from each
    /// DeploySpellSignal dispatch.
    /// </summary>
    public class DeploySpellCommand : Command
    {
        [Inject]
        public SpellVO Spell { get; set; }

        [Inject]
        public Welravia.Modules.RT.Service.IBaasRTMultiplayerService MultiplayerService { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SpellDeploymentStatusSignal SpellDeploymentStatusSignal { get; set; }
        
        public override void Execute()
        {
            // A null spell is ignored entirely: nothing is sent, applied or reported.
            if (Spell != null)
            { 
                Debug.Log("Spell: " + Spell.BaseSpell.Name);

                // Only the local player's spells are sent to the multiplayer service, and only in
                // a ready match. The spell is then applied locally either way.
                if (MultiplayerService.IsMultiplayerMatch && MultiplayerService.IsReady && Spell.IsPlayer)
                {
                    MultiplayerService.CastSpellSignal.Dispatch(Spell.BaseSpell.Name);
                }
                OnCastSpell();
            }
        }

        private void OnCastSpell()
        {

            // A name not listed here does nothing and dispatches no deployment status.
            switch (Spell.BaseSpell.Name)
            {
                case "LastBlow":
                    LastBlow();
                    break;

                case "SuperStrong":
                    SuperStrong();
                    break;

                case "Invincible":
                    Invincible();
                    break;

                case "Growl":
                    Growl();
                    break;

                case "CriticalHits":
                    CriticalHits();
                    break;

                case "Charge":
                    Charge();
                    break;

                case "MegaGrowl":
                    MegaGrowl();
                break;
            }

        }

        /// <summary>
        /// MegaGrowl and Growl target the other side, so a player cast picks from the opponent's
        /// characters; the other spells pick from the caster's own side. Most take the first living
        /// melee character in list order and stop there. If none qualifies, the status reports
        /// false.
        /// </summary>
        private void MegaGrowl()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.OpponentCharacters : InGameCharacters.PlayerCharacters;
            foreach (var character in characters)
            {
                if (character.Character.InGameHealth > 0 && character.AttackType != AttackType.Range)
                {
                    character.SpellEffect(Spell.BaseSpell);
                    spellDeployed = true;
                    break;
                }
            }

            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }

        private void Charge()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.PlayerCharacters : InGameCharacters.OpponentCharacters;
            foreach (var character in characters)
            {
                if (character.Character.InGameHealth > 0 && character.AttackType != AttackType.Range)
                {
                    character.SpellEffect(Spell.BaseSpell);
                    spellDeployed = true;
                    break;
                }
            }

            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }

        /// <summary>
        /// There is no health or attack type check here. The first character in the list gets the
        /// effect, and false is reported only when the list is empty.
        /// </summary>
        private void CriticalHits()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.PlayerCharacters : InGameCharacters.OpponentCharacters;
            foreach (var character in characters)
            {
                    character.SpellEffect(Spell.BaseSpell);
                    spellDeployed = true;
                    break;
            }

            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }

        private void Growl()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.OpponentCharacters : InGameCharacters.PlayerCharacters;
            foreach (var character in characters)
            {
                if (character.Character.InGameHealth > 0 && character.AttackType != AttackType.Range)
                {
                    character.SpellEffect(Spell.BaseSpell);
                    spellDeployed = true;
                    break;
                }
            }

            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }

        private void Invincible()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.PlayerCharacters : InGameCharacters.OpponentCharacters;
            foreach (var character in characters)
            {
                if (character.Character.InGameHealth > 0 && character.AttackType != AttackType.Range)
                {
                    character.SpellEffect(Spell.BaseSpell);
                    Debug.Log(Spell.BaseSpell.Name + "spell applied on " + character.name);
                    spellDeployed = true;
                    break;
                }
            }

            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }

        private void SuperStrong()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.PlayerCharacters : InGameCharacters.OpponentCharacters;
            foreach (var character in characters)
            {
                if (character.Character.InGameHealth > 0 && character.AttackType != AttackType.Range)
                {
                    character.SpellEffect(Spell.BaseSpell);
                    Debug.Log(Spell.BaseSpell.Name + "spell applied on " + character.name);
                    spellDeployed = true;
                    break;
                }
            }

            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }

        /// <summary>
        /// Also requires health below half of the maximum: with Health 100, an InGameHealth of 30
        /// qualifies but 60 does not. The chosen character is switched to SpecialAttack1.
        /// </summary>
        private void LastBlow()
        {
            bool spellDeployed = false;
            var characters = Spell.IsPlayer ? InGameCharacters.PlayerCharacters : InGameCharacters.OpponentCharacters;
            foreach (var character in characters)
            {
                if (character.Character.InGameHealth > 0 && character.AttackType != AttackType.Range && character.Character.InGameHealth < (character.Character.Health / 2))
                {
                    character.SpellEffect(Spell.BaseSpell);
					character.SpecialAttackType = SpecialAttackType.SpecialAttack1;
                    spellDeployed = true;
                    break;
                }
            }
            SpellDeploymentStatusSignal.Dispatch(Spell.BaseSpell.Name, spellDeployed);
        }
    }

    /// <summary>
    /// Makes every deploy button in the injected list non-interactive; an empty list changes
    /// nothing.
    /// </summary>
    public class DisableUICommand : Command {
        [Inject]
        public List<EntryPointView> DeployableCards { get; set; }

        public override void Execute () {
            foreach (EntryPointView e in DeployableCards) {
                e.DeployCharacterButton.interactable = false;
            }
        }
    }
}
