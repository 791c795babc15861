/*
 * Places AI characters on empty AI entry points. For each empty slot it takes the best AI
 * character still in the Instantiation position, using the base comparer (highest attack by
 * default). It moves that character to EntryPoint, so the next slot gets a different one. Slots
 * stay empty once no Instantiation characters remain.
 */
using strange.extensions.injector.api;

namespace WelraVia.JB.Game {
	[Implements(typeof(IEntryPointsStrategy), InjectionBindingScope.CROSS_CONTEXT)]
	public class EntryPointsStrategy : Strategy, IEntryPointsStrategy {
		public EntryPointsStrategy() {
        }

        [Inject]
        public DeployCharacterSignal DeployCharacterSignal { get; set; }

        protected override CharacterPositionType Type => CharacterPositionType.Instantiation;

        public void PlaceCharactersAtEntryPoints(AIView view)
        {
            foreach (EntryPointView entryPointView in view.AIEntryPoints)
            {
                if (entryPointView.IsEmpty)
                {
                    CharacterView characterView = GetCharacter(view.AICharacters);

                    if (characterView != null) 
                    {
                        characterView.CharacterPositionType = CharacterPositionType.EntryPoint;
                        entryPointView.Character = characterView;
                        entryPointView.IsEmpty = false;
                    }
                }
            }
        }
	}
}
