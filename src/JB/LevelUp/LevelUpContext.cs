/*
 * Sets up the level-up screen and starts it. mapBindings scans the LevelUp namespace for Mediates
 * classes, binds the deck signals as singletons and maps StartLevelUpSignal to
 * StartLevelUpCommand. Launch fires that signal, the command sends CommonConfig.SkillPoints
 * through SetDeckSignal, and DeckMediator builds the deck from it.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.LevelUp
{
    public class LevelUpContext : SignalContext
    {
        public LevelUpContext(ContextView contextView) : base(contextView)
        {
        }

        protected override void mapBindings()
        {
            implicitBinder.ScanForAnnotatedClasses(new[]{"WelraVia.JB.LevelUp"});
            // Singleton bindings give the command and DeckMediator the same signal instance, so a
            // dispatch from one reaches listeners in the other.
            injectionBinder.Bind<SetDeckSignal>().ToSingleton();
            injectionBinder.Bind<ShowLevelUpPopupSignal>().ToSingleton();
            // Once unbinds the command after its first run, so the deck start happens a single
            // time per context.
            commandBinder.Bind<StartLevelUpSignal>().To<StartLevelUpCommand>().Once();
            mediationBinder.Bind<InputBlockerPopupView>().To<InputBlockerPopupMediator>();
        }

        public override void Launch()
        {
            injectionBinder.GetInstance<StartLevelUpSignal>().Dispatch();
        }
    }

    public class StartLevelUpSignal : Signal
    {
    }

    public class SetDeckSignal:Signal<IDictionary<Character, int>>
    {
    }

    public class ShowLevelUpPopupSignal : Signal <DeckCharacterView>
    {

    }
    public class StartLevelUpCommand : Command
    {
        [Inject]
        public ICommonConfig CommonConfig { get; set; }
        [Inject]
        public SetDeckSignal SetDeckSignal { get; set; }

        public override void Execute()
        {
            // Each entry pairs a character with its skill points, the pair DeckView turns into one
            // card.
            SetDeckSignal.Dispatch(CommonConfig.SkillPoints);
        }
    }
}
