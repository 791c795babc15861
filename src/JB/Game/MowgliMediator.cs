/*
 * Sets up a MowgliView's action loop for the current episode and forwards its throw requests to
 * the shoot signal. Registration starts a coroutine that picks the loop type, initializes the view
 * before attaching the throw listener, and starts the loop. OnRemove detaches that listener.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using Welravia.Modules.RT.Service;
using WelraVia.JB.Episodes;

namespace WelraVia.JB.Game
{
	[Mediates(typeof(MowgliView))]
	public class MowgliMediator : Mediator
	{
		[Inject]
		public MowgliView MowgliView { get; set; }

		[Inject]
		public ShootParticleFromToSignal ShootParticleFromToSignal{ get; set; }
		
		[Inject]
		public IBaasRTMultiplayerService MultiplayerService { get; set; }
		
		[Inject]
		public IEpisode Episode { get; set; }

		public override void OnRegister()
		{
			StartCoroutine(CheckForMultiplayerService());
		}

		private IEnumerator CheckForMultiplayerService()
		{
			// Every non-Story type uses the multiplayer action loop.
			if(Episode.EpisodeType != EpisodeType.Story)
			{
				this.MowgliView.ActionLoopType = "MultiplayerActionLoop";
			}
			else
			{
				this.MowgliView.ActionLoopType = "StoryModeActionLoop";
			}

			this.MowgliView.Initialize();
			this.MowgliView.ThrowObjectSignal.AddListener(this.ThrowObjectTowards);

			if(Episode.EpisodeType == EpisodeType.Multiplayer)
            {
                // Multiplayer waits in half-second steps until the service reports ready, and
                // skips the wait when the opponent is AI; only then is Idle restarted from its
                // beginning and the loop started.
                while (!Episode.OpponentIsAI && !this.MultiplayerService.IsReady)
                {
                    yield return new UnityEngine.WaitForSeconds(0.5f);
                }


                this.MowgliView.Animator.Play("Idle", 0, 0.0f);

                this.MowgliView.StartActionLoop(0.1f);
            }
			else
			{
				this.MowgliView.StartActionLoop(1.0f);
			}

            UnityEngine.Debug.Log("-> Mowgli is ready.");
		}

		public override void OnRemove()
		{
			this.MowgliView.ThrowObjectSignal.RemoveListener (this.ThrowObjectTowards);
		}

		/// <summary>
		/// Null targets are dropped; otherwise the view and the target go to
		/// ShootParticleFromToSignal.
		/// </summary>
		private void ThrowObjectTowards(UnityEngine.GameObject target)
		{
			if (target != null)
			{
				this.ShootParticleFromToSignal.Dispatch (this.MowgliView, target);
			}
		}
	}
}
