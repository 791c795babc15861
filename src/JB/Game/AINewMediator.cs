/*
 * Turns match signals into decisions for a computer opponent. OnRegister subscribes five handlers.
 * InitializeNewAISignal has to arrive first, because InitializeAI builds the deploy, attack,
 * Mowgli and spell strategy objects that the other handlers call. Strategy levels come from the
 * player's win and loss streaks. The two attack handlers answer by dispatching an int on a paired
 * reply signal, while the deploy and spell handlers act directly through GameUtility and
 * SpellStrategy.
 */
using UnityEngine;
using System.Collections.Generic;
using WelraVia.JB.Collection;
using WelraVia.JB.Game;
using WelraVia.JB.Deck;



namespace WelraVia.JB.Game
{
    /// <summary>
    /// Links this mediator to AINewView. GameContext's namespace scan picks up this attribute, so
    /// no explicit mediation binding is written for it.
    /// </summary>
    [Mediates(typeof(AINewView))]
    public class AINewMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public AINewView AINewView { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IOpponent Opponent { get; set; }

        [Inject]
        public WelraVia.JB.Episodes.IEpisode Episode { get; set; }

        [Inject]
        public InitializeNewAISignal InitializeNewAISignal { get; set; }

        [Inject]
        public SpellStrategyAISignal SpellStrategyAISignal { get; set; }

        [Inject]
        public DeployCharactersThroughAISignal DeployCharactersThroughAISignal { get; set; }

        [Inject]
        public SetAttackThroughAISignal SetAttackThroughAISignal { get; set; }

        [Inject]
        public SetAttackSignalBack SetAttackSignalBack { get; set; }

        [Inject]
        public SetMowgliAttackThroughAISignal SetMowgliAttackThroughAISignal { get; set; }

        [Inject]
        public SetMowgliAttackSignalBack SetMowgliAttackSignalBack { get; set; }

        /// <summary>
        /// The four strategies are assigned only in InitializeAI. They stay null until it has run
        /// for a Tournament or Multiplayer episode.
        /// </summary>
        private DeployStrategy DeployStrategy { get; set; }
        private AttackStrategyNew AttackStrategyNew { get; set; }
        private MowgliStrategy MowgliStrategy { get; set; }
        private SpellStrategy SpellStrategy { get; set; }

        /// <summary>
        /// StrangeIoC calls this after the injected properties above are filled, so the signals can
        /// be subscribed to here.
        /// </summary>
        public override void OnRegister()
        {

            InitializeNewAISignal.AddListener((InitializeNewAI) =>
            {
                this.InitializeAI(InitializeNewAI);
            });

            DeployCharactersThroughAISignal.AddListener((EntryPoints, CharacterViews) =>
            {
                this.deployCharacterViaStrategy(EntryPoints, CharacterViews);
            });

            SetAttackThroughAISignal.AddListener(() =>
            {
                this.setAttackStrategy();
            });

            SetMowgliAttackThroughAISignal.AddListener(() =>
            {
                this.setMowgliAttackStrategy();
            });

            SpellStrategyAISignal.AddListener((SpellCollection, Opponent) =>
            {
                this.setSpellForBots(SpellCollection, Opponent);
            });
        }

        /// <summary>
        /// No strategy is built outside Tournament and Multiplayer episodes. The branches are
        /// tested in order, so a win streak of three or more beats every other case. For example,
        /// WinStreak 2 with LossStreak 0 gives level 2 for all four strategies. Both streaks at 0
        /// fall through to the last branch: deploy 2, attack 1, Mowgli 2, spell 3.
        /// </summary>
        public void InitializeAI(GameplayView gameplayView)
        {
            
            if (Episode.EpisodeType == WelraVia.JB.Episodes.EpisodeType.Tournament || Episode.EpisodeType == WelraVia.JB.Episodes.EpisodeType.Multiplayer)
            {
                //StreakWin
                if (Player.WinStreak >= 3)
                {
                    DeployStrategy = new DeployStrategy(3);
                    AttackStrategyNew = new AttackStrategyNew(3);
                    MowgliStrategy = new MowgliStrategy(3);
                    SpellStrategy = new SpellStrategy(4);
                }
                //StreakLoss
                else if (Player.LossStreak >= 3)
                {
                    DeployStrategy = new DeployStrategy(1);
                    AttackStrategyNew = new AttackStrategyNew(1);
                    MowgliStrategy = new MowgliStrategy(1);
                    SpellStrategy = new SpellStrategy(1);
                }
                //win
                else if (Player.WinStreak < 3 && Player.WinStreak >= 1)
                {
                    DeployStrategy = new DeployStrategy(2);
                    AttackStrategyNew = new AttackStrategyNew(2);
                    MowgliStrategy = new MowgliStrategy(2);
                    SpellStrategy = new SpellStrategy(2);
                }
                //Lose
                else if (Player.LossStreak < 3 && Player.LossStreak >= 1)
                {
                    DeployStrategy = new DeployStrategy(1);
                    AttackStrategyNew = new AttackStrategyNew(1);
                    MowgliStrategy = new MowgliStrategy(2);
                    SpellStrategy = new SpellStrategy(1);
                }
                //Medium
                else
                {
                    DeployStrategy = new DeployStrategy(2);
                    AttackStrategyNew = new AttackStrategyNew(1);
                    MowgliStrategy = new MowgliStrategy(2);
                    SpellStrategy = new SpellStrategy(3);

                }
            }
        }

        /// <summary>
        /// Does nothing when the list is empty or the opponent is human. Only characters still at
        /// their Instantiation position are offered. The strategy's index points into that filtered
        /// list, which is why the same filtered list goes to GameUtility along with the entry
        /// points.
        /// </summary>
        public void deployCharacterViaStrategy(List<EntryPointView> entryPoints, List<CharacterView> characters)
        {
            if (characters.Count != 0 && Episode.OpponentIsAI)
            {
                characters = characters.FindAll(c => c.CharacterPositionType == CharacterPositionType.Instantiation);
                int characterIndex = this.DeployStrategy.deployCharacter(characters);
                GameUtility.SetOpponentUnitsUsingAI(entryPoints, characters, characterIndex);
            }
        }
        
  
        /// <summary>
        /// Replies on SetAttackSignalBack with the int the attack strategy chooses. For a human
        /// opponent nothing is dispatched, so the caller gets no reply.
        /// </summary>
        public void setAttackStrategy()
        {
            if (Episode.OpponentIsAI)
            {
                int AlterAction = this.AttackStrategyNew.attackStrategy();
                this.SetAttackSignalBack.Dispatch(AlterAction);
            }
        }

        public void setMowgliAttackStrategy() 
        {
            // Only a multiplayer match against a bot gets a reply. Elsewhere nothing is dispatched
            // on SetMowgliAttackSignalBack.
            if (Episode.EpisodeType == WelraVia.JB.Episodes.EpisodeType.Multiplayer && Episode.OpponentIsAI)
            {
                int AlterAction = this.MowgliStrategy.attackStrategy();
                this.SetMowgliAttackSignalBack.Dispatch(AlterAction);
            }
        }

        /// <summary>
        /// Uses the Opponent passed with the signal, not the injected property of the same name. It
        /// acts only in a multiplayer match against a bot.
        /// </summary>
        public void setSpellForBots(WelraVia.JB.Collection.ISpellCollection SpellCollection ,IOpponent Opponent)
        {
            if (Episode.EpisodeType == WelraVia.JB.Episodes.EpisodeType.Multiplayer && Episode.OpponentIsAI)
            {
                this.SpellStrategy.Strategy(SpellCollection, Opponent);
            }
        }
        
    }
}
