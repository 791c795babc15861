/*
 * One tournament entry in the popup's list. It holds the labels, images, buttons and fee and prize
 * type strings that a mediator fills in. It turns its three UI clicks into signals that carry the
 * item itself, so one handler can serve every instance. Initialize must run before anything
 * subscribes, because it is what creates the signals.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.MainMenu
{
    public class TournamentItemView : View
    {
        public Text TournamentName;
        public string ID;
        public Text TimeLeft;
        public Text TimeLeftForStart;
        public Text PrizeText;
        public Text RegistrationFee;
        public string RegistrationFeeType;
        public string PrizeType;
        public Image PrizeImage;
        public Image RegistrationFeeImage;
        public Text ButtonText;
        public Button TournamentItemButton;
        public Button TournamentClaimButton;
        public Button LeaderboardButton;
        public GameObject Prize;
        public bool IsRewardClaimed;       
        public Signal<TournamentItemView> TournamentItemClickedSignal;
        public Signal<TournamentItemView> TournamentButtonClickedSignal;
        public Signal<TournamentItemView> TournamentClaimClickedSignal;

        public void Initialize()
        {
            TournamentItemClickedSignal = new Signal<TournamentItemView>();
            TournamentButtonClickedSignal = new Signal<TournamentItemView>();
            TournamentClaimClickedSignal = new Signal<TournamentItemView>();
            // Items start unclaimed; the popup list hides a registered item once this is set.
            IsRewardClaimed = false;

        }

        /// <summary>
        /// UI entry points; each dispatches its matching signal with this item as the argument.
        /// </summary>
        public void OnTournamentItemClick()
        {
            TournamentItemClickedSignal.Dispatch(this);
        }

        public void OnTournamentButtonClick()
        {
            TournamentButtonClickedSignal.Dispatch(this);
        }

        public void OnTournamnentButtonClaimClick()
        {
            TournamentClaimClickedSignal.Dispatch(this);
        }
    
    }
}
