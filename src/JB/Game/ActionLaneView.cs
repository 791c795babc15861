/*
 * Clickable lane object that raises ClickedSignal when the mouse is pressed on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
	public class ActionLaneView : View
	{
		public Transform SpawnPoint;

        public GameLane LaneNumber;

		public bool frontLane;

		public bool shouldBeActive = true;

		/// <summary>
		/// Null until Initialize runs; the mediator calls Initialize on registration.
		/// </summary>
		internal Signal ClickedSignal
		{
			get;
			set;
		}

		public void Initialize ()
		{
			this.ClickedSignal = new Signal ();
		}

		public void LateUpdate ()
		{
		}

		/// <summary>
		/// Unity calls this for a mouse press on the object's collider.
		/// </summary>
		private void OnMouseDown()
		{
				this.ClickedSignal.Dispatch();
		}


		private IEnumerator ReactivateLane(ActionLaneView selectedLane)
		{
			yield return new WaitForSeconds(2.0f);

			gameObject.SetActive(true);
		
		}
	}
}
