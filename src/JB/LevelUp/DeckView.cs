/*
 * Grid of character cards for the level-up screen. Initialize must create the card list before
 * SetDeck runs. SetDeck clones the template card once per character, initializes it with the skill
 * points and parents it under RectTransform.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.LevelUp
{
    public class DeckView : View
    {
        public DeckCharacterView DeckCharacterView;
        public RectTransform RectTransform;
        public GridLayoutGroup GridLayoutGroup;

        internal List<DeckCharacterView> DeckCharacterViews { get; private set; }

        internal void Initialize()
        {
            DeckCharacterViews = new List<DeckCharacterView>();
        }

        internal void SetProperHeight(int deckCount)
        {
            // Rows round up. For example, 7 cards with constraintCount 3 give ceil(2.33) = 3 rows,
            // and with cell height 200 and spacing 10 the height is 3 × (200 + 20) = 660.
            int numberOfRows = Mathf.CeilToInt(deckCount/ (float)GridLayoutGroup.constraintCount);
            float y = GridLayoutGroup.spacing.y;
            float cellHeight = GridLayoutGroup.cellSize.y;
            float newHeight = numberOfRows*(cellHeight + 2*y);
            RectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top,0, newHeight);
        }
			
        internal void SetDeck(IDictionary<Character, int> characters)
        {
            foreach (KeyValuePair<Character,int> pair in characters)
            {

				// Each clone is activated below, so it shows even if the template is inactive.
				var deckCharacterView = Instantiate (DeckCharacterView);
                deckCharacterView.Initialize(pair.Key,pair.Value);
                deckCharacterView.gameObject.SetActive(true);
                // Passing false keeps the clone's local layout values instead of preserving its
                // world position.
                deckCharacterView.transform.SetParent(RectTransform, false);
                DeckCharacterViews.Add(deckCharacterView);
            }
        }
    }
}
