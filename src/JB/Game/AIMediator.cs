/*
 * Drives the computer opponent during a match by reacting to game signals. On the first
 * InitializeAISignal it does one of two things. In tournament and multiplayer episodes it sets
 * difficulty levels from the player's streaks. Otherwise it requests AI spells and levels up the
 * AI deck to match the player's characters. Either way it schedules a repeating Unity Invoke for
 * each opponent spell; each scheduled method rolls a chance, checks a board condition, dispatches
 * DeploySpellSignal once and lowers a shared spell count. On each player end-turn it runs the
 * attack coroutine and then signals the opponent end-turn, which places AI characters and lowers
 * their turn counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelraVia.JB.Episodes;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
    [Mediates(typeof(AIView))]
    public class AIMediator : Mediator
    {
        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public SetStrategySignal SetStrategySignal { get; set; }

        [Inject]
        public AIView AIView { get; set; }

        [Inject]
        public SetAISpellsSignal SetAISpellsSignal { get; set; }

        [Inject]
        public IOpponent Opponent { get; set; }

        [Inject]
        public InitializeAISignal InitializeAISignal { get; set; }

        [Inject]
        public EndTurnSignal EndTurnSignal { get; set; }

        [Inject]
        public ILevelUpConfig LevelUpConfig { get; set; }

        /// <summary>
        /// Built here rather than injected, with HighestAttackFirstStrategy as its comparer;
        /// EndTurnRoutine runs it after each player turn.
        /// </summary>
        private IAttackStrategy AttackStrategy { get; set; } = new AttackStrategy(new HighestAttackFirstStrategy());

        [Inject]
        public IEntryPointsStrategy EntryPointsStrategy { get; set; }

        [Inject]
        public DeploySpellSignal DeploySpellSignal { get; set; }

        [Inject]
        public IEpisode Episode { get; set; }

        /// <summary>
        /// InitializeAI is attached with AddOnce, so only the first InitializeAISignal dispatch
        /// reaches it. OnEndTurn stays attached until OnRemove. The strategy signal is dispatched
        /// after both listeners exist.
        /// </summary>
        public override void OnRegister()
        {
            InitializeAISignal.AddOnce(InitializeAI);
            EndTurnSignal.AddListener(OnEndTurn);
            SetStrategySignal.Dispatch();
        }

        /// <summary>
        /// Goes up by one for each spell DeploySpells schedules and down by one for each spell a
        /// deployment method dispatches. A deployment method that fires while it is zero calls
        /// CancelInvoke.
        /// </summary>
        private int NumberOfSpellsToDeploy = 0;

        /// <summary>
        /// InitializeAI sets these to 1, 2 or 3 in tournament and multiplayer episodes; otherwise
        /// they stay 0.
        /// </summary>
        private int attackStrategyLevel = 0;
        private int attackMowgliLevel = 0;
        private int spellDeploymentLevel = 0;
        private int deploymentStrategy = 0;


        public override void OnRemove()
        {
            EndTurnSignal.RemoveListener(OnEndTurn);
        }

        void InitializeAI(GameplayView gameplayView)
        {
            // The three streak checks run in sequence, so the last match wins. A win streak below
            // 2 always ends at level 2, even with a loss streak of 3. A win streak of 2 or more
            // gives 3, unless the loss streak is also 2 or more, which gives 1.
            if(Episode.EpisodeType == EpisodeType.Tournament || Episode.EpisodeType == EpisodeType.Multiplayer)
            {
                if (Player.WinStreak >= 2)
                {
                    attackStrategyLevel = 3;
                    attackMowgliLevel = 3;
                    spellDeploymentLevel = 3;
                    deploymentStrategy = 3;
                }
                if (Player.LossStreak >= 2)
                {
                    attackStrategyLevel = 1;
                    attackMowgliLevel = 1;
                    spellDeploymentLevel = 1;
                    deploymentStrategy = 1;
                }
                if (Player.WinStreak < 2)
                {
                    attackStrategyLevel = 2;
                    attackMowgliLevel = 2;
                    spellDeploymentLevel = 2;
                    deploymentStrategy = 2;
                }

                AIView.Initialize(gameplayView);

                // This branch schedules the spells already in Opponent.Spells without dispatching
                // SetAISpellsSignal first.
                DeploySpells();

            } else
            {
                // setAISpells dispatches SetAISpellsSignal before scheduling, so any spells set by
                // that dispatch are in place when DeploySpells reads Opponent.Spells.
                setAISpells();
                try
                {
                    // The view is initialized and the deck upgraded only when all three are
                    // present. Any exception inside is caught and dropped, and the AI keeps
                    // whatever levels were reached before it.
                    if (gameplayView != null && LevelUpConfig != null && AIView != null)
                    {
                        AIView.Initialize(gameplayView);

                        LevelBasedDeckUpgradeStrategy strategy = new LevelBasedDeckUpgradeStrategy();
                        strategy.UpgradeDeck(LevelUpConfig, AIView);
                    }
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// Fills each empty entry point with a randomly chosen character still in the Instantiation
        /// position. It moves that character to EntryPoint, stores it in the slot, shows its name
        /// on the slot label and marks the slot filled. The method is static and touches no
        /// mediator state.
        /// </summary>
        public static void AIDeployStrategy(List<EntryPointView> entryPoints, List<CharacterView> characters)
        {
            foreach (EntryPointView entryPointView in entryPoints)
            {
                if (entryPointView.IsEmpty)
                {
                    CharacterView characterView = AIDeployStrategyHelperMethod(characters);

                    if (characterView != null)
                    {
                        entryPointView.CharacterName.text = characterView.Character.Name;
                        characterView.CharacterPositionType = CharacterPositionType.EntryPoint;
                        entryPointView.Character = characterView;
                        entryPointView.IsEmpty = false;
                    }
                }
            }
        }

        /// <summary>
        /// Draws a random index and returns that character if it is still in Instantiation.
        /// Otherwise it recurses on only the Instantiation characters, where the first draw always
        /// succeeds. Example: with three characters of which only index 2 is in Instantiation, a
        /// draw of 0 recurses on a one-item list and returns it. An empty list, or an empty
        /// filtered list, gives null.
        /// </summary>
        private static CharacterView AIDeployStrategyHelperMethod(List<CharacterView> characters)
        {
            if (characters.Count == 0)
            {
                return null;
            }
            else
            {
                int randomCharacter = UnityEngine.Random.Range(0, characters.Count);

                return characters[randomCharacter].CharacterPositionType == CharacterPositionType.Instantiation ? characters[randomCharacter] : AIDeployStrategyHelperMethod(characters.FindAll(c => c.CharacterPositionType == CharacterPositionType.Instantiation));
            }
        }

        void setAISpells()
        {
            SetAISpellsSignal.Dispatch();
            DeploySpells();
        }

        /// <summary>
        /// For each opponent spell, schedules a repeating call to the private method named after
        /// the spell plus Deployment, so Growl calls GrowlDeployment. The first call comes after a
        /// random delay between 0.2 and 3 seconds, then it repeats every 0.2 seconds. The lookup is
        /// by name, so renaming a spell or its method breaks the link.
        /// </summary>
        void DeploySpells()
        {
            foreach (Spell spell in Opponent.Spells)
            {
                InvokeRepeating(spell.Name + "Deployment", UnityEngine.Random.Range(0.2f, 3f), 0.2f);

                NumberOfSpellsToDeploy += 1;
            }
        }

        /// <summary>
        /// Dispatching the opponent end-turn at the close of EndTurnRoutine re-enters this handler
        /// through the else branch. So each player end-turn leads to one attack pass, then
        /// placement at entry points and a turn-count tick for AI characters.
        /// </summary>
        private void OnEndTurn(EndTurnType type)
        {
            if (type == EndTurnType.Player)
            {
                StartCoroutine(EndTurnRoutine());
            }
            else
            {
                EntryPointsStrategy.PlaceCharactersAtEntryPoints(AIView);
                GameUtility.LowerTurnCountsAndResetAttackState(AIView.AICharacters);
            }
        }

        private IEnumerator EndTurnRoutine()
        {
            // Waits for the whole attack coroutine, including its 2.4 second pauses, before ending
            // the AI turn.
            yield return StartCoroutine(AttackStrategy.AttackPlayerCharacters(AIView));
            EndTurnSignal.Dispatch(EndTurnType.Opponent);
        }
        
        /// <summary>
        /// Becomes true once LastBlow is dispatched; later repeating calls then do nothing.
        /// </summary>
        private bool LastBlowDeploymentDone = false;

        private void LastBlowDeployment()
        {
            if(!LastBlowDeploymentDone)
            {
                // The integer Range returns 0 to 9, so only 6 to 9 pass: a 40 percent chance on
                // each call.
                bool castNow = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

                if (castNow)
                {
                    if (NumberOfSpellsToDeploy > 0)
                    {
                        // Casts for the first opponent character whose InGameHealth is below half
                        // its Health, for example 99 of 200, then breaks so at most one cast
                        // happens per call.
                        foreach (CharacterView character in InGameCharacters.OpponentCharacters)
                        {
                            if (character.Character.InGameHealth < (character.Character.Health / 2))
                            {
                                try
                                {
                                    // If no opponent spell is named LastBlow, Find yields null.
                                    // Anything the SpellVO or the dispatch then throws is logged,
                                    // the flag stays false, and later calls try again.
                                    SpellVO spellVO = new SpellVO(Opponent.Spells.Find(s => s.Name == "LastBlow"), false);
                                    DeploySpellSignal.Dispatch(spellVO);
                                    NumberOfSpellsToDeploy -= 1;
                                    LastBlowDeploymentDone = true;
                                    break;
                                }
                                catch (Exception e)
                                {
                                    UnityEngine.Debug.Log("Spell not found in opponent" + e.StackTrace.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        // CancelInvoke with no arguments stops every pending Invoke on this
                        // mediator, so once the count is zero all spell schedules end, not just
                        // this one.
                        CancelInvoke();
                    }
                }
            }
        }

        private bool SuperStrongDeploymentDone = false;

        private void SuperStrongDeployment()
        {
            if (!SuperStrongDeploymentDone)
            {
                bool castNow = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

                if (castNow)
                {
                    if (NumberOfSpellsToDeploy > 0)
                    {
                        // Needs at least two opponent characters in play.
                        if (InGameCharacters.OpponentCharacters.Count > 1)
                        {
                            try
                            {
                                SpellVO spellVO = new SpellVO(Opponent.Spells.Find(s => s.Name == "SuperStrong"), false);
                                DeploySpellSignal.Dispatch(spellVO);
                                NumberOfSpellsToDeploy -= 1;
                                SuperStrongDeploymentDone = true;
                            }
                            catch (Exception e)
                            {
                                UnityEngine.Debug.Log("Spell not found in opponent" + e.StackTrace.ToString());
                            }
                        }
                    }
                    else
                    {
                        CancelInvoke();
                    }
                }
            }
        }

        private bool GrowlDeploymentDone = false;

        private void GrowlDeployment()
        {
            if (!GrowlDeploymentDone)
            {
                bool castNow = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

                if (castNow)
                {
                    if (NumberOfSpellsToDeploy > 0)
                    {
                        if (InGameCharacters.OpponentCharacters.Count > 1)
                        {
                            try
                            {
                                SpellVO spellVO = new SpellVO(Opponent.Spells.Find(s => s.Name == "Growl"), false);
                                DeploySpellSignal.Dispatch(spellVO);
                                NumberOfSpellsToDeploy -= 1;
                                GrowlDeploymentDone = true;
                            }
                            catch (Exception e)
                            {
                                UnityEngine.Debug.Log("Spell not found in opponent");
                            }
                        }
                    }
                    else
                    {
                        CancelInvoke();
                    }
                }
            }
        }

        private bool CriticalHitsDeploymentDone = false;

        private void CriticalHitsDeployment()
        {
            if (!CriticalHitsDeploymentDone)
            {
                bool castNow = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

                // Also skipped once Charge has been dispatched, so CriticalHits never follows
                // Charge; ChargeDeployment has no matching check.
                if (castNow && !ChargeDeploymentDone)
                {
                    if (NumberOfSpellsToDeploy > 0)
                    {
                        // Needs at least three opponent characters in play, as does
                        // ChargeDeployment.
                        if (InGameCharacters.OpponentCharacters.Count > 2)
                        {
                            try
                            {
                                SpellVO spellVO = new SpellVO(Opponent.Spells.Find(s => s.Name == "CriticalHits"), false);
                                DeploySpellSignal.Dispatch(spellVO);
                                CriticalHitsDeploymentDone = true;
                                NumberOfSpellsToDeploy -= 1;
                            }
                            catch (Exception e)
                            {
                                UnityEngine.Debug.Log("Spell not found in opponent");
                            }
                        }
                    }
                    else
                    {
                        CancelInvoke();
                    }
                }
            }
        }

        private bool ChargeDeploymentDone = false;

        private void ChargeDeployment()
        {
            if (!ChargeDeploymentDone)
            {
                bool castNow = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

                if (castNow)
                {
                    if (NumberOfSpellsToDeploy > 0)
                    {
                        if (InGameCharacters.OpponentCharacters.Count > 2)
                        {
                            try
                            {
                                SpellVO spellVO = new SpellVO(Opponent.Spells.Find(s => s.Name == "Charge"), false);
                                DeploySpellSignal.Dispatch(spellVO);
                                ChargeDeploymentDone = true;
                                NumberOfSpellsToDeploy -= 1;
                            }
                            catch (Exception e)
                            {
                                UnityEngine.Debug.Log("Spell not found in opponent");
                            }
                        }
                    }
                    else
                    {
                        CancelInvoke();
                    }
                }
            }
        }

        private bool MegaGrowlDeploymentDone = false;

        private void MegaGrowlDeployment()
        {
            if (!MegaGrowlDeploymentDone)
            {

            }
        }

        private bool InvincibleDeploymentDone = false;

        private void InvincibleDeployment()
        {
            if (!InvincibleDeploymentDone)
            {
                bool castNow = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

                if (castNow)
                {
                    if (NumberOfSpellsToDeploy > 0)
                    {
                        // Looks only at the first opponent character and compares its InGameHealth
                        // with a fixed 30.
                        if (InGameCharacters.OpponentCharacters[0].Character.InGameHealth < 30)
                        {
                            try
                            {
                                SpellVO spellVO = new SpellVO(Opponent.Spells.Find(s => s.Name == "Invincible"), false);
                                DeploySpellSignal.Dispatch(spellVO);
                                InvincibleDeploymentDone = true;
                                NumberOfSpellsToDeploy -= 1;
                            }
                            catch (Exception e)
                            {
                                UnityEngine.Debug.Log("Spell not found in opponent");
                            }
                        }
                    }
                    else
                    {
                        CancelInvoke();
                    }
                }
            }
        }
    }
}
