/*
 * Opens the deck screen by sending the active character and spell collections to their views, then
 * the episode's deck limit and the number of slots left. The left count is the episode's
 * DeckMaxCount minus the characters the player already holds. For example, a limit of 6 with 2
 * held sends 4.
 */
using System;
using strange.extensions.command.impl;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using JalbeTec.Global.Utilities;

namespace WelraVia.JB.Deck
{
	public class StartDeckCommand : Command
	{
		[Inject]
		public IPlayer Player { get; set; }

		[Inject]
		public IEpisode Episode { get; set; }

		[Inject]
		public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

		[Inject]
		public IActiveSpellCollection ActiveSpellCollection { get; set; }

		[Inject]
		public SetActiveCollectionSignal SetActiveCollectionSignal { get; set; }

		[Inject]
		public SetActiveSpellCollectionSignal SetActiveSpellCollectionSignal { get; set; }

		[Inject]
		public SetMaxCountSignal SetMaxCountSignal { get; set; }

		[Inject]
		public SetLeftCountSignal SetLeftCountSignal { get; set; }

		public override void Execute()
		{
			// The collection goes out before the left count, so cards exist when SetLeftCount
			// marks slots.
			SetActiveCollectionSignal.Dispatch(this.ActiveCharacterCollection);
			SetActiveSpellCollectionSignal.Dispatch(this.ActiveSpellCollection);

			SetMaxCountSignal.Dispatch(this.Episode.DeckMaxCount);
			SetLeftCountSignal.Dispatch(this.Episode.DeckMaxCount - this.Player.Characters.Count);
		}

		/// <summary>
		/// First trims the player's list down to DeckMaxCount, then drops characters below half
		/// health and those missing from the active collection.
		/// </summary>
		private void PruneDeck()
		{
			if (this.Episode.DeckMaxCount < this.Player.Characters.Count)
			{
				int count = this.Player.Characters.Count - this.Episode.DeckMaxCount;
				this.Player.RemoveCharacters(count);
			}
			// The loop runs over a copy, so removals do not change the list being walked.
			Character[] chars = this.Player.Characters.ToArray();
			foreach (var chr in chars)
			{
				// Integer halving, so a Health of 301 sets the cut at 150.
				if (chr.CurrentHealth < chr.Health / 2)
				{
					this.Player.RemoveCharacter(chr);
				}
				if(ActiveCharacterCollection.ContainsKey(chr.Name) == false)
				{
					this.Player.RemoveCharacter(chr);
				}
			}	
		}
	}
}
