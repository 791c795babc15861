/*
 * Holds the battle screen's UI references and turns every button click into a string on
 * ClickedSignal, which GameMediator decodes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
    public class GameView : strange.extensions.mediation.impl.View
    {
        #region inspector fields
        public Text Episode;
        public Button EndTurnButton;
        public GameObject[] GameDialogPopups;
        public GameObject EndBattlePopup;
        public GameObject WinLossPopup;
        #endregion

        #region other fields
        internal strange.extensions.signal.impl.Signal<string> ClickedSignal { get; private set; }
        #endregion


        internal void Initialize()
    {
      // OnClick dispatches on this signal, so a click that arrives before Initialize has no signal
      // to use.
      ClickedSignal = new strange.extensions.signal.impl.Signal<string>();

    }

    public void OnClick(string buttonText)
    {
      ClickedSignal.Dispatch(buttonText);

    }

  }
}
