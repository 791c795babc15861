/*
 * Shows or hides four action lanes every frame. A lane is shown unless some non-hero character
 * stands near it along x. Player characters in that lane with positive influenced health block it
 * within 2.5 units. Opponent characters block any lane within 4.5 units. Start must fill the lane
 * list and hero names before the first Update.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Game
{
	public class GroundView : View
	{
		public GameObject lane1, lane2, lane3, lane4;
		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public ICharacterCollectionsService CharacterCollectionService { get; set; }

		[Inject]
		public ICharacterCollection characterCollection { get; set; }


		private ActionLaneView LaneOne, LaneTwo, LaneThree, LaneFour;
		private List<string> HeroCards;
		private List<ActionLaneView> LaneList;

		protected override void Start ()
		{
			base.Start ();
			LaneOne = lane1.GetComponent<ActionLaneView> ();
			LaneTwo = lane2.GetComponent<ActionLaneView> ();
			LaneThree = lane3.GetComponent<ActionLaneView> ();
			LaneFour = lane4.GetComponent<ActionLaneView> ();
			LaneList = new List<ActionLaneView> ();
			LaneList.Add (LaneOne);
			LaneList.Add (LaneTwo);
			LaneList.Add (LaneThree);
			LaneList.Add (LaneFour);

			// Hero card names are fetched once. Characters are later excluded by their object
			// name, so the names have to match.
			HeroCards = CharacterCollectionService.GetAllAvailableHeroCards (characterCollection);
		}

		public void Update ()
		{
			// Iterates a copy, so the shared alive list can change without invalidating this loop.
			List<CharacterView> tempCharacterList = new List<CharacterView> (InGameCharacters.AliveCharacters);
			foreach (ActionLaneView alv in LaneList) {
				alv.shouldBeActive = true;
				foreach (CharacterView cv in tempCharacterList) {
					if (!HeroCards.Contains (cv.name)
					    && cv.IsPlayerCharacter
					    && cv.CurrentLane == alv.LaneNumber
					    && cv.GetInfluencedHealth () > 0) {
						if (Mathf.Abs (alv.transform.position.x - cv.transform.position.x) <= 2.5) {
							alv.shouldBeActive = false;
						}
					}
					if (!HeroCards.Contains (cv.name)
					    && !cv.IsPlayerCharacter) {
						// Opponents ignore lanes. An opponent at x=14 hides a lane at x=10, since
						// 4 ≤ 4.5, while a player unit there would not, since 4 > 2.5.
						if (Mathf.Abs (alv.transform.position.x - cv.transform.position.x) <= 4.5f) {
							alv.shouldBeActive = false;
						}
					}
				}
				if (alv.shouldBeActive) {
					alv.gameObject.SetActive (true);
					alv.shouldBeActive = true;
				} else {
					alv.gameObject.SetActive (false);
				}
			}
		}
	}
}
