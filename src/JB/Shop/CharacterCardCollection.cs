using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using WelraVia.JB.Shop;
using UnityEngine.UI;
using WelraVia.JB.Collection;
using System.Collections;

namespace WelraVia.JB.Shop
{
    /// <summary>
    /// Lists characters not yet in the active collection. SetCollection builds cards directly;
    /// SetPoolCollection feeds a recycling horizontal scroll view.
    /// </summary>
    public class CharacterCardCollection : View
    {
		UnityEngine.UI.CustomHorizontalScrollView customHorizontalScrollView;

        internal IDictionary<string,CharacterCardView> CardViews  { get; set; }

        public GameObject UnlockPopup;

        public GameObject MoreCardsComingSoonCard;

        public RectTransform RectTransform;

		public CharacterCardView CharacterCardView;

        GameObject spawnMoreCard;

        List<Character> objectsToFill;

        /// <summary>
        /// Must run before either Set method. The scroll view is read from this same GameObject.
        /// </summary>
        internal void Initialize()
        {
            CardViews = new Dictionary<string, CharacterCardView>();

			customHorizontalScrollView = gameObject.GetComponent<UnityEngine.UI.CustomHorizontalScrollView> ();
            objectsToFill = new List<Character>();

        }

		/// <summary>
		/// The first locked character reuses the scene's template card; later ones are clones. The
		/// coming-soon card is always appended last.
		/// </summary>
		internal void SetCollection(ICharacterCollection characterCollection, IActiveCharacterCollection activeCharacterCollection)
        {
			int itr = 0;

			foreach (var character in characterCollection) {

				if (!activeCharacterCollection.ContainsKey (character.Key)) {


					var theCharacter = character.Value;

					var characterCardView = CharacterCardView;

					if (itr != 0) {
						characterCardView = Instantiate (CharacterCardView);
					}

					itr++;
					characterCardView.Initialize (theCharacter);
					characterCardView.transform.SetParent (RectTransform, false);
					characterCardView.gameObject.SetActive (true);

					// Keys are character names; Dictionary.Add throws on a duplicate name.
					CardViews.Add (theCharacter.Name, characterCardView);
				}

            }

            GameObject MoreCards = Instantiate(MoreCardsComingSoonCard);

            MoreCards.transform.SetParent(RectTransform, false);

            MoreCards.gameObject.SetActive(true);

        }

        /// <summary>
        /// Rebuilds the list of inactive characters. An empty list creates the coming-soon card
        /// once; a non-empty list removes it. Either way the list goes to the scroll view.
        /// </summary>
        internal void SetPoolCollection(ICharacterCollection characterCollection, IActiveCharacterCollection activeCharacterCollection)
        {
            var itr = 0;

            objectsToFill.Clear ();

            foreach (var character in characterCollection)
            {
                //If the character is not active yet, add it to the list

                if(!activeCharacterCollection.ContainsKey(character.Key))
                {
                    objectsToFill.Add(character.Value);
                }
            }

            //If no objects to fill, show a "more cards coming soon" card instead

            if (objectsToFill.Count == 0) {

                // The card is created once; the scroll view is updated with a count of 0 either way.
                if (spawnMoreCard == null) {
                    GameObject MoreCards = Instantiate(MoreCardsComingSoonCard);

                    MoreCards.transform.SetParent(RectTransform, false);

                    MoreCards.gameObject.SetActive(true);

                    spawnMoreCard = MoreCards;

                    spawnMoreCard.transform.localScale = new Vector3(1f, 1f, 1f);
                }

            } else {

                if (spawnMoreCard != null) {
                    // Destroyed at once rather than at frame end, so it is gone before the scroll
                    // view refills.
                    DestroyImmediate (spawnMoreCard.gameObject);
                    spawnMoreCard = null;
                } 
            }

            customHorizontalScrollView.totalCount = objectsToFill.Count;

            customHorizontalScrollView.objectsToFill = objectsToFill.ToArray ();

            // Each call starts its own delayed refresh.
            StartCoroutine(Refresh());
        }

        IEnumerator Refresh()
        {
            // RefreshCells runs 0.7 seconds after the data is set.
            yield return new WaitForSeconds (0.7f);

            customHorizontalScrollView.RefreshCells ();
        }

        /// <summary>
        /// Drops the given card's character and updates the count and array. It does not call
        /// RefreshCells itself.
        /// </summary>
        public void UpdateShopData(CharacterCardView characterCardView)
        {
            //If characterCardView exists in the objectsToFill, attempt to remove and refresh the scroll

            if (objectsToFill.Contains(characterCardView.Character))
            {
                objectsToFill.Remove(characterCardView.Character);
            }

            customHorizontalScrollView.totalCount = objectsToFill.Count;

            customHorizontalScrollView.objectsToFill = objectsToFill.ToArray();
        }
    }
}
