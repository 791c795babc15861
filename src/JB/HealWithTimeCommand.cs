using System;
using System.Collections.Generic;
using System.Timers;

using strange.extensions.command.impl;

using WelraVia.JB.Collection;

namespace WelraVia.JB
{
	/// <summary>
	/// Heals active characters for the time passed since the last activity, then keeps healing one
	/// point per timer tick.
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

		public override void Execute ()
		{
			HealAmount = TimeUtil.GetHealQuantum (Player.LastActivity, DateTime.Now);

			HealAllCharacters (HealAmount);

			SetTimer ();
		}

		/// <summary>
		/// Healing is capped at Health: at 8 of 10 with a quantum of 5, health becomes 10, not 13.
		/// </summary>
		private void HealAllCharacters (int HealQuantum)
		{
			foreach (KeyValuePair<string, Character> pair in ActiveCharacterCollection) {
				if(pair.Value.CurrentHealth < pair.Value.Health){
					if(pair.Value.CurrentHealth + HealQuantum <= pair.Value.Health){
						pair.Value.CurrentHealth += HealQuantum;
					}else{
						pair.Value.CurrentHealth = pair.Value.Health;
					}
				}
			}
		}

		/// <summary>
		/// System.Timers raises Elapsed on a thread pool thread, not Unity's main thread.
		/// </summary>
		private void HealCharacters (object sender, ElapsedEventArgs e)
		{
			foreach (KeyValuePair<string, Character> pair in ActiveCharacterCollection) {
				if(pair.Value.CurrentHealth < pair.Value.Health){
					pair.Value.CurrentHealth += 1;
				}
			}
		}

		private void SetTimer ()
		{
			// The interval is in milliseconds, hence the conversion from seconds.
			Timer aTimer = new Timer ();
			// Hook up the Elapsed event for the timer.
			aTimer.Elapsed += new ElapsedEventHandler (HealCharacters);
			aTimer.Interval = TimeUtil.HealFrequency_Sec * 1000;
			aTimer.Start ();
		}
	}
}
