/*
 * Builds one card per potion pack, using the scene's template card for the first pack and clones
 * for the rest. Each card shows the pack's name, the player's owned amount and a sprite from
 * "JB/PotionPackSprites/<name>". It keeps its ItemPack and is stored in CardViews under the pack
 * name.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelraVia.JB.Collection
{
    public class PotionCollectionView : View
    {

        internal IDictionary<string, PotionCardView> CardViews { get; set; }

        public RectTransform ContainerTransform;
        public PotionCardView PotionCardView;

        [Inject]
        public IPlayer Player { get; set; }

        internal void Initialize()
        {
            CardViews = new Dictionary<string, PotionCardView>();
        }

        internal void SetCollection(IPotions potionCollection)
        {
            int count = 0;
            foreach (var pair in potionCollection)
            {

                ItemPack consumable = pair.Value;
                PotionCardView potionCardView;
                if (count == 0)
                {
                    potionCardView = PotionCardView;
                }
                else
                {
                    potionCardView = Instantiate(PotionCardView);
                }
                count++;

                potionCardView.PotionCardName.text = consumable.Name;
                string potionType = consumable.Type.ToString();
                // The owned amount is looked up by the pack's Type as a string, not by its name;
                // every type must be a key in Player.Consumables, or the indexer throws.
                potionCardView.PotionCount.text = Player.Consumables[potionType].ToString();
                potionCardView.PotionCardImage.sprite = Resources.Load<Sprite>("JB/PotionPackSprites/" + consumable.Name);
                potionCardView.Potion = consumable;
                potionCardView.Initialize();
                potionCardView.transform.SetParent(ContainerTransform, false);
                potionCardView.gameObject.SetActive(true);
                // Add throws if two packs share a Name.
                CardViews.Add(consumable.Name, potionCardView);
            }

        }
    }
}
