/*
 * Shows the spell selection popup on request. On Continue it charges the match entry, saves the
 * active deck if its cached edits differ from what is stored, hides the popup and raises
 * SpellsSelectedSignal, which MatchMakingPopupMediator takes up to start a multiplayer match.
 * Close only hides the popup.
 */
using WelraVia.Modules.Common.Popup;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Welravia.Analytics;
using Welravia.Analytics.Models;
using WelraVia.JB.Episodes;
using WelraVia.JB.MultiDeck;

namespace WelraVia.JB.MatchMaking
{
    public class SpellSelectionPopupMediator : Mediator
    {
        [Inject]
        public SpellSelectionPopupView ChallengeSpellSelectionPopupView { get; set; }

        [Inject]
        public ShowSpellSelectionPopupSignal ShowSpellSelectionPopupSignal { get; set; }

        [Inject]
        public SpellsSelectedSignal SpellsSelectedSignal { get; set; }

        [Inject]
        public IPlayer Player { get; set; }
		
		[Inject]
		public IMultiDeck multiDeck{get;set;}
		
		[Inject]
		public SaveDeckSignal saveDeckSignal{get;set;}

		[Inject]
		public IConfiguration Configuration { get; set; }

		[Inject]
		public RemoveFromPlayerConsumablesSignal RemoveFromPlayerConsumablesSignal { get; set; }

		[Inject]
		public IEpisode Episode { get; set; }

        public override void OnRegister()
        {
            ChallengeSpellSelectionPopupView.Initialize();
            ChallengeSpellSelectionPopupView.ContinueClickedSignal.AddListener(OnContinueClick);
            ChallengeSpellSelectionPopupView.CloseClickedSignal.AddListener(OnCloseClick);
            ShowSpellSelectionPopupSignal.AddListener(ShowPopup);
        }

        private void ShowPopup()
        {
            ChallengeSpellSelectionPopupView.Show();
        }

        private void OnContinueClick()
        {
            // Arena and tournament plays cost 200 coins; a PvP entry costs the configured amount of
            // the currency chosen on the challenge screen.
            if (Episode.EpisodeType != EpisodeType.Multiplayer)
                Player.ConsumeCoins(200);
            else if (Configuration.CurrencyTypeForMultiplayer == "Coin")
                Player.ConsumeCoins(Configuration.CoinNeededForMultiplayer);
            else
                RemoveFromPlayerConsumablesSignal.Dispatch("Gem", Configuration.GemNeededForMultiplayer);
			// Either kind of alteration triggers a save of the active deck index, which the
			// challenge screen set to 0 before opening deck selection; with no edits nothing is
			// sent. Both the comparison and the save use the IMultiDeck cache filled while the
			// player edited the deck.
			if(multiDeck.IsCharacterDeckAltered() || multiDeck.IsSpellDeckAltered())
			{
				byte value = multiDeck.GetActiveDeck ();
				saveDeckSignal.Dispatch (value);
			}
            ChallengeSpellSelectionPopupView.Hide();
            // Raised for every episode type; MatchMakingPopupMediator.OnSpellSelection returns
            // early for anything but multiplayer.
            SpellsSelectedSignal.Dispatch();
        }

        private void OnCloseClick()
        {
            ChallengeSpellSelectionPopupView.Hide();
        }

        public override void OnRemove()
        {
            ChallengeSpellSelectionPopupView.ContinueClickedSignal.RemoveListener(OnContinueClick);
            ChallengeSpellSelectionPopupView.CloseClickedSignal.RemoveListener(OnCloseClick);
            ShowSpellSelectionPopupSignal.RemoveListener(ShowPopup);
        }
    }

    public class SpellSelectionPopupView : ConfirmationPopup
    {
        /// <summary>
        /// Hides the popup right after base setup, so it stays hidden until
        /// ShowSpellSelectionPopupSignal calls Show.
        /// </summary>
        public void Initialize()
        {
            base.Initialize();
            Hide();
        }
    }
}
