using System;
using System.Collections;
using System.Collections.Generic;

using strange.extensions.command.impl;
using UnityEngine;

using WelraVia.JB.Collection;

namespace WelraVia.JB
{
	/// <summary>
	/// Heals active characters for the time passed since the last activity, then keeps healing one
	/// point per HealFrequency_Sec of game time.
	/// </summary>
	public class HealWithTimeCommand : Command
	{
		public int HealAmount;

		public HealWithTimeCommand ()
		{

		}

		[Inject]
		public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
		[Inject]
		public IPlayer Player { get; set; }
		[Inject]
		public IRoutineRunner RoutineRunner { get; set; }

		public override void Execute ()
		{
			HealAmount = TimeUtil.GetHealQuantum (Player.LastActivity, DateTime.Now);

			HealAllCharacters (HealAmount);

			SetTimer ();
		}

		/// <summary>
		/// Healing is capped at Health: at 8 of 10 with a quantum of 5, health becomes 10, not 13.
		/// </summary>
		private void HealAllCharacters (int healQuantum)
		{
			foreach (KeyValuePair<string, Character> pair in ActiveCharacterCollection) {
				if(pair.Value.CurrentHealth < pair.Value.Health){
					if(pair.Value.CurrentHealth + healQuantum <= pair.Value.Health){
						pair.Value.CurrentHealth += healQuantum;
					}else{
						pair.Value.CurrentHealth = pair.Value.Health;
					}
				}
			}
		}

		/// <summary>
		/// A coroutine of the shared runner, so it heals on Unity's main thread between frames, and
		/// it stops with the app and goes on when it resumes.
		/// </summary>
		private IEnumerator HealCharacters ()
		{
			while (true) {
				yield return new WaitForSeconds (TimeUtil.HealFrequency_Sec);
				foreach (KeyValuePair<string, Character> pair in ActiveCharacterCollection) {
					if(pair.Value.CurrentHealth < pair.Value.Health){
						pair.Value.CurrentHealth += 1;
					}
				}
			}
		}

		private void SetTimer ()
		{
			RoutineRunner.StartRoutine (HealCharacters ());
		}
	}
}
