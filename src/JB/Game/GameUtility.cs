/*
 * Static helpers that fill entry-point cards from the character pool, pick characters still at the
 * instantiation position, lower turn counts, bind spells to their views and resolve projectile
 * hits. Every card filler moves the chosen character from Instantiation to EntryPoint, so it is
 * not picked again while it stays there. Empty cards left once the pool runs out are blanked for
 * the player and left untouched for the opponent. Hits are applied after a delay based on
 * horizontal distance, so damage lines up with a projectile's travel time.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelraVia.Atlas;
using System.Linq;
using UnityEngine.UI;


namespace WelraVia.JB.Game{

	public static class GameUtility
	{
        /// <summary>
        /// Fills each empty player card with a random character still at the instantiation
        /// position, showing its name, card sprite, up to two strong and weak matchups and mana
        /// cost, then marks the card filled; filled cards are skipped. With no character left, the
        /// card's deploy button is disabled and its texts cleared, but IsEmpty stays true so a
        /// later call can fill it.
        /// </summary>
        public static void DisplayPlayerDeployableUnits(
				List<EntryPointView> entryPoints,
				List<CharacterView> characters
			)
		{
			foreach (EntryPointView entryPoint in entryPoints)
			{
				if(entryPoint.IsEmpty)
				{
					CharacterView character = GetCharacterAtInstantiationPosition(characters);

					if(character != null)
                    {
                        entryPoint.CharacterName.text = character.Character.Name;

                        var img = AtlasManager.GetInstance().GetSprite("Card", character.Character.Name);

                        var img2 = AtlasManager.GetInstance().GetSprite("Card", character.Character.Name);

                        entryPoint.CharacterImage.sprite = (img == null) ? img2 : img;

                        character.CharacterPositionType = CharacterPositionType.EntryPoint;
						
						entryPoint.Character = character;

                        // At most the first two entries are shown.
                        if (character.Character.StrongAgainst.Count > 0)
                        {
                            entryPoint.StrongAgainst.text = string.Join(", ", character.Character.StrongAgainst.Take(2));
                        }
                        else
                        {
                            entryPoint.StrongAgainst.text = "None";
                        }

                        if (character.Character.WeakAgainst.Count > 0)
                        {
                            entryPoint.WeakAgainst.text = string.Join(", ", character.Character.WeakAgainst.Take(2));
                        }
                        else
                        {
                            entryPoint.WeakAgainst.text = "None";
                        }

                        entryPoint.RequiredMana.text = character.Character.RequiredMana().ToString();
						
						entryPoint.Details.SetActive(false);

						entryPoint.IsEmpty = false;
					}
					else
					{
						entryPoint.DeployCharacterButton.interactable = false;

                        entryPoint.CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Card", "Default");

                        entryPoint.CharacterName.text = string.Empty;
                        entryPoint.StrongAgainst.text = string.Empty;
                        entryPoint.WeakAgainst.text = string.Empty;
                        entryPoint.RequiredMana.text = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Uses the same selection as the player version but sets only the name and character, with
		/// no sprite or matchup text.
		/// </summary>
		public static void SetOpponentUnits(
				List<EntryPointView> entryPoints,
				List<CharacterView> characters
			)
		{
			foreach (EntryPointView entryPoint in entryPoints)
			{
				if(entryPoint.IsEmpty)
				{
					CharacterView character = GetCharacterAtInstantiationPosition(characters);

					if(character != null)
					{
						entryPoint.CharacterName.text = character.Character.Name;
						character.CharacterPositionType = CharacterPositionType.EntryPoint;
						entryPoint.Character = character;

						entryPoint.IsEmpty = false;
					}
					else
					{
						
					}
				}
			}
		}
		
		/// <summary>
		/// Only characters in the DropZone have their turn count lowered; characters at other
		/// positions are left as they are.
		/// </summary>
		public static void LowerTurnCountsAndResetAttackState(List<CharacterView> characters)
		{
			foreach (CharacterView character in characters)
			{
				if(character.CharacterPositionType == CharacterPositionType.DropZone)
				{
					character.Character.LowerTurnCount();
					
					if(character.Character.TurnCount <= 0)
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Picks a random index; if that character has left the instantiation position, it retries
		/// on a list filtered to those still there, where the first random pick always qualifies.
		/// Example: with four characters and only one at Instantiation, a miss recurses on a
		/// one-element list and returns it; with none left, the filtered list is empty and null
		/// comes back.
		/// </summary>
		private static CharacterView GetCharacterAtInstantiationPosition(List<CharacterView> characters)
		{
			if (characters.Count == 0)
			{
				return null;
			}
			
			int randomIndex = UnityEngine.Random.Range(0, characters.Count);
			
			return characters[randomIndex].CharacterPositionType == CharacterPositionType.Instantiation ? characters[randomIndex] :
			GetCharacterAtInstantiationPosition(characters.FindAll(c => c.CharacterPositionType == CharacterPositionType.Instantiation));
		}
		
		/// <summary>
		/// Pairs spells with views by index up to the shorter list, so extra views keep their
		/// previous spell; each sprite is loaded from Resources under SpellSprites/ by spell name.
		/// </summary>
		public static void SetSpells(List<SpellView> spellViews, List<Spell> spells)
		{
			for (int i = 0; i < spells.Count && i < spellViews.Count; i++)
			{
				spellViews[i].Spell = spells[i];
				spellViews[i].SpellName.text = spells[i].Name;
				spellViews[i].SpellImage.sprite = Resources.Load<Sprite>("SpellSprites/" + spells[i].Name);
			}
		}


		/// <summary>
		/// Waits the given time, then damages the target with the attacker's influenced attack.
		/// Strong takes precedence over weak when a name is in both lists; otherwise the multiplier
		/// stays 1.
		/// </summary>
		public static IEnumerator HitCharacterAfter(CharacterView start, CharacterView target, float time){
		
			yield return new WaitForSeconds(time);
			float counterMultiplicator = 1.0f;
			if(start.Character.StrongAgainst.Count>0 && start.Character.StrongAgainst.Contains(target.Character.Name)){
				counterMultiplicator = Const.StrongCounterMultiplicator;
				UnityEngine.Debug.Log ("Strong attack");
			}else if(start.Character.WeakAgainst.Count>0 && start.Character.WeakAgainst.Contains(target.Character.Name)){
				counterMultiplicator = Const.WeakCounterMultiplicator;
				UnityEngine.Debug.Log ("weak attack");
			}

			target.GetHurt(start.GetInfluencedAttack(),counterMultiplicator);
		}

		/// <summary>
		/// Travel time is horizontal distance at 25 units per second: units 50 apart give 2
		/// seconds.
		/// </summary>
		public static float CalculateTrajectoryTime(CharacterView ShootingUnit, CharacterView TargetUnit){
			return Mathf.Abs(ShootingUnit.transform.position.x - TargetUnit.transform.position.x  ) / 25f;
		}

		/// <summary>
		/// Searches the parent and all descendants, inactive ones included, and returns the first
		/// match with the tag; logs an error and returns null when none has it.
		/// </summary>
		public static GameObject FindChildWithTag(GameObject parent, string tag)
        {
            Transform[] transforms = parent.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transforms) if (t.CompareTag(tag)) return t.gameObject;
            UnityEngine.Debug.LogError("No child with tag '" + tag + "' found!");
            return null;
        }



		/// <summary>
		/// Puts the character at the given index on the first empty card; the index is not checked
		/// against the list length.
		/// </summary>
		public static void SetOpponentUnitsUsingAI(
				List<EntryPointView> entryPoints,
				List<CharacterView> characters,
				int index
			)
		{
			foreach (EntryPointView entryPoint in entryPoints)
			{
				if(entryPoint.IsEmpty)
				{
					CharacterView character = GetCharacterAtInstantiationPositionUsingAI(characters,index);

					if(character != null)
					{
						entryPoint.CharacterName.text = character.Character.Name;
						character.CharacterPositionType = CharacterPositionType.EntryPoint;
						entryPoint.Character = character;

						entryPoint.IsEmpty = false;
					}
					else
					{
						
					}
				}
			}
		}

		private static CharacterView GetCharacterAtInstantiationPositionUsingAI(List<CharacterView> characters,int index)
		{
			if (characters.Count == 0)
			{
				return null;
			}

			// The strategy's pick goes on one card only: once placed it is no longer in Instantiation.
			return characters[index].CharacterPositionType == CharacterPositionType.Instantiation ? characters[index] : null;
		}
    }

}
