using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;

namespace WelraVia.JB.Game
{
	/// <summary>
	/// Connects a character view to projectile dispatch and damage signals.
	/// </summary>
	public class CharacterMediator : Mediator
    {
        /// <summary>
        /// Injected character view.
        /// </summary>
		[Inject]
		public CharacterView CharacterView{ get; set; }

        /// <summary>
        /// Injected character number.
        /// </summary>
		[Inject]
		public CharacterNumber CharacterNumber{ get; set; }

        [Inject]
        public EndGameSignal EndGameSignal { get; set; }
        
		[Inject]
		public ShootParticleFromToSignal ShootParticleFromToSignal{ get; set; }
		
        /// <summary>
        /// Overrided OnRegister function which use for setting projectile start position , setting recived signal and add listener.
        /// </summary>
        public override void OnRegister ()
		{
			// Ranged characters throw from a hand object found by tag across the whole scene; if
			// more than one character has the same name, any of those hands can be returned.
			CharacterView.ProjectileStartPosition = CharacterView.AttackType == AttackType.Range ? 
                                                                GameObject.FindWithTag(CharacterView.Character.Name + "Hand").transform : transform;
			
			CharacterView.ClickedSignal.AddListener (OnClick); // Adding each time a click is recieved the signal and respond OnClick();
			// A new HurtSignal is created here, so listeners added to it before registration are
			// dropped.
			CharacterView.HurtSignal = new Signal<int> ();
			CharacterView.HurtSignal.AddListener (CharacterView.TakeDamage); //Adding the damage function as listener
			Debug.Log("!!!Set HurtSignal listener...");
		}
		
        /// <summary>
        /// Throws the object towards specific direction.
        /// </summary>
        /// <param name="targetCharacterGO">Target character GO.</param>
		void ThrowObjectTowards (GameObject targetCharacterGO)
		{
			Debug.Log("Is this even being called?");
			ShootParticleFromToSignal.Dispatch (CharacterView, targetCharacterGO);
		}
        /// <summary>
        /// Deals the damage after animation.
        /// </summary>
        /// <returns>The damage after animation.</returns>
        /// <param name="targetCharacterView">Target character view.</param>
        /// <param name="time">Time.</param>
        private IEnumerator DealDamageAfterAnimation (CharacterView targetCharacterView, float time)
		{
			// Waits for the attack animation before applying damage.
			yield return new WaitForSeconds (time);
			Debug.Log(CharacterView.Character.Name+" is weak against "+CharacterView.Character.WeakAgainst.Count
				+" and strong against "+CharacterView.Character.StrongAgainst.Count+" characters");
            // By default the multiplier is 1; StrongAgainst is checked first, so a name in both
            // lists gets the strong multiplier.
            float counterMultiplicator = 1;
            if (CharacterView.Character.StrongAgainst.Contains(targetCharacterView.Character.Name))
            {
                counterMultiplicator = Const.StrongCounterMultiplicator;
            }
            else if (CharacterView.Character.WeakAgainst.Contains(targetCharacterView.Character.Name))
            {
                counterMultiplicator = Const.WeakCounterMultiplicator;
            }
            targetCharacterView.GetHurt(CharacterView.GetInfluencedAttack(), counterMultiplicator);
		}

        /// <summary>
        /// Overrided OnRemove signal which use for removing listener.
        /// </summary>
        public override void OnRemove()
        {
            // Removes the same listeners that OnRegister added, so a view that is registered again
            // does not fire them twice.
            CharacterView.ClickedSignal.RemoveListener(OnClick);
            CharacterView.HurtSignal.RemoveListener(CharacterView.TakeDamage);
        }
		
        /// <summary>
        /// Listener of ClickedSignal.
        /// </summary>
		void OnClick ()
		{
		
		}
	}
}
