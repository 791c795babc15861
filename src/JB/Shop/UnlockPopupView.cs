/*
 * Holds the unlock popup's fields and turns its unlock and close buttons into signals. The unlock
 * signal carries the Character that UnlockPopupMediator.SetCharacter stored here.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;




namespace WelraVia.JB.Shop
{

    public class UnlockPopupView : View
    {
        public UnityEngine.UI.Text Cost;

        internal Character Character;

        public UnityEngine.UI.Image CharacterImage;

        public UnityEngine.UI.Text CharacterName;

        public UnityEngine.UI.Text CharacterDetails;

        public UnityEngine.GameObject NotEnoughCoinsPopup;

        internal CharacterCardView CharacterCardView;

        internal Signal<Character> UnlockClickedSignal;

        internal Signal CloseClickedSignal;

        internal void Initialize()
        {
            UnlockClickedSignal = new Signal<Character>();
            CloseClickedSignal = new Signal();
        }

        public void OnUnlockClick()
        {
            // Character is null until SetCharacter runs, and UnlockCharacter reads its BaseCost
            // straight away.
            UnlockClickedSignal.Dispatch(Character);
        }

        public void OnCloseClick()
        {
            CloseClickedSignal.Dispatch();
        }
    }
}
