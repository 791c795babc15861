using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using WelraVia.JB.Map;
using Xunit;

namespace Game.Tests
{
    // The story map (JOBS.md ME1-ME8) on the host-built "Map 01", entered from the menu as a person does.
    public class MapTests : GameTest
    {
        /// <summary>
        /// The host's answer lists the scenes loaded, such as "[scene] Map 01".
        /// </summary>
        static string OpenMap()
        {
            Boot();
            return Host("call MainMenuView OnStoryClick");
        }

        static Character Baloo => Bound<IActiveCharacterCollection>()["Baloo"];
        static int Coins => Bound<IPlayer>().Consumables["Coin"];
        /// <summary>
        /// Popups here are shown and hidden through their canvas group's alpha, not by activating
        /// the object.
        /// </summary>
        static bool Shown(Component popup) => popup.GetComponent<CanvasGroup>().alpha > 0;
        /// <summary>
        /// The names come out in deck order, so the asserts also check the order.
        /// </summary>
        static string[] Deck => Bound<IPlayer>().Characters.Select(c => c.Name).ToArray();

        // Episode1 asks for Mowgli (a hero, refilled for story episodes) and Baloo; Baloo comes back hurt.
        static void ClickAreaWithBalooHurt()
        {
            // 50 is below the full 150 that healing restores.
            Baloo.CurrentHealth = 50;
            Host("call AreaView OnClick");
        }

        [Fact]
        public void StoryOpensTheMapWithTheActiveAreaHighlighted()
        {
            Assert.Contains("[scene] Map 01", OpenMap());
            var area = View<AreaView>();
            Assert.Equal("Jungle", area.Name);
            Assert.Equal(1f, area.GetComponent<CanvasGroup>().alpha);
            Assert.True(area.GetComponent<Button>().interactable);
        }

        [Fact]
        public void AreaShowsTheHeroesAndContinuePutsTheReadyOnesInTheDeckThenTheIntro()
        {
            OpenMap();
            Host("call AreaView OnClick");
            Assert.True(Shown(View<ConfigurationIssuePopupView>()));
            // With nobody hurt, the shown cost is 0.
            Assert.Equal("0", View<ConfigurationIssuePopupView>().ConfigurationCost.text);

            Host("call ConfigurationIssuePopupView OnContinueClick");
            Assert.Equal(new[] { "Mowgli", "Baloo" }, Deck);
            Assert.False(Shown(View<ConfigurationIssuePopupView>()));
            Assert.True(Shown(View<MapInputBlockerPopupView>())); // the story's own blocker
            Assert.Equal("Episode1: Sherkhan is near.", View<StoryPopupView>().Text.text);
        }

        [Fact] // the refresh every 5 s keeps one image per ready hero; closing lifts the map's blocker
        public void ThePopupRefreshesItsHeroesInPlaceAndClosingItFreesTheMap()
        {
            OpenMap();
            Host("call AreaView OnClick");
            Assert.True(Shown(View<MapInputBlockerPopupView>()));
            // 17 seconds spans three 5-second refreshes. The container must still hold one image
            // for each of the two heroes.
            Host("wait 17");
            Assert.Equal(2, View<ConfigurationIssuePopupView>().ContainerTransform.childCount);
            Host("call ConfigurationIssuePopupView OnCloseClick");
            Assert.False(Shown(View<MapInputBlockerPopupView>()));
        }

        [Fact]
        public void AnInjuredHeroIsLeftOutOfTheDeck()
        {
            OpenMap();
            ClickAreaWithBalooHurt();
            Assert.True(View<ConfigurationIssuePopupView>().HealWithCoinsButton.activeSelf);
            Host("call ConfigurationIssuePopupView OnContinueClick");
            Assert.Equal(new[] { "Mowgli" }, Deck);
        }

        [Fact]
        public void HealingWithCoinsPaysTheShownCostAndFillsTheHeroes()
        {
            OpenMap();
            ClickAreaWithBalooHurt();
            // The cost is read from the popup, so the check follows whatever price it shows.
            int cost = int.Parse(View<ConfigurationIssuePopupView>().ConfigurationCost.text), coins = Coins;
            // The cost must be at least 1 and no more than 100, so the seeded coins are enough to
            // pay it.
            Assert.InRange(cost, 1, 100);

            Host("call ConfigurationIssuePopupView OnHealClick");
            Assert.Equal(coins - cost, Coins);
            Assert.Equal((coins - cost).ToString(), View<ConfigurationIssuePopupView>().PlayerCoinsCount.text);
            Assert.Equal(150, Baloo.CurrentHealth);
            Host("call ConfigurationIssuePopupView OnContinueClick");
            Assert.Equal(new[] { "Mowgli", "Baloo" }, Deck);
        }

        [Fact]
        public void WithTooFewCoinsNothingIsSpentOrHealed()
        {
            OpenMap();
            // 10 coins is set before the popup opens. The heal must then be refused and the
            // balance left at 10.
            Bound<IPlayer>().Consumables["Coin"] = 10;
            ClickAreaWithBalooHurt();
            Host("call ConfigurationIssuePopupView OnHealClick");
            Assert.Equal(10, Coins);
            Assert.True(Baloo.CurrentHealth < 150);
        }

