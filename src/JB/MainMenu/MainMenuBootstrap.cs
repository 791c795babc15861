/*
 * Declares three parameterless signal types for the main menu, and a context view that builds the
 * MainMenuContext when Unity wakes the object.
 */
using WelraVia.JB.Common;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace WelraVia.JB.MainMenu
{
	public class ShowTournamentPopupSignal:Signal{}
	public class ShowAchievementsPopupSignal:Signal{}
	public class ShowShopPopupSignal:Signal{}

	public class MainMenuBootstrap : ContextView
	{
		void Awake()
		{
			//Create the context
			context = new MainMenuContext(this);
		}
	}
}
