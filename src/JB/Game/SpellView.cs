/*
 * Spell slot UI that reports deploy clicks through ClickedSignal and starts with its button
 * disabled when no spell is assigned.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Game
{
    public class SpellView : View {

        public Image SpellImage;
        public Text SpellName;
        public Button DeploySpellButton;
        public Transform CamTransform;

        internal Spell Spell;
        internal Transform SpawnPosition;
        internal Signal ClickedSignal { get; set; }

        internal bool IsEmpty { get; set; }

        internal void Initialize()
        {
            // Created here, so Initialize must run before the button is clicked.
            ClickedSignal = new Signal();
            IsEmpty = true;
            if(Spell == null)
                DeploySpellButton.interactable = false;
        }

        public void OnDeployButtonClick()
        {
            ClickedSignal.Dispatch();
        }
    }
}
