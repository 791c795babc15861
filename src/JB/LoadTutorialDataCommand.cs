/*
 * Retains the command while tutorial data loads, then binds the loaded TutorialData as a
 * cross-context singleton and releases the command.
 */
using strange.extensions.command.impl;

namespace WelraVia.JB
{
    public class LoadTutorialDataCommand : Command
    {
        public LoadTutorialDataCommand()
        {
        }

        [Inject]
        public TutorialService TutorialService { get; set; }

        public override void Execute()
        {
            Retain();

            // AddListener, unlike AddOnce in the other load commands, stays attached after the
            // first dispatch, so BindTutorial runs on every later dispatch of this signal.
            TutorialService.TutorialDataLoadedSignal.AddListener(BindTutorial);
            TutorialService.LoadTutorialData();
        }

        private void BindTutorial(TutorialData tutorialData)
        {
            injectionBinder.Bind<TutorialData>().ToValue(tutorialData).ToSingleton().CrossContext();
            Release();
        }
    }

}
