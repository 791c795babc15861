/*
 * Re-enables the deploy button on every card that holds a character; cards with no character keep
 * their current button state.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.command.impl;

namespace WelraVia.JB.Game
{
public class EnableUICommand : Command
{
	[Inject]
	public List<EntryPointView> DeployableCards { get; set; }

	public override void Execute()
	{
		for (int i = 0 ; i < DeployableCards.Count ; ++i)
		{
			if(DeployableCards[i].Character != null)
			{
				DeployableCards[i].DeployCharacterButton.interactable = true;
			}
		}
	}
}
}
