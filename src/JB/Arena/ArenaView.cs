/*
 * Holds the arena screen's UI references and turns its button handlers into signals for
 * ArenaMediator. Initialize must run before any handler, as it creates the signals.
 * SetLevelCharacters needs Episode assigned first.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using WelraVia.JB.Episodes;
using WelraVia.Atlas;

namespace WelraVia.JB.Arena
{
    public class ArenaView : View
    {
        public Image CharacterImage;

        public Text ArenaEpisodeName;

        public RectTransform ContainerTransform;

        public Text Coins;

        public GameObject DeckEmptyPopup;

        public GameObject PvPPopup;

        public Text HonorPoints;

        public Text RewardCoins;

        public Episode Episode;

        /// <summary>
        /// Popups that Escape closes, one press at a time, before ArenaMediator leaves the scene.
        /// </summary>
        public GameObject[] DialogPopups;

        public GameObject MultiplayerUnlockedPopup;

        internal Signal<Episode> PlayClickedSignal;

        internal Signal BackClickedSignal;

        internal Signal ChallengeClickedSignal;

        internal Signal DeckEmptyOkClickedSignal;

        internal Signal CloseClickedSignal;

        public GameObject LoadingPanel;

        public void Initialize()
        {
            PlayClickedSignal = new Signal<Episode>();
            BackClickedSignal = new Signal();
            ChallengeClickedSignal = new Signal();
            DeckEmptyOkClickedSignal = new Signal();
            CloseClickedSignal = new Signal();
        }

        /// <summary>
        /// Adds one clone of the CharacterImage template per opponent, with its sprite looked up in
        /// the "Shop" atlas by character name. Passing false to SetParent keeps the clone's local
        /// layout.
        /// </summary>
        public void SetLevelCharacters()
        {
            foreach (var character in Episode.OpponentCharacters)
            {
                Image image = Instantiate(CharacterImage);

                image.sprite = AtlasManager.GetInstance().GetSprite("Shop", character.Name);

                image.gameObject.SetActive(true);

                image.transform.SetParent(ContainerTransform, false);
            }
        }

        /// <summary>
        /// Sends the view's current Episode, so the mediator needs no lookup of its own.
        /// </summary>
        public void OnPlayClick()
        {
            PlayClickedSignal.Dispatch(Episode);
        }

        public void OnBackClick()
        {
            BackClickedSignal.Dispatch();
        }

        public void OnChallengeRealPlayerClick()
        {
            ChallengeClickedSignal.Dispatch();
        }
        public void OnGoToDeckClick()
        {
            DeckEmptyOkClickedSignal.Dispatch();
        }
        public void OnCloseClick()
        {
            CloseClickedSignal.Dispatch();
        }

    }
}
