/*
 * Moves a melee character along the x axis, finds characters within melee range on each frame and
 * drives Animator flags for engaging opponents, noticing friends and waiting behind same-lane
 * characters. Initialize, also reached through LateInitialize, caches components and sets up the
 * animator. In multiplayer it also asks for an AI level by dispatching one signal and stores the
 * integer that comes back on another. Until Initialize completes with a Character set, Update does
 * nothing. After that, Update sends opposing characters in multiplayer to the AI loop and all
 * others to the story loop, while FixedUpdate moves the character when the animator's CanWalk flag
 * is set in the drop zone. The loops share walk, TargetCharacter and RealTargetCharacter, and can
 * trigger a camera effect when a hit would finish the last character on a side.
 */
using UnityEngine;
using System.Collections.Generic;
using WelraVia.JB.Episodes;

namespace WelraVia.JB.Game
{
    /// <summary>
    /// Reads and sets members of the CharacterView base, such as Animator, InGameCharacters,
    /// MeleeRange and SomeOneInRange, and overrides its MultiplayerActionLoop and
    /// StoryModeActionLoop.
    /// </summary>
    public class SherkhanView : CharacterView
    {
        /// <summary>
        /// Injected service which use for getting current episode type.
        /// </summary>
        [Inject]
        public IEpisode Episode { get; set; }

        /// <summary>
        /// Dispatched by ToSetAI with no payload to request an AI level; the answer is expected on
        /// SetAttackSignalBack.
        /// </summary>
        [Inject]
        public SetAttackThroughAISignal SetAttackThroughAISignal { get; set; }
        /// <summary>
        /// Carries the AI level back as an int; Initialize subscribes RecieveAIData to it.
        /// </summary>
        [Inject]
        public SetAttackSignalBack SetAttackSignalBack { get; set; }

        /// <summary>
        /// Reset to 1 at the start of each pass of the story and AI loops and cleared to 0 once an
        /// opponent is engaged or a same-lane character blocks; it only gates retargeting inside
        /// those loops, and FixedUpdate does not read it.
        /// </summary>
        int walk = 1; //this is the flag used to determine the movement of character
        /// <summary>
        /// Stays 0 until RecieveAIData runs; only the AI loop reads it, where a value of 2 or more
        /// lets a stronger opponent replace RealTargetCharacter.
        /// </summary>
        private int levelForAI ;
        /// <summary>
        /// Cached once in Initialize so Update compares a field instead of asking the episode
        /// service each frame.
        /// </summary>
        EpisodeType episodeType;
        /// <summary>
        /// Null until Initialize runs; FixedUpdate, both story loops, FaceTarget and OnGUI read it.
        /// </summary>
        Transform cacheTransform;
        public AudioSource cacheAudioSource;

        /// <summary>
        /// this function used for storing component references of game objects.
        /// </summary>
        public void Initialize()
		{
            // Storing the reference to the character object
            cacheTransform = gameObject.GetComponent<Transform>();
            // Can be null if the object has no AudioSource; the loops only play it when the base
            // flag hasAudioSource is set.
            cacheAudioSource = this.GetComponent<AudioSource>();
			// Without a Character the method stops before subscribing and before setting
			// isInitialized, so Update stays idle.
			if (Character == null) {
				return;
			}
            // Subscribed before ToSetAI dispatches below, so a reply sent during that dispatch
            // still reaches RecieveAIData.
            SetAttackSignalBack.AddListener(RecieveAIData);

            
            //Setting up initial parameters
            CharacterViewInitialization ();
			// Falls back to the component on this object when base setup left Animator unassigned,
			// since the next line needs it.
			if (Animator == null) {
				Animator = GetComponent<Animator> ();
			}
			Animator.SetFloat ("WalkAnimationSpeed", WalkAnimationSpeed); // Setting up animation Speed
			InitializeSpecialEffect (); // Initializing special effects

			SetAttackType ();
			// Stores the Transform reference itself rather than its current values, so it follows
			// later movement.
			CharacterInitialTransform = transform;
			Influences = new List<Influence> ();
            episodeType = Episode.EpisodeType;
            // Set only after all setup so that Update never runs the loops on a partly initialized
            // view.
            isInitialized = true;
            // Only multiplayer episodes request an AI level; elsewhere levelForAI keeps its
            // current value, 0 on the first run.
            if(Episode.EpisodeType == EpisodeType.Multiplayer)
            {
                ToSetAI();
            }
			
		}

