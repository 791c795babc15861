/*
 * Bridges one character card to the shop. It creates the card's click signal on registration and
 * forwards each click, with the card itself, onto SendCharacterCardViewSignal, which
 * CharacterCardCollectionMediator turns into an unlock request.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using WelraVia.JB.Collection;

namespace WelraVia.JB.Shop
{
    public class CharacterCardMediator : Mediator
    {
        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject]
        public CharacterCardView CharacterCardView { get; set; }

        [Inject]
        public SendCharacterCardViewSignal SendCharacterCardViewSignal{ get; set; }

        public override void OnRegister()
        {
            // The signal must exist before the AddListener below, since the view's click handler
            // dispatches on it.
            CharacterCardView.InitSignal();
            CharacterCardView.ClickedSignal.AddListener(OnClick);
        }

        private void OnClick(CharacterCardView characterCardView)
        {
            SendCharacterCardViewSignal.Dispatch(characterCardView);
        }

        public override void OnRemove()
        {
            CharacterCardView.ClickedSignal.RemoveListener(OnClick);
        }

    }

}
