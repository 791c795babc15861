/*
 * Connects a spell slot to deployment. A click dispatches the slot's spell and locks its button. A
 * failed-deployment status for that spell plays an error sound and unlocks the button again.
 * Update also jitters the camera while the shake timer is positive.
 */
using strange.extensions.mediation.impl;
using UnityEngine;


namespace WelraVia.JB.Game
{
    [Mediates(typeof(SpellView))]
    public class SpellMediator : Mediator
    {
        [Inject]
        public SpellView SpellView { get; set; }

        [Inject]
        public DeploySpellSignal DeploySpellSignal { get; set; }

        [Inject]
        public SpellTutorialStep0CompletedSignal SpellTutorialStep0CompletedSignal { get; set; }
        [Inject]
        public SpellDeploymentStatusSignal SpellDeploymentStatusSignal { get; set; }

        /// <summary>
        /// Shake timer in seconds, scaled by decreaseFactor; Update jitters the camera while it is
        /// above zero.
        /// </summary>
        public float shake = 0f;

        public float shakeAmount = 0.1f;

        public float decreaseFactor = 1.0f;

        Vector3 originalPos;

        public override void OnRegister()
        {
            SpellView.Initialize();
            // The camera position captured at registration is the centre the shake offsets from.
            originalPos = SpellView.CamTransform.localPosition;
            SpellDeploymentStatusSignal.AddListener(OnSpellStatusReceived);
            SpellView.ClickedSignal.AddListener(DeploySpell);
        }

        private void OnSpellStatusReceived(string spellName, bool isSpellDeployed)
        {
            // The status signal reaches every slot, so only the slot holding the named spell
            // reacts, and only to a failure.
            if (!isSpellDeployed && SpellView.Spell != null && spellName == SpellView.Spell.Name)
            {
                Instantiate(Resources.Load("AudioPrefabs/ClickError"));
                SpellView.DeploySpellButton.interactable = true;
            }
        }

        public override void OnRemove()
        {
            SpellView.ClickedSignal.RemoveListener(DeploySpell);
            SpellDeploymentStatusSignal.RemoveListener(OnSpellStatusReceived);
        }

        private void DeploySpell()
        {
            Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));
            if (SpellView.Spell != null)
            {
                var spellVO = new SpellVO(SpellView.Spell, true);
                // The button stays locked until a failure status re-enables it.
                SpellView.DeploySpellButton.interactable = false;
                DeploySpellSignal.Dispatch(spellVO);
            }

            // The tutorial step fires on every click, even when the slot holds no spell.
            SpellTutorialStep0CompletedSignal.Dispatch();
        }

        void Update()
        {
            if (shake > 0)
            {
                // Each frame offsets the camera by up to shakeAmount in a random direction; with
                // shake 0.5 and decreaseFactor 1 this lasts about half a second.
                SpellView.CamTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
        }

        void ShakeCamera(Transform transform)
        {
            shake = 0.5f;
        }
    }
}
