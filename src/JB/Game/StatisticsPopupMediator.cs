/*
 * Shows the end-of-match statistics popup. The first ShowStatisticsPopupSignal stores the result,
 * schedules the popup to appear after one second, and starts two routines that add a card per
 * character for the player and the opponent. Fallen characters are listed last and greyed out. The
 * player's cards offer Unlock or Upgrade buttons that open the matching popup. Continue hides this
 * popup and hands the stored result to the mission outro popup.
 */
using System.Collections;
using System.Collections.Generic;
using WelraVia.Atlas;
using WelraVia.JB.Collection;
using WelraVia.JB.Deck;
using WelraVia.JB.Episodes;
using WelraVia.JB.MainMenu;
using WelraVia.JB.Shop;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using CharacterCardView = WelraVia.JB.Shop.CharacterCardView;

namespace WelraVia.JB.Game
{
    [Mediates(typeof(StatisticsPopupView))]
    public class StatisticsPopupMediator : Mediator
    {
        [Inject] public StatisticsPopupView StatisticsPopupView { get; set; }
        [Inject] public ShowStatisticsPopupSignal ShowStatisticsPopupSignal { get; set; }
        [Inject] public ShowMissionOutroPopupSignal ShowMissionOutroPopupSignal { get; set; }
        [Inject] public IPlayer Player { get; set; }
        [Inject] public IEpisode Episode { get; set; }
        [Inject] public IOpponent Opponent { get; set; }
        [Inject] public IRoutineRunner RoutineRunner { get; set; }
        [Inject] public IActiveCharacterCollection ActiveCharacterCollection { get; set; }
        [Inject] public ICharacterCollection CharacterCollection { get; set; }
        [Inject] public SetCharacterForUnlockSignal SetCharacterForUnlockSignal { get; set; }
        [Inject] public SetCharacterforLevelupSignal SetCharacterforLevelupSignal { get; set; }

        private bool Won { get; set; }

        public override void OnRegister()
        {
            StatisticsPopupView.Initialize();
            // AddOnce: statistics are built only for the first dispatch, and later dispatches are
            // ignored.
            ShowStatisticsPopupSignal.AddOnce(SetStatistics);
            StatisticsPopupView.ContinueClickedSignal.AddListener(OnContinue);
        }

        private void SetStatistics(bool won)
            {
                StartCoroutine(Enabler());
                Won = won;

                // Alive characters come first, then fallen ones, each group keeping its original
                // order; with A dead and B and C alive, the cards appear as B, C, A.
                var playerChars = Player.Characters.FindAll(x => x.InGameHealth > 0);
                playerChars.AddRange(Player.Characters.FindAll(x => x.InGameHealth <= 0));
                // The player and opponent routines run side by side, so both columns fill at the
                // same pace.
                RoutineRunner.StartRoutine(InstantiateCharacterStats(playerChars, true));


                var opponentChars = Opponent.Characters.FindAll(x => x.InGameHealth > 0);
                opponentChars.AddRange(Opponent.Characters.FindAll(x => x.InGameHealth <= 0));
                RoutineRunner.StartRoutine(InstantiateCharacterStats(opponentChars, false));

                // Needs a scene object named HealthBarCanvas; the health bars stay hidden while
                // the popup shows.
                Canvas healthBarCanvas = GameObject.Find("HealthBarCanvas").GetComponent<Canvas>();
                healthBarCanvas.gameObject.SetActive(false);
                StatisticsPopupView.BgMusic.SetActive(false);
            }

