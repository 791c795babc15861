/*
 * Connects a lane view's click to the game-wide lane selection signal, passing the clicked view
 * and whether it is the front lane.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
	[Mediates(typeof(ActionLaneView))]
	public class ActionLaneMediator : Mediator
	{
		[Inject]
		public ActionLaneView ActionLaneView{ get; set; }
		
		[Inject]
		public LaneSelectedSignal LaneSelectedSignal{ get; set; }

		public override void OnRemove ()
		{
			this.ActionLaneView.ClickedSignal.RemoveListener (OnLaneSelect);
		}

		public override void OnRegister ()
		{
			// Initialize creates a fresh signal, so the listener must be added after it or it
			// would be lost.
			this.ActionLaneView.Initialize ();
			this.ActionLaneView.ClickedSignal.AddListener (OnLaneSelect);
		}

		
		private void OnLaneSelect()
		{
			this.LaneSelectedSignal.Dispatch(this.ActionLaneView, this.ActionLaneView.frontLane);
		}
	}
}
