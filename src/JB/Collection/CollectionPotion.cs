/*
 * Builds potion cards from a name-to-count dictionary, skipping the Coin, Gem and HonorPoint
 * currency keys, and replaces CardViews on every call. Each shown card gets the key as its name, a
 * sprite loaded from "JB/PotionPackSprites/<key>" (null when no such sprite exists), the count as
 * text and a fresh click signal. It is then stored in CardViews under the key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Collection
{
	public class CollectionPotion : View
	{

        public PotionCardView PotionCardView;
        public RectTransform ContainerTransform;

        internal IDictionary<string, PotionCardView> CardViews { get; set; }

        internal void SetCollection(IDictionary<String,int> consumables)
        {
            // The first shown entry reuses the scene template, and each later one gets a clone of it.
            CardViews = new Dictionary<string, PotionCardView>();
            // count advances only for shown entries, because skipped keys continue before reaching
            // it. For {Coin: 5, Heal: 2, Mana: 1} enumerated in that order, Heal uses the template
            // and Mana gets a clone.
            int count = 0;
            foreach(var pair in consumables)
            {
                if (pair.Key == "Coin" || pair.Key == "Gem" || pair.Key == "HonorPoint") continue;
                PotionCardView potionCardView;
                if (count == 0)
                {
                    potionCardView = PotionCardView;
                }
                else
                {
                    potionCardView = Instantiate(PotionCardView);
                }
                // Currency keys are skipped above.
                if (pair.Key != "Coin" && pair.Key != "Gem" && pair.Key != "HonorPoint") {
                    potionCardView.PotionCardName.text = pair.Key;
                    potionCardView.PotionCardImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + pair.Key);
                    potionCardView.PotionCount.text = pair.Value.ToString();
                    potionCardView.Initialize();
                    potionCardView.transform.SetParent(ContainerTransform, false);
                    CardViews.Add(pair.Key, potionCardView);
                }
                count++;
            }
        }
	}
}