        [Fact]
        public void ARewardedVideoHealsTheHurtHeroesOrSaysThereIsNone()
        {
            OpenMap();
            ClickAreaWithBalooHurt();
            var popup = View<ConfigurationIssuePopupView>();
            int coins = Coins;
            // The finally restores video availability so a failed assert leaves no unavailable
            // videos for later tests.
            try
            {
                IronSource.RewardedVideoAvailable = false;
                Host("call ConfigurationIssuePopupView OnHealAsRewardClick");
                Assert.True(popup.VideosNotAvailablePopup.activeSelf);
                Assert.True(Baloo.CurrentHealth < 150);
                Host("call ConfigurationIssuePopupView OnCloseVidoesNotAvailablePopupClick");
                Assert.False(popup.VideosNotAvailablePopup.activeSelf);
            }
            finally { IronSource.RewardedVideoAvailable = true; }

            Host("call ConfigurationIssuePopupView OnHealAsRewardClick");
            // The video is asked for with the Game_Screen placement and heals without costing
            // coins.
            Assert.Equal("video Game_Screen", IronSource.Calls.Last());
            Assert.Equal(150, Baloo.CurrentHealth);
            Assert.Equal(coins, Coins);
        }

        [Fact]
        public void AfterTheIntroTwoSpellsAreAddedAndPlayAsksForTheGameScene()
        {
            OpenMap();
            Host("call AreaView OnClick");
            Host("call ConfigurationIssuePopupView OnContinueClick");
            Host("call StoryPopupView OnNextClick");
            Assert.True(View<SpellPopupView>().gameObject.activeInHierarchy);

            var spells = Object.FindObjectsOfType<ActiveSpellView>().ToList();
            // Only the first two spells are picked. After that, every other spell's button must be
            // disabled.
            spells.Take(2).ToList().ForEach(v => v.OnXOClick());
            Assert.Equal(spells.Take(2).Select(v => v.Name.text), Bound<IPlayer>().SpellNames);
            Assert.Equal(2, Bound<IPlayer>().Spells.Count);
            Assert.All(spells.Skip(2), v => Assert.False(v.XOButton.interactable));

            // Play must ask the host to load the "Game 01" scene.
            Assert.Contains("Game 01", Host("call SpellPopupView OnPlayClick"));
        }

        // What the battle's end leaves after winning Episode1 (the outro flag, the result, the episode
        // completed), then the map loads.
        static void WinEpisode1AndOpenTheMap()
        {
            Boot();
            Bound<ICommonConfig>().ShouldShowOutroStory = true;
            Bound<ICommonConfig>().Won = true;
            Bound<IConfiguration>().CompletedEpisodeList.Add("Episode1");
            Host("call MainMenuView OnStoryClick");
        }

        [Fact]
        public void AfterAWonBattleTheOutroLeadsToTheNextEpisodeAndTheWonOneCanBeReplayed()
        {
            WinEpisode1AndOpenTheMap();
            Assert.Equal("Episode1 won.", View<StoryPopupView>().Text.text);

            // Skipping the outro makes Episode2 active and bound, with its area highlighted.
            Host("call StoryPopupView OnSkipClick");
            Assert.Equal("Episode2", Bound<IConfiguration>().ActiveEpisodeName);
            Assert.Equal("Episode2", Bound<IEpisode>().Name);
            Assert.Equal(1f, View<AreaView>().GetComponent<CanvasGroup>().alpha);

            // ME6: the list holds the won episode; picking it goes to the heroes, then straight to the spells.
            Host("call MapView OnToggleEpisodeListClick");
            Assert.True(View<MapView>().EpisodeListAnimator.GetBool("Toggle"));
            var entry = View<EpisodeView>();
            Assert.Equal("Episode1", entry.Name.text);
            Host("call EpisodeView OnClick");
            Assert.Equal("Episode1", Bound<IEpisode>().Name);
            // A replayed episode skips the intro story and goes from the heroes straight to the
            // spells.
            Host("call ConfigurationIssuePopupView OnContinueClick");
            Assert.False(Shown(View<StoryPopupView>()));
            Assert.False(Shown(View<MapInputBlockerPopupView>()));
            Assert.True(View<SpellPopupView>().gameObject.activeInHierarchy);
        }

        [Fact]
        public void BackLeavesTheMapForTheMenu()
        {
            OpenMap();
            Assert.Contains("[scene] MainMenu", Host("call MapView OnBackClick"));
        }

        [Fact]
        public void EpisodeAndSceneSignalsSetTheEpisodeAndLoadTheActiveMap()
        {
            WinEpisode1AndOpenTheMap();
            Host("call StoryPopupView OnSkipClick");
            // A later episode load binds that episode; a finished next-episode load must not run again and
            // make it the active one.
            Bound<LoadEpisodeSignal>().Dispatch("Episode1");
            // Loading Episode1 binds it but must leave Episode2 as the active episode.
            Assert.Equal("Episode1", Bound<IEpisode>().Name);
            Assert.Equal("Episode2", Bound<IConfiguration>().ActiveEpisodeName);

            Bound<UpdateEpisodeSignal>().Dispatch("Episode2");
            Assert.Equal("Episode2", Bound<IEpisode>().Name);
            Host("call MapView OnBackClick");
            Bound<LoadActiveMapSignal>().Dispatch();
            // The map scene loads through the host, so it is settled before the level name is
            // read.
            global::Host.GameHost.Settle();
            Assert.Equal("Map 01", Application.loadedLevelName);
        }
    }
}
