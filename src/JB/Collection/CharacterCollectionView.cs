/*
 * Builds one card per active character inside a container, using the scene's template card for the
 * first entry and clones of it for the rest. Each card gets its texts, a sprite from the "Shop"
 * atlas keyed by character name, and its Character. It is then recorded in CardViews under that
 * name, so the mediator can hook its clicks.
 */
using  WelraVia.Atlas;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.Collection
{
	public class CharacterCollectionView : View
	{

		internal IDictionary<string, CharacterCardView> CardViews { get; set; }

		public RectTransform ContainerTransform;
		public CharacterCardView CharacterCardView;

		internal void Initialize()
		{
			CardViews = new Dictionary<string, CharacterCardView>();
		}

		internal void SetCollection(IActiveCharacterCollection activeCharacterCollection)
		{
			int count = 0;
			foreach (var pair in activeCharacterCollection) {

				Character character = pair.Value;
				CharacterCardView characterCardView;
				// With three characters, the template shows the first and two clones show the
				// others; an empty collection leaves the template untouched and CardViews empty.
				if (count == 0) {
					characterCardView = CharacterCardView;
				} else {
					characterCardView = GameObject.Instantiate (CharacterCardView);
				}
				count++;

				characterCardView.CharacterName.text = character.Name;
				characterCardView.CharacterDescription.text = character.ShortDescription;
				characterCardView.CharacterAttack.text = character.Attack.ToString();
				characterCardView.CharacterHealth.text = character.Health.ToString();
				characterCardView.CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Shop", character.Name);
				characterCardView.Initialize (character);
				characterCardView.transform.SetParent (ContainerTransform, false);
				characterCardView.gameObject.SetActive (true);
				// Add throws if two characters share a Name, so names must be unique.
				CardViews.Add (character.Name, characterCardView);
			}



		}
	}
}
