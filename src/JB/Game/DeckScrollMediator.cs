/*
 * Strange mediator that creates the card dictionary of its DeckScrollView once the view registers,
 * so AddCharacter can be used afterwards.
 */
using WelraVia.JB.Episodes;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Game
{
	[Mediates(typeof(DeckScrollView))]
	public class DeckScrollMediator:Mediator
	{
		
		[Inject]
		public DeckScrollView DeckScrollView{get;set;}

		[Inject]
		public IPlayer Player {get;set;}

		public DeckScrollMediator ()
		{
		}
		public override void OnRemove()
		{
			
		}
		
		public override void OnRegister()
		{
			DeckScrollView.Initialize();
		}
	}
}
