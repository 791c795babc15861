using System.IO;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WelraVia.JB;
using WelraVia.JB.Deck;
using Xunit;

namespace Game.Tests
{
    // The four tutorial flows (MM1, ME1, BA12, DK1, SH1, ME4) as a new player meets them, from the shipped TutorialData.
    public class TutorialTests : GameTest
    {
        /// <summary>
        /// Tutorials start uncompleted, so each flow runs as it does for a new player.
        /// </summary>
        public TutorialTests() : base(tutorialsCompleted: false) { }

        // The shipped new player's data with the given flows already completed, saved as an earlier session leaves it.
        void Completed(params string[] flows) =>
            Save("TutorialData", json => { foreach (var flow in flows) json[flow]["IsCompleted"] = true; });

        static TutorialData Tutorial => Bound<TutorialData>();

        // Story, the area, the heroes' Continue, the intro, the spell popup's Play, then the battle's Okay.
        static void PlayFirstEpisode()
        {
            Host("call MainMenuView OnStoryClick");
            Host("call AreaView OnClick");
            Host("call ConfigurationIssuePopupView OnContinueClick");
            Host("call StoryPopupView OnNextClick");
            Host("call SpellPopupView OnPlayClick");
            Host("call MissionIntroPopupView OnOkayClick");
        }

        [Fact]
        public void MenuMapAndFirstBattleShowTheirStepsPauseUntilADeployAndSaveTheFlowCompleted()
        {
            Boot();
            Assert.Contains("TutorialStep00: shown", Host("show MainMenuView"));
            Host("call MainMenuView OnStoryClick");
            Assert.Contains("TutorialStep0: shown", Host("show MapView"));

            PlayFirstEpisode();
            Assert.Contains("TutorialStep0: shown", Host("show GameplayView"));
            // The battle stays paused until the first deploy.
            Assert.Equal(0f, Time.timeScale);
            Host("call EntryPointView OnDeployButtonClick");
            Assert.Contains("TutorialStep1: shown", Host("show GameplayView"));
            Host("call lane1 SendMessage OnMouseDown");
            // Picking a lane hides step 1 and restores normal speed.
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("TutorialStep1: hidden", Host("show GameplayView"));

            // Quitting writes the tutorial data to disk. Reset and a second Boot then reload it,
            // so the hidden step comes from the saved flow.
            Host("quit");
            Assert.True((bool)JObject.Parse(File.ReadAllText(Path.Combine(DataPath, "TutorialData")))["MainMenu_Map_GamePlay"]["IsCompleted"]);
            EngineLoop.Reset();
            Boot();
            Assert.Contains("TutorialStep00: hidden", Host("show MainMenuView"));
        }

        [Fact]
        public void FirstDeckVisitShowsStepZeroAndAHealClickStepOneAndCompletes()
        {
            Boot();
            Host("call MainMenuView OnDeckClick");
            Assert.Contains("TutorialStep0: shown", Host("show DeckView"));

            View<DeckView>().GetComponentInChildren<ActiveCharacterView>().OnHealClick();
            Host("call HealPopupView OnHealInstantlyClick");
            var deck = Host("show DeckView");
            Assert.Contains("TutorialStep0: hidden", deck);
            Assert.Contains("TutorialStep1: shown", deck);
            Assert.True(Tutorial.DeckAndHeal.IsCompleted);
        }

        [Fact]
        public void AfterTheFirstFlowTheMenuAndTheFirstShopVisitCompleteTheShopFlow()
        {
            Completed("MainMenu_Map_GamePlay");
            Boot();
            Assert.False(Tutorial.MainMenu_Shop.IsCompleted);

            Host("call MainMenuView OnShopClick");
            Assert.Contains("TutorialStep0: hidden", Host("show ShopView"));
            Assert.True(Tutorial.MainMenu_Shop.IsCompleted);
        }

        [Fact]
        public void AfterTheShopFlowTheNextBattleShowsTheSpellStepUntilASpellIsCast()
        {
            Completed("MainMenu_Map_GamePlay", "MainMenu_Shop");
            Boot();
            PlayFirstEpisode();
            Assert.Contains("SpellTutorialStep: shown", Host("show GameplayView"));
            // Unlike the first battle's steps, the spell step does not pause the game.
            Assert.Equal(1f, Time.timeScale);
            // This flow counts as completed as soon as the step is shown, before any spell is
            // cast.
            Assert.True(Tutorial.SpellSelectionAndDeployMent.IsCompleted);

            Host("call SpellView OnDeployButtonClick");
            Assert.Contains("SpellTutorialStep: hidden", Host("show GameplayView"));
        }
    }
}
