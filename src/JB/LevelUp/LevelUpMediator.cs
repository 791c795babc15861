/*
 * Mediator for the level-up view: it initializes the view, listens for the Continue click and
 * answers it by dispatching LoadActiveMapSignal. OnRemove drops that listener.
 */
using strange.extensions.mediation.impl;
using WelraVia.JB.MainMenu;
using UnityEngine;

namespace WelraVia.JB.LevelUp
{
    [Mediates(typeof(LevelUpView))]
    public class LevelUpMediator : Mediator
    {
        [Inject]
        public LevelUpView LevelUpView { get; set; }
        [Inject]
        public LoadActiveMapSignal LoadActiveMapSignal { get; set; }

        public override void OnRegister()
        {
            LevelUpView.Initialize();
            LevelUpView.ContinueClickSignal.AddListener(OnContinueClick);
        }

        public override void OnRemove()
        {
            LevelUpView.ContinueClickSignal.RemoveListener(OnContinueClick);
        }

        private void OnContinueClick()
        {
            LoadActiveMapSignal.Dispatch();
        }
    }
}
