/*
 * Quests panel view. Its public On...Click handlers turn UI clicks into signals for the mediator.
 * Name, Description, Reward and Claim are parallel arrays indexed by slot. Initialize must create
 * the signals before any click arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using WelraVia.JB.Quests;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class QuestsView : View
{
    public GameObject VideosNotAvailablePopup;
    internal Signal BackClickedSignal { get; set; }
    internal Signal WatchVideoClickedSignal { get; set; }
    internal Signal VideosNotAvailableCloseClickedSignal;

    public Text[] Name;
    public Text[] Description;
    public Text[] Reward;
    public GameObject[] Claim;
    public Button FillQuestsButton;
    internal Signal<QuestType> ClaimClickedSignal { get; set; }

    public void Initialize ()
    {
        BackClickedSignal = new Signal();
        WatchVideoClickedSignal = new Signal();
        VideosNotAvailableCloseClickedSignal = new Signal();

        ClaimClickedSignal = new Signal<QuestType> ();
    }

    public void OnBackClick()
    {
        BackClickedSignal.Dispatch();
    }

    public void OnWatchVideoClick()
    {
        WatchVideoClickedSignal.Dispatch();
    }

    public void OnVideosNotAvailableCloseClick()
    {
        VideosNotAvailableCloseClickedSignal.Dispatch();
    }

    /// <summary>
    /// Spawns the click sound, then casts the button's int to QuestType without checking it. The
    /// mediator's claim handling reacts only to Common and Story.
    /// </summary>
    public void OnClaimClick(int questType) {

        Instantiate (Resources.Load ("AudioPrefabs/ButtonClick"));
        ClaimClickedSignal.Dispatch ((QuestType)questType);
    }


}
