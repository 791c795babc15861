using UnityEngine;
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Game
{
    /// <summary>
    /// Hero that picks one opposing character on every action tick, turns to it in melee range and
    /// raises ThrowObjectSignal from its throw animation.
    /// </summary>
    public class MowgliView : CharacterView
    {
        /// <summary>
		/// This signal indicates that a throw object event has been raised
		/// </summary>
		public Signal<GameObject> ThrowObjectSignal { get; set;}

        /// <summary>
        /// Injected signal using for setting mowgli's attack distance through AI.
        /// </summary>
		[Inject]
		public SetMowgliAttackThroughAISignal SetMowgliAttackThroughAISignal { get; set;}

        /// <summary>
        /// Injected signal using for receiving mowgli's attack distance.
        /// </summary>
        [Inject]
		public SetMowgliAttackSignalBack SetMowgliAttackSignalBack { get; set;}

        /// <summary>
        /// Injected service using for getting card information.
        /// </summary>
        [Inject]
		public ICharacterCollectionsService CharacterCollectionsService { get;set; }

        /// <summary>
        /// Injected service using for getting card information.
        /// </summary>
        [Inject]
		public ICharacterCollection characterCollection { get; set; }
        /// <summary>
        /// Set only by RecieveAIData; stays 0 until the AI reply arrives, and 0 matches no branch
        /// of the AI targeting in SetTarget.
        /// </summary>
        private int levelForAI;
		public void Initialize()
		{
			// Runs before anything below because the later steps read Character, Animator and the
			// special-effect setup that this prepares.
			CharacterViewInitialization (); // Initializing
			InitializeSpecialEffect (); // Initializing special effects
			Influences = new List<Influence> ();

			ThrowObjectSignal = new Signal<GameObject>(); // Creating new signal
			ClickedSignal = new Signal();
			// Looks up a child tagged with the character name plus "Hand"; if no such child
			// exists, .transform throws and the rest of Initialize never runs.
			ProjectileStartPosition = GameUtility.FindChildWithTag(gameObject, Character.Name + "Hand").transform; // Setting start point of projectile
			SetAttackType ();
			Animator.SetBool ("IsTargetNull", true);
			// The listener is added before ToSetAI dispatches its request, so a reply that comes
			// back at once is not missed.
			SetMowgliAttackSignalBack.AddListener(RecieveAIData); 
			ToSetAI();
		}

        /// <summary>
        /// Starts the action loop.
        /// </summary>
        /// <param name="startInSeconds">Start in seconds.</param>
        public void StartActionLoop(float startInSeconds)
		{
			// ActionLoopType is passed to InvokeRepeating as a method name, so it has to name a
			// method on this component; it then runs every 0.1 s after the start delay.
			InvokeRepeating(ActionLoopType, startInSeconds, 0.1f);
		}
        bool isMultiplayer = false;
		public override void MultiplayerActionLoop()
		{	
            // Once this loop has run, SetTarget treats the hero as a multiplayer character for the
            // rest of its life, and non-player copies use the AI targeting.
            isMultiplayer = true;
			// With no active influence the attack type falls back to 0, the plain non-attack state
			// also used when out of range.
			if (Influences.Count <= 0 && Animator != null) 
			{
				Animator.SetInteger ("AttackType", 0);	
			}
			if (CharacterPositionType != CharacterPositionType.Dead) 
			{
				TargetCharacter = SetTarget ();
				if (TargetCharacter != null) 
				{
					Animator.SetBool ("IsTargetNull", false);
					// Only the x axis counts, so a target in another lane at the same x is still
					// in melee range.
					float distance = Mathf.Abs (transform.position.x - TargetCharacter.transform.position.x);
					if (distance <= MeleeRange) 
					{
						transform.LookAt (TargetCharacter.transform);
						// AttackType 3 starts the throw animation, whose event calls ThrowObject.
						Animator.SetInteger ("AttackType", 3);
					} 
					else 
					{
						Animator.SetInteger ("AttackType", 0);
					}
				} 
				else 
				{
					Animator.SetBool ("IsTargetNull", true);
				}
			}
		}

        /// <summary>
        /// Stories the mode action loop.
        /// </summary>
        public override void StoryModeActionLoop()
		{
            // The this != null check catches a destroyed Unity object, whose overloaded comparison
            // reports it as null while the C# reference is still alive.
            if (this != null && Animator != null && CharacterPositionType != CharacterPositionType.Dead)
            {
                TargetCharacter = SetTarget();
                
                if (TargetCharacter != null)
                {
                    Animator.SetBool("IsTargetNull", false);
                    
                    float distance = Mathf.Abs(transform.position.x - TargetCharacter.transform.position.x);

                    if (distance <= MeleeRange)
                    {
                        transform.LookAt(TargetCharacter.transform);
						Animator.SetInteger ("AttackType", 3);
                    }
                    else
                    {
						Animator.SetInteger ("AttackType", 0);
                    }
                }
                else
                {
                    Animator.SetBool("IsTargetNull", true);
                }
            }
		}

        /// <summary>
        /// Set the target of mowgii.
        /// </summary>
        /// <returns>The target.</returns>
        private CharacterView SetTarget()
		{
			// Returns null when the opposing side has no character with health above 0, for
			// example an empty list.
			CharacterView nextTarget = null;
			float minDistance = float.MaxValue;
			// Enemies are always taken from the side opposite to this character.
			List<CharacterView> allCharacters = IsPlayerCharacter ? InGameCharacters.OpponentCharacters : InGameCharacters.PlayerCharacters;
            List<string> availableCards = CharacterCollectionsService.GetAllAvailableHeroCards(characterCollection);
            // Nearest-by-x targeting applies to player-side characters and to any character
            // outside multiplayer; only the opponent hero in multiplayer uses levelForAI.
            if (!isMultiplayer || IsPlayerCharacter) // Targetting function for both Single player mode, multiplayer and story mode.
            {
                foreach (CharacterView character in allCharacters)
                {
                    if (character.Character.InGameHealth > 0)
                    {
                        // Strict comparison, so on equal distance the first character in list
                        // order wins.
                        if (minDistance > Mathf.Abs(gameObject.transform.position.x - character.transform.position.x))
                        {
                            minDistance = Mathf.Abs(gameObject.transform.position.x - character.transform.position.x);
                            nextTarget = character;
                        }
                    }
                }  
            }
            else // targetting function used in multiplayer for AI opponent mowgli
            {
                if(levelForAI == 2) // Mowgli used min distance by default for AI function. Particularly for low level of AI.
                {
                    foreach (CharacterView character in allCharacters)
                    {
                        if (character.Character.InGameHealth > 0)
                        {
                            if (minDistance > Mathf.Abs(gameObject.transform.position.x - character.transform.position.x))
                            {
                                minDistance = Mathf.Abs(gameObject.transform.position.x - character.transform.position.x);
                                nextTarget = character;
                            }
                        }
                    }  
                }
                else if(levelForAI == 1) // Mowgli used max health by default for AI function which imitate Sher Khan AI.
                {
                    // Level 1 prefers the living character with the highest influenced health
                    // among those whose name is not in availableCards; on a tie the first one
                    // found is kept.
                    nextTarget = null;
                    foreach(CharacterView character in allCharacters)
                    {
                        if (!availableCards.Contains(character.name))
                        {
                            if (character.Character.InGameHealth > 0)
                            {
                                if (nextTarget == null)
                                {
                                    nextTarget = character;
                                }
                                if (nextTarget.GetInfluencedHealth() < character.GetInfluencedHealth())
                                {
                                    nextTarget = character;
                                }
                                    
                            }
                        }
                        // This runs whether or not the character is alive, so RealTargetCharacter
                        // ends up as the last listed character whose name is in availableCards.
                        if (availableCards.Contains(character.name))
                        {
                            RealTargetCharacter = character;
                        }
                    }
                    // When no character qualified, it falls back to RealTargetCharacter, which can
                    // be dead or left over from an earlier call.
                    if (nextTarget == null)
                    {
                        nextTarget = RealTargetCharacter;
                    }
                }
                else if(levelForAI == 3) // Mowgli used Max attack by default for AI function which imitate Kaa AI.
                {
                    // Level 3 prefers the living character with the highest influenced attack
                    // among those whose name is in availableCards.
                    nextTarget = null;
                    foreach(CharacterView character in allCharacters)
                    {
                        if (availableCards.Contains(character.name))
                        {
                            if (character.Character.InGameHealth > 0)
                            {
                                
                                if(nextTarget == null)
                                {
                                    nextTarget = character;
                                }
                                if (nextTarget.GetInfluencedAttack() < character.GetInfluencedAttack())
                                {
                                    nextTarget = character;
                                }
                                    
                            }
                        }
                        if (availableCards.Contains(character.name))
                        {
                            RealTargetCharacter = character;
                        }
                    }
                    if (nextTarget == null)
                    {
                        nextTarget = RealTargetCharacter;
                    }
                }
            }
            // Any levelForAI other than 1, 2 or 3 leaves the result null, and the hero then stands
            // idle.
            return nextTarget;
		}

        /// <summary>
        /// Invoked from the Throw Animation
        /// </summary>
        public void ThrowObject()
        {
            // No throw is raised when there is no target, but skill points and influence are still
            // processed for every animation event.
            if (TargetCharacter != null) {
				ThrowObjectSignal.Dispatch (TargetCharacter.gameObject); // Raising ThrowObjectSignal.
			}
			CheckForSkillPoints ();
			// Each throw uses up one step of the active influences.
			ReduceInfluence ();
        }

        /// <summary>
        /// Setting AI Function.
        /// </summary>
        public void ToSetAI()
        {
            // Asks for the AI level; the answer comes back through SetMowgliAttackSignalBack into
            // RecieveAIData.
            SetMowgliAttackThroughAISignal.Dispatch();
        }

        /// <summary>
        /// Retrieves the AI data.
        /// </summary>
        /// <param name="level">Level.</param>
        public void RecieveAIData(int level)
        {
            levelForAI = level;
        }
	}
}
