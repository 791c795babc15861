/*
 * Rebuilds the opponent's spell list from the player's win streak. Both spell lists are cleared on
 * every run, but spells are added back only in multiplayer episodes, so other episode types leave
 * the opponent with none. One random roll is shared by all branches and picks between the two
 * options of each tier. SpellNames is cleared but not refilled here.
 */
using System;
using strange.extensions.command.impl;

namespace WelraVia.JB.Game
{
    public class SetAISpellsCommand : Command
    {
        [Inject]
        public IOpponent Opponent { get; set; }

        [Inject]
        public IPlayer Player { get; set; }

		[Inject]
		public Collection.ISpellCollection SpellCollection { get; set; }

        [Inject]
        public Episodes.IEpisode Episode { get; set; }

        public override void Execute()
        {

            Opponent.Spells.Clear();
            Opponent.SpellNames.Clear();
            

            // The integer Range returns 0 to 9, so only 6 to 9 give true: a 40 percent chance.
            bool trueOrFalse = UnityEngine.Random.Range(0, 10) > 5 ? true : false;

            if (Episode.EpisodeType == Episodes.EpisodeType.Multiplayer)
            {

                // Tiers are checked from the top, and each adds exactly two spells. A streak of 5
                // or more gives Invincible or Charge, plus SuperStrong. Exactly 4 gives Invincible
                // or Charge, plus CriticalHits. A streak of 2 or 3 gives SuperStrong, plus
                // LastBlow or Charge. Below 2 gives CriticalHits, plus LastBlow or Charge.
                if (Player.WinStreak > 4)
                {
                    if (trueOrFalse)
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("Invincible"));
                    }
                    else
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("Charge"));
                    }
                    Opponent.Spells.Add(SpellCollection.GetSpell("SuperStrong"));
                }
                else if (Player.WinStreak > 3)
                {
                    if (trueOrFalse)
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("Invincible"));
                    }
                    else
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("Charge"));
                    }
                    Opponent.Spells.Add(SpellCollection.GetSpell("CriticalHits"));
                }
                else if (Player.WinStreak >= 2)
                {
                    Opponent.Spells.Add(SpellCollection.GetSpell("SuperStrong"));

                    if (trueOrFalse)
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("LastBlow"));
                    }
                    else
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("Charge"));
                    }
                }
                else
                {
                    // Example: a win streak of 1 with a roll of 7 gives CriticalHits and LastBlow.
                    Opponent.Spells.Add(SpellCollection.GetSpell("CriticalHits"));
                    if (trueOrFalse)
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("LastBlow"));
                    }
                    else
                    {
                        Opponent.Spells.Add(SpellCollection.GetSpell("Charge"));
                    }
                }
                
            }
        }
    }
}
