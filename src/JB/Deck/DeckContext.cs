/*
 * Sets up the dependency bindings for the Deck scene and then starts it. mapBindings makes the
 * listed signals shared singletons, binds StartDeckSignal to StartDeckCommand and pairs
 * LevelUpPopupView with its mediator. Launch then dispatches StartDeckSignal through that command
 * binding. The signal types declared at the end carry the values named in their generic arguments,
 * such as an int count or a Character.
 */
using strange.extensions.context.impl;
using WelraVia.JB.Deck;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using WelraVia.JB.Collection;


namespace WelraVia.JB.Deck
{
	public class DeckContext : SignalContext
	{
		public DeckContext (ContextView contextView) : base (contextView) {}

		// This is where you map the high level bindings in the actual game.
		protected override void mapBindings()
		{
			// Only annotated classes in WelraVia.JB.Deck are picked up. Mediators in other
			// namespaces need an explicit binding, like the one below.
			implicitBinder.ScanForAnnotatedClasses(new string[] { "WelraVia.JB.Deck" });

			// ToSingleton gives every injection point the same signal instance, so a dispatch from
			// one class reaches listeners added in another.
			injectionBinder.Bind<SetActiveCollectionSignal>().ToSingleton();
			injectionBinder.Bind<SetActiveSpellCollectionSignal>().ToSingleton();

			injectionBinder.Bind<SetMaxCountSignal>().ToSingleton();
			injectionBinder.Bind<SetLeftCountSignal>().ToSingleton();
			injectionBinder.Bind<SetCharacterforLevelupSignal>().ToSingleton();
			injectionBinder.Bind<ShowHealPopupSignal>().ToSingleton();
			injectionBinder.Bind<ShowGoToShopPopupSignal>().ToSingleton();
			injectionBinder.Bind<TutorialStep0CompletedSignal>().ToSingleton();
			// The MainMenu binds these across contexts; the Deck scene has no MainMenu.
			if (injectionBinder.GetBinding<WelraVia.JB.MainMenu.ShowShopPopupSignal>() == null)
				injectionBinder.Bind<WelraVia.JB.MainMenu.ShowShopPopupSignal>().ToSingleton();
			// The null check avoids binding the type a second time when a binding for it already
			// exists.
			if (injectionBinder.GetBinding<UpdateHUDSignal>() == null)
				injectionBinder.Bind<UpdateHUDSignal>().ToSingleton();

			injectionBinder.Bind<StartDeckSignal>().ToSingleton();
			// The same signal type is injectable and command-bound, so dispatching the injected
			// instance runs StartDeckCommand.
			commandBinder.Bind<StartDeckSignal>().To<StartDeckCommand>();

			mediationBinder.Bind<LevelUpPopupView>().To<LevelUpPopupMediator>();
		}

		public override void Launch()
		{		
			// Fires the deck start; nothing in this context dispatches StartDeckSignal anywhere
			// else.
			injectionBinder.GetInstance<StartDeckSignal>().Dispatch();
		}
	}

	public class StartDeckSignal : strange.extensions.signal.impl.Signal{};
	public class SetActiveCollectionSignal : strange.extensions.signal.impl.Signal<IActiveCharacterCollection>{};
	public class SetActiveSpellCollectionSignal : strange.extensions.signal.impl.Signal<IActiveSpellCollection>{};

	public class SetMaxCountSignal : strange.extensions.signal.impl.Signal<int>{};
	public class SetLeftCountSignal : strange.extensions.signal.impl.Signal<int>{};
	public class SetCharacterforLevelupSignal : strange.extensions.signal.impl.Signal<Character>{};
	public class ShowHealPopupSignal : strange.extensions.signal.impl.Signal<Character>{};
	public class ShowGoToShopPopupSignal : strange.extensions.signal.impl.Signal{};
	public class TutorialStep0CompletedSignal : strange.extensions.signal.impl.Signal{};
}