        /// <summary>
        /// Late call for behaviour init
        /// </summary>
        
		public void LateInitialize()
		{
			// Delegates to Initialize with no extra steps.
			Initialize ();
		}
        

        public void Step()
        {

       }

		private void FixedUpdate()
		{
			// The animator's CanWalk flag, not the walk field, decides whether the character
			// moves.
			bool canWalk = Animator.GetBool ("CanWalk");
			if (canWalk && CharacterPositionType == CharacterPositionType.DropZone) 
			{ 
                // In a ready multiplayer match the spawn delay counts down here and movement
                // waits; a delay of 0.5 at a 0.02 fixed step holds the character for 25 steps.
                if (MultiplayerService.IsMultiplayerMatch && MultiplayerService.IsReady && SpawnDelayInSeconds > 0)
                {
                    SpawnDelayInSeconds -= Time.deltaTime;
                    return;
                }
					
				
				Animator.speed = WalkAnimationSpeed;
				
				
				Vector3 position = cacheTransform.position;
				// MovementSpeed is a vector scaled by the step time (Time.deltaTime inside
				// FixedUpdate is the fixed step); a speed of (2,0,0) at 0.02 moves a player +0.04
				// and an opponent -0.04 in x.
				position += IsPlayerCharacter ? MovementSpeed * Time.deltaTime : -MovementSpeed * Time.deltaTime;
				cacheTransform.position = position;
                
			}
		}

        /// <summary>
        /// Checks for someone in range.
        /// </summary>
        private void CheckForSomeoneInRange()
        {
            // Recomputed from scratch each call: any other live character within MeleeRange on the
            // x axis sets the flag.
            SomeOneInRange = false;
            // Iterates a snapshot, so the loop is unaffected if AliveCharacters changes while it
            // runs.
            List<CharacterView> allCharacters = new List<CharacterView>(InGameCharacters.AliveCharacters);

            foreach (CharacterView character in allCharacters)
            {
                if (character != this)
                {
                    if (Mathf.Abs(transform.position.x - character.transform.position.x) <= MeleeRange)
                    {

                        SomeOneInRange = true;
                        // XOR is true only when exactly one of the two is a player character, so
                        // only opposite-side characters become the target; with several in range
                        // the last in list order wins.
                        if (IsPlayerCharacter ^ character.IsPlayerCharacter)
                        {
                            TargetCharacter = character;
                        }
                    }
                }
            }
        }
        void Update()
		{
            // Skips everything until Initialize has completed with a Character.
            if (!isInitialized)
                return;
            // Dead is called, but the frame still goes on into an action loop below.
            if (Character.InGameHealth <= 0)
            {
                Dead();
            }
            // Only opposing characters in a multiplayer episode use the AI loop; player characters
            // in multiplayer and every character in other episodes use StoryModeActionLoop.
            if (episodeType == EpisodeType.Multiplayer && !IsPlayerCharacter) // if its multiplayer forward to AI method for opponent characters.
            {
                StoryModeActionLoopUsingAI();
            }

            else // Forwarding to story mode action loop method for Single player , story mode.
            {
                StoryModeActionLoop();
            }
		}
        public override void MultiplayerActionLoop()
        {

            
            // No combat logic runs while a multiplayer spawn delay remains; FixedUpdate counts
            // that delay down.
            if (MultiplayerService.IsMultiplayerMatch && SpawnDelayInSeconds > 0)
                return;
			if (CharacterPositionType != CharacterPositionType.Dead) 
			{

				

				// deploySoundPlayed limits the deploy sound to the first pass in the drop zone.
				if (hasAudioSource && CharacterPositionType == CharacterPositionType.DropZone && !deploySoundPlayed)
				{
					GetComponent<AudioSource> ().Play ();
					deploySoundPlayed = true;
				}
                // Flags are cleared first and raised again by the loop, so they reflect only this
                // pass.
                SomeOneInRange = false;
                if (Influences.Count <= 0 && Animator != null)
                {
                    Animator.SetInteger ("AttackType", 0);
                }
                if(Animator != null)
				Animator.SetBool ("SomeOneInRange", SomeOneInRange);

                List<CharacterView> allCharacters = new List<CharacterView>(InGameCharacters.AliveCharacters);

                foreach (CharacterView character in allCharacters)
                {
                    // Inactive objects are skipped here, which the story loops do not check.
                    if (character != this && character.transform.gameObject.activeInHierarchy && CharacterPositionType == CharacterPositionType.DropZone)
                    {
                        float distance = Mathf.Abs(transform.position.x - character.transform.position.x);
                        if (distance <= MeleeRange)
                        {
                            SomeOneInRange = true;
                            Animator.SetBool("SomeOneInRange", SomeOneInRange);
                           
							// Opposite-side characters become the target and switch the animator
							// to AttackAnimationSpeed; same-side ones only raise
							// IsFriendlyCharacter.
							if (IsPlayerCharacter ^ character.IsPlayerCharacter)
							{
								
								Animator.SetBool ("IsOpponentCharacter", true);
								TargetCharacter = character;
								transform.LookAt (TargetCharacter.transform);
								Animator.speed = AttackAnimationSpeed;
							} 
							else 
							{
								Animator.SetBool ("IsFriendlyCharacter", true);
							}

							if (CurrentLane != character.CurrentLane) 
							{
								Animator.SetBool ("IsSameLane", false);
							} 
							else 
							{
								Animator.SetBool ("IsSameLane", true);
								// The order test depends on the neighbor's side. A player-side
								// neighbor at larger x, or an opponent-side neighbor at smaller x,
								// sets WaitForFriendlyCharacter. For example, this character at x
								// 2 and a player-side one at x 3 gives true.
								if (character.IsPlayerCharacter) 
								{
									if (transform.position.x < character.transform.position.x) 
									{
										Animator.SetBool ("WaitForFriendlyCharacter", true);
									} 
									else 
									{
										Animator.SetBool ("WaitForFriendlyCharacter", false);
									}
								} 
								else 
								{
									if (transform.position.x > character.transform.position.x) 
									{
										Animator.SetBool ("WaitForFriendlyCharacter", true);
									} 
									else 
									{
										Animator.SetBool ("WaitForFriendlyCharacter", false);
									}
								}
							}
						} 

					}
				}
				// With nothing in range, all interaction flags clear and rotation returns to
				// DefaultRotation.
				if (!SomeOneInRange) 
				{
					Animator.SetBool ("WaitForFriendlyCharacter", false);
					Animator.SetBool ("IsFriendlyCharacter", false);
					Animator.SetBool ("IsOpponentCharacter", false);
					transform.rotation = DefaultRotation;
					if (IsPlayerCharacter) {
						return;
					}
				}
			}
               
        }
       