        private IEnumerator InstantiateCharacterStats(List<Character> characters, bool isPlayer)
        {

            // When the list or the card template is missing, no cards are added, but the freeze
            // loop below still runs.
            if (characters != null && StatisticsPopupView.PlayerCharacter != null && StatisticsPopupView != null)
            {
                foreach (var character in characters)
                {
                    // Each card waits half a second first, so three characters appear at 0.5, 1.0
                    // and 1.5 seconds.
                    yield return new WaitForSeconds(0.5f);
                    // Both sides clone the PlayerCharacter template; the container chosen below
                    // decides which column the card goes in.
                    var characterView = Object.Instantiate(StatisticsPopupView.PlayerCharacter);
                    characterView.CharacterImage.sprite = AtlasManager.GetInstance().GetSprite("Shop", character.Name);

                    // Each card gets a fresh signal, wired to the unlock/upgrade handler with the
                    // card itself as argument.
                    characterView.ClickedSignal = new Signal<CharacterCardView>();
                    characterView.ClickedSignal.AddListener(OnCharacterUnlockUpgradeClick);
                    characterView.DisableItem = characterView.UnlockButton.gameObject;
                    characterView.Character = character;
                    characterView.HealthValue.text = string.Format("{0}/{1}", character.InGameHealth, character.Health);
                    characterView.AttackValue.text = character.Attack.ToString();
                    // The defense field displays the character's level.
                    characterView.DefenseValue.text = character.Level.ToString();

                    // Only the player's cards get a button. A character that isn't active shows
                    // Unlock; an active one shows Upgrade when it has skill points.
                    if (!ActiveCharacterCollection.ContainsKey(character.Name) && isPlayer)
                    {
                        characterView.UnlockButton.gameObject.SetActive(true);
                        characterView.Cost.text = "Unlock";
                    }
                    else if (character.SkillPoints > 0 && isPlayer)
                    {
                        characterView.UnlockButton.gameObject.SetActive(true);
                        characterView.Cost.text = "Upgrade";
                    }
                    else
                    {
                        characterView.UnlockButton.gameObject.SetActive(false);
                    }

                    var clr = characterView.CharacterImage.color;
                    if (isPlayer)
                    {
                        characterView.transform.SetParent(StatisticsPopupView.PlayerCharacterContainerTransform, false);
                    }
                    else
                    {
                        characterView.transform.SetParent(StatisticsPopupView.OpponentCharacterContainerTransform, false);
                    }
                    characterView.gameObject.SetActive(true);
                    // Fallen characters get a grey, semi-transparent tint.
                    if (character.InGameHealth <= 0)
                    {
                        clr.r = 0.7941176f;
                        clr.g = 0.7941176f;
                        clr.b = 0.7941176f;
                        clr.a = 0.541f;

                        characterView.CharacterImage.color = clr;

                    }

                    characterView.transform.scaleTo(0.5f, 1f, false);
                }
            }

            // Runs at the end of each routine and stops the movement and animation of every alive
            // in-game character.
            foreach (var characterView in InGameCharacters.AliveCharacters)
            {
                characterView.MovementSpeed.x = 0f;
                characterView.Animator.enabled = false;
            }

        }

        public override void OnRemove()
        {

            StatisticsPopupView.ContinueClickedSignal.RemoveListener(OnContinue);
        }

        private void OnContinue()
        {
            StatisticsPopupView.Hide();
            // Passes the win flag together with the episode's matching outro, Win or Loss.
            ShowMissionOutroPopupSignal.Dispatch(Won, Won ? Episode.Outro.Win : Episode.Outro.Loss);
        }

        public void OnCharacterUnlockUpgradeClick(CharacterCardView characterCardView)
        {
            // Hidden so the same card can't trigger the handler twice.
            characterCardView.UnlockButton.gameObject.SetActive(false);
            // Active characters go to level-up; any other character opens the unlock popup, with
            // the card re-initialized for that character.
            if (ActiveCharacterCollection.ContainsKey(characterCardView.Character.Name))
            {
                StatisticsPopupView.LevelUpPopup.SetActive(true);
                SetCharacterforLevelupSignal.Dispatch(characterCardView.Character);
            }
            else
            {
                StatisticsPopupView.CharacterUnlockPopup.SetActive(true);
                characterCardView.Initialize(characterCardView.Character);
                SetCharacterForUnlockSignal.Dispatch(characterCardView);
            }
        }

        /// <summary>
        /// Shows the popup one second after the statistics are set.
        /// </summary>
        public IEnumerator Enabler()
        {
            yield return new WaitForSeconds(1.0f);
            StatisticsPopupView.Show();
        }
    }
}
