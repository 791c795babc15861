/*
 * Shows one deployed character as a card. Initialize binds a CharacterView and starts a repeating
 * poll. Each poll copies the character's in-game health into the text and slider, and shows or
 * hides the two spell icons. Once the character is dead, polling stops and the card hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
	public class DeckCardView: View
	{
		public Slider HealthBar;
		public Image CharacterImage,SpellImage1,SpellImage2;
		public Text CharacterHealth;
		internal CharacterView CharacterView;

		/// <summary>
		/// The slider runs from 0 to the character's base Health. The portrait comes from the
		/// "Shop" atlas, keyed by character name. Polling starts after 1 s and repeats every 0.1 s.
		/// </summary>
		internal void Initialize(CharacterView character)
		{
			CharacterView = character;
			HealthBar.maxValue = character.Character.Health;
			HealthBar.minValue = 0;
			CharacterImage.sprite = WelraVia.Atlas.AtlasManager.GetInstance().GetSprite("Shop",character.Character.Name);
			// The method is found by its string name, so renaming UpdateHealth stops the poll
			// without any compile error.
			InvokeRepeating("UpdateHealth",1f,0.1f);

		}

		public void UpdateHealth()
		{
			if(CharacterView != null)
			{
				CharacterHealth.text = CharacterView.Character.InGameHealth.ToString();
				HealthBar.value = CharacterView.Character.InGameHealth;
				// Health is written first, then the dead check forces the bar to 0, stops all
				// invokes on this card and hides it.
				if(CharacterView.CharacterPositionType == CharacterPositionType.Dead)
				{
					HealthBar.value = 0;
					CancelInvoke();
					gameObject.SetActive(false);
				}
				//Change sprite on Spell properties here
				if(CharacterView.ActiveSpellOne != null)
				{
					// The sprite path is built from the spell object's string form under
					// Resources/SpellSprites.
					SpellImage1.sprite = Resources.Load<Sprite>("SpellSprites/" + CharacterView.ActiveSpellOne);
					SpellImage1.gameObject.SetActive(true);
				}
				else if (CharacterView.ActiveSpellOne == null)
				{
					SpellImage1.sprite = Resources.Load<Sprite>("SpellSprites/SpellIconEmpty");
					SpellImage1.gameObject.SetActive(false);
				}



				if(CharacterView.ActiveSpellTwo != null)
				{
					SpellImage2.sprite = Resources.Load<Sprite>("SpellSprites/" + CharacterView.ActiveSpellTwo);
					SpellImage2.gameObject.SetActive(true);
				}
				else if (CharacterView.ActiveSpellTwo == null)
				{
					SpellImage2.sprite = Resources.Load<Sprite>("SpellSprites/SpellIconEmpty");
					SpellImage2.gameObject.SetActive(false);
				}
			}
		}
	}
}