        /// <summary>
        /// Turns part of the way on each call toward a rotation built from only the vertical part
        /// of the direction to t; a Slerp factor of deltaTime*5 covers 10% of the remaining angle
        /// at a 0.02 step.
        /// </summary>
        void FaceTarget(Transform t)
		{
			// Getting player direction
			Vector3 PlayerDirection = (t.position - cacheTransform.position).normalized;
			// Rotate Gun and Enemy to Player
			Quaternion LookRotation = Quaternion.LookRotation(new Vector3(0, PlayerDirection.y, 0));
			cacheTransform.rotation = Quaternion.Slerp(cacheTransform.rotation, LookRotation, Time.deltaTime * 5);
		}

        /// <summary>
        /// Stories the mode action loop.
        /// </summary>
        public override void StoryModeActionLoop()
        {
            // Each pass rebuilds the in-range state from a snapshot of alive characters; the first
            // opponent in range becomes the target, and later ones only if a lane check in between
            // set walk back to 1.
            if (this != null && Animator != null && CharacterPositionType != CharacterPositionType.Dead)
            {
                if (hasAudioSource && CharacterPositionType == CharacterPositionType.DropZone && !deploySoundPlayed)
                {
                    cacheAudioSource.Play();
                    deploySoundPlayed = true;
                }

                SomeOneInRange = false;
                walk = 1;
                if (Influences.Count <= 0 && Animator != null)
                {
                    Animator.SetInteger("AttackType", 0);
                }
                if (Animator != null)
                    Animator.SetBool("SomeOneInRange", SomeOneInRange);

                List<CharacterView> allCharacters = new List<CharacterView>(InGameCharacters.AliveCharacters);

                foreach (CharacterView character in allCharacters)
                {
                    if (character != this && CharacterPositionType == CharacterPositionType.DropZone)
                    {
                        if (Mathf.Abs(cacheTransform.position.x - character.transform.position.x) <= MeleeRange)
                        {

                            SomeOneInRange = true;
                            Animator.SetBool("SomeOneInRange", SomeOneInRange);
                            // Engaging an opponent clears walk, so a later opponent in the same
                            // pass does not retarget unless the lane check below sets walk back to
                            // 1.
                            if (IsPlayerCharacter ^ character.IsPlayerCharacter)
                            {
                                if (walk == 1)
                                {
                                    Animator.SetBool("IsOpponentCharacter", true);
                                    TargetCharacter = character;
                                    cacheTransform.LookAt(TargetCharacter.transform);
                                }
                                walk = 0;
                            }
                            else
                            {
                                Animator.SetBool("IsFriendlyCharacter", true);
                            }

                            if (CurrentLane != character.CurrentLane)
                            {
                                Animator.SetBool("IsSameLane", false);
                            }
                            else
                            {
                                Animator.SetBool("IsSameLane", true);
                                // In the same lane, a player-side neighbor to the right or an
                                // opponent-side neighbor to the left makes this wait and clears
                                // walk; otherwise walk returns to 1.
                                if (character.IsPlayerCharacter)
                                {
                                    if (cacheTransform.position.x < character.transform.position.x)
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", true);
                                        walk = 0;
                                    }
                                    else
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", false);
                                        walk = 1;
                                    }
                                }
                                else
                                {
                                    if (cacheTransform.position.x > character.transform.position.x)
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", true);
                                        walk = 0;
                                    }
                                    else
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", false);
                                        walk = 1;
                                    }
                                }
                            }
                            // Runs for every in-range character with the current target, which is
                            // still whatever it was before this pass if no opponent has been
                            // reached yet.
                            CheckForGameSpecialEffect(TargetCharacter);
                        }
                        else
                        {
                            // An out-of-range character clears the flags only while nothing
                            // earlier in the list was in range; a later in-range character raises
                            // them again.
                            if (!SomeOneInRange)
                            {
                                Animator.SetBool("WaitForFriendlyCharacter", false);
                                Animator.SetBool("IsFriendlyCharacter", false);
                                Animator.SetBool("IsOpponentCharacter", false);
                                cacheTransform.rotation = DefaultRotation;
                            }
                            if (IsPlayerCharacter)
                            {
                                continue;
                            }

                        }
                    }
                }
            }
            
        }

        void OnGUI()
        {
            // Draws a 5-unit line in the Scene view along the side's direction: +x for player
            // characters, -x for opponents.
            if(IsPlayerCharacter)
            Debug.DrawLine(cacheTransform.position, cacheTransform.position + new Vector3(5,0,0));
            else
                Debug.DrawLine(cacheTransform.position, cacheTransform.position + new Vector3(-5, 0, 0));
        }
        /// <summary>
        /// The parameter hides the TargetCharacter property inside this method.
        /// </summary>
        private void CheckForGameSpecialEffect(CharacterView TargetCharacter)
        {
            bool targetingLastOpponentCharacter = false;
            // Decides whether the target is the only one left on its side; a null target falls
            // through to checking the opponent count.
            if (TargetCharacter != null && TargetCharacter.IsPlayerCharacter)
            {
                if (InGameCharacters.PlayerCharacters.Count == 1)
                {
                    targetingLastOpponentCharacter = true;
                }
            }
            else
            {
                if (InGameCharacters.OpponentCharacters.Count == 1)
                {
                    targetingLastOpponentCharacter = true;
                }
            }
            // Fires when one hit of this character's influenced attack would bring the target's
            // health to zero or below and that target is the last on its side; for example, health
            // 30 against attack 40 gives -10.
            if (TargetCharacter != null && ((TargetCharacter.Character.InGameHealth - GetInfluencedAttack()) <= 0) && targetingLastOpponentCharacter)
                SpecialCameraEffect (TargetCharacter);
        }

        /// <summary>
        /// Stories the mode action loop using AI.
        /// </summary>
        public void StoryModeActionLoopUsingAI()
        {
            // Same flow as StoryModeActionLoop, with RealTargetCharacter tracking the chosen
            // opponent for this pass.
            if (this != null && Animator != null && CharacterPositionType != CharacterPositionType.Dead)
            {
                if (hasAudioSource && CharacterPositionType == CharacterPositionType.DropZone && !deploySoundPlayed)
                {
                    cacheAudioSource.Play();
                    deploySoundPlayed = true;
                }

                SomeOneInRange = false;
                walk = 1;
                // Cleared every pass so the choice is made only among characters in range now.
                RealTargetCharacter = null;
                if (Influences.Count <= 0 && Animator != null)
                {
                    Animator.SetInteger("AttackType", 0);
                }
                if (Animator != null)
                    Animator.SetBool("SomeOneInRange", SomeOneInRange);

                List<CharacterView> allCharacters = new List<CharacterView>(InGameCharacters.AliveCharacters);

                foreach (CharacterView character in allCharacters)
                {
                    if (character != this && CharacterPositionType == CharacterPositionType.DropZone)
                    {
                        if (Mathf.Abs(cacheTransform.position.x - character.transform.position.x) <= MeleeRange)
                        {
                            SomeOneInRange = true;
                            Animator.SetBool("SomeOneInRange", SomeOneInRange);
                            if (IsPlayerCharacter ^ character.IsPlayerCharacter)
                            {
                                if (walk == 1)
                                {
                                    Animator.SetBool("IsOpponentCharacter", true);
                                    // TargetCharacter follows every opposing character reached
                                    // while walk is 1; the check below only decides whether
                                    // RealTargetCharacter moves to it.
                                    TargetCharacter = character;
                                    cacheTransform.LookAt(TargetCharacter.transform);
                                    if (RealTargetCharacter == null)
                                    {
                                        RealTargetCharacter = character;
                                    }
                                    else
                                    {
                                        // At level 2 or more a higher influenced attack wins: with
                                        // opponents of attack 10 and then 25 both reached while
                                        // walk is 1, RealTargetCharacter ends on the 25; at lower
                                        // levels it keeps the first.
                                        if (character.GetInfluencedAttack() > RealTargetCharacter.GetInfluencedAttack() && levelForAI >= 2)
                                        {
                                            TargetCharacter = character;
                                            Animator.SetBool("IsOpponentCharacter", true);
                                            cacheTransform.LookAt(TargetCharacter.transform);
                                            RealTargetCharacter = character;
                                        }
                                    }
                                }
                                walk = 0;
                            }
                            else
                            {
                                Animator.SetBool("IsFriendlyCharacter", true);
                            }

                            if (CurrentLane != character.CurrentLane)
                            {
                                Animator.SetBool("IsSameLane", false);
                            }
                            else
                            {
                                Animator.SetBool("IsSameLane", true);
                                if (character.IsPlayerCharacter)
                                {
                                    if (cacheTransform.position.x < character.transform.position.x)
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", true);
                                        walk = 0;
                                    }
                                    else
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", false);
                                        walk = 1;
                                    }
                                }
                                else
                                {
                                    if (cacheTransform.position.x > character.transform.position.x)
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", true);
                                        walk = 0;
                                    }
                                    else
                                    {
                                        Animator.SetBool("WaitForFriendlyCharacter", false);
                                        walk = 1;
                                    }
                                }
                            }
                            CheckForGameSpecialEffect(TargetCharacter);
                        }
                        else
                        {
                            if (!SomeOneInRange)
                            {
                                Animator.SetBool("WaitForFriendlyCharacter", false);
                                Animator.SetBool("IsFriendlyCharacter", false);
                                Animator.SetBool("IsOpponentCharacter", false);
                                cacheTransform.rotation = DefaultRotation;
                            }
                            if (IsPlayerCharacter)
                            {
                                continue;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the AI.
        /// </summary>
        public void ToSetAI()
        {
            // Requests the AI level; the reply comes back through SetAttackSignalBack to
            // RecieveAIData.
            SetAttackThroughAISignal.Dispatch();
        }

        /// <summary>
        /// Retrieves the AI data.
        /// </summary>
        /// <param name="level">Level.</param>
        public void RecieveAIData(int level)
        {
            // Stored as given; the AI loop reads it on the following passes.
            levelForAI = level;
        }
    }
}
