/*
 * Holds the tournament popup's UI references and two dictionaries, keyed by tournament ID, of
 * items built from the two item prefabs; a mediator fills and reads them. The leaderboard back
 * button is passed on as LeaderboardBackClickedSignal.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using Welravia.Modules.Leaderboard;
using Welravia.Modules.Tournament;
using WelraVia.JB.Deck;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using WelraVia.JB.MatchMaking;
using Welravia.Modules.PushNotifications;
using Welravia.Modules.DataSync;

namespace WelraVia.JB.MainMenu
{
    public class TournamentPopupView : PopupView
    {
        public TournamentItemView PlayerRegisteredTournament;
        public TournamentItemView RegistrableTournament;
        public Dictionary<string, TournamentItemView> RegistrableTournaments = new Dictionary<string, TournamentItemView>();
        public Dictionary<string, TournamentItemView> RegisteredTournaments = new Dictionary<string, TournamentItemView>();
        public GameObject Toast;
        public Text ToastMessage;
        internal Signal LeaderboardBackClickedSignal = new Signal();
        public Text LeaderboardHeader;
        public Text TournamentEndTime;
        public Text TournamentPrize;
        public Image TournamentPrizeImage;
        /// <summary>
        /// Parallel label arrays: index i across all three forms one leaderboard row.
        /// </summary>
        public Text[] PlayerNames;
        public Text[] Ranks;
        public Text[] Win_Loss;
        /// <summary>
        /// Driven by the MoveRight and MoveLeft triggers to switch between the list and the
        /// leaderboard.
        /// </summary>
        public Animator Toggle;
        public GameObject Loading;
        public RectTransform Container;

        public void OnleaderboardBackClick()
        {
            LeaderboardBackClickedSignal.Dispatch();
        }
    }
}
