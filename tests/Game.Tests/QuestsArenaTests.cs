// Quests, achievements and the arena (JOBS.md QU1–QU3, AC1, AR1–AR2), through the MainMenu popups as the host builds them.
using System;
using System.Linq;
using Host;
using UnityEngine;
using WelraVia.JB;
using WelraVia.JB.Achievements;
using WelraVia.JB.Arena;
using WelraVia.JB.Episodes;
using WelraVia.JB.Game;
using WelraVia.JB.MainMenu;
using WelraVia.JB.Quests;
using Xunit;

namespace Game.Tests
{
    public class QuestsArenaTests : GameTest
    {
        /// <summary>
        /// Read on each use, so every assert sees the current balance.
        /// </summary>
        static int Coins => Bound<IPlayer>().Consumables["Coin"];
        static IActiveQuests Active => Bound<IActiveQuests>();

        static QuestsView OpenQuests()
        {
            Host("call MainMenuView OnQuestClick");
            return View<QuestsView>();
        }

        /// <summary>
        /// One Kill dispatch stands for one defeated unit.
        /// </summary>
        static void Kill(int n)
        {
            for (int i = 0; i < n; i++) Bound<CheckForQuestSignal>().Dispatch(QuestObjective.Kill);
        }

        // Opens the arena, picks the first card, continues through both pickers: "Game 01" loads.
        static void PlayArena()
        {
            Host("call MainMenuView OnArenaClick");
            Host("call ArenaView OnPlayClick");
            Host("call ActiveCharacterView OnXOClick");
            Host("call DeckSelectionPopupView OnContinueClick");
            Host("call SpellSelectionPopupView OnContinueClick");
        }

        [Fact]
        public void ArenaWinByKillsPaysMovesToTheNextLevelAndAdvancesTheKillQuest()
        {
            Boot();
            PlayArena();
            Assert.Equal("Game 01", Application.loadedLevelName);
            // Arena entry costs 200 coins: 1000 − 200 = 800.
            Assert.Equal(800, Coins);
            Host("call MissionIntroPopupView OnOkayClick");
            Bound<CharacterDiedSignal>().Dispatch(UnityEngine.Object.FindObjectsOfType<CharacterView>().Single(v => v.name == "Sherkhan"));
            GameHost.Settle();
            // One kill leaves 4 of the common quest's 5 stages.
            Assert.Equal(4, Active.CommonQuest.StagesRemaining);
            Host("call StatisticsPopupView OnContinueClick");
            Host("call MissionOutroPopupView OnContinueClick");

            Assert.Equal("MainMenu", Application.loadedLevelName);
            // The arena win pays 200: 800 + 200 = 1000.
            Assert.Equal(1000, Coins);
            Assert.Equal(1, Bound<IArena>().NumberOfLevelsRemaining);
            Host("call MainMenuView OnArenaClick");
            Assert.Equal("Arena2", View<ArenaView>().ArenaEpisodeName.text);
            Assert.Equal("300", View<ArenaView>().RewardCoins.text);
        }

        [Fact]
        public void ArenaPlayAfterAGemPvpChallengeCosts200Coins()
        {
            Boot();
            Host("call MainMenuView OnPlayClick");
            Host("call MatchMakingView OnChallengeWithGemClick");
            Host("call MatchMakingView OnBackClick");
            PlayArena();
            Assert.Equal("Game 01", Application.loadedLevelName);
            Assert.Equal(800, Coins);
            Assert.Equal(10, Bound<IPlayer>().Consumables["Gem"]);
        }

        [Fact]
        public void FirstStoryWinCompletesTheEpisodeQuest()
        {
            Boot();
            // The episode is set first so that the win counts toward Episode1's quest.
            Bound<UpdateEpisodeSignal>().Dispatch("Episode1");
            Bound<EndGameSignal>().Dispatch(EndGameType.Won);
            Assert.Equal(QuestState.Completed, Active.StoryQuest.QuestState);
            Assert.Equal(0, Active.StoryQuest.StagesRemaining);
        }

        [Fact]
        public void ClaimPaysClosesTheSlotAndTheNextQuestShowsAfterItsHours()
        {
            Boot();
            var view = OpenQuests();
            // Four kills leave the claim hidden; the fifth completes the 5-stage quest.
            Kill(4);
            GameHost.Settle();
            Assert.False(view.Claim[0].activeSelf);
            Kill(1);
            GameHost.Settle();
            Assert.True(view.Claim[0].activeSelf);

            Host("call QuestsView OnClaimClick 0");
            // Claiming pays 50: 1000 + 50 = 1050.
            Assert.Equal(1050, Coins);
            Assert.False(view.Claim[0].activeSelf);
            Assert.Equal("Defeat10", Active.CommonQuest.Name);
            // The next quest is already assigned but stays hidden until its wait has passed.
            Assert.Equal("Quest will be updated soon..", view.Description[0].text);

            // A completion time 25 hours in the past is beyond the wait, so the slot shows the new
            // quest.
            Active.LastCommonQuestCompletedTime = DateTime.Now.AddHours(-25);
            GameHost.Settle();
            Assert.Equal("Defeat10", view.Name[0].text);
            Assert.Equal("100", view.Reward[0].text);
        }

        [Fact]
        public void RewardedVideoReopensBothSlots()
        {
            Boot();
            var view = OpenQuests();
            // Both slots are closed and both completion times set to now, so both wait and the
            // rewards read "?".
            Active.IsCommonQuestOpen = Active.IsStoryQuestOpen = false;
            Active.LastCommonQuestCompletedTime = Active.LastStoryQuestCompletedTime = DateTime.Now;
            GameHost.Settle();
            Assert.Equal("?", view.Reward[1].text);

            Host("call QuestsView OnWatchVideoClick");
            Assert.True(Active.IsCommonQuestOpen && Active.IsStoryQuestOpen);
            Assert.Equal("WinEpisode1", view.Name[1].text);
        }

        [Fact]
        public void AnExhaustedListLeavesAnEmptySlotAndKillsChangeNothing()
        {
            Boot();
            var view = OpenQuests();
            // The claim closes the slot, so it is reopened before each quest; 5 and then 10 stages
            // pay 1000 + 50 + 100 = 1150.
            foreach (var stages in new[] { 5, 10 })
            {
                Active.IsCommonQuestOpen = true;
                Kill(stages);
                Host("call QuestsView OnClaimClick 0");
            }
            Assert.Equal(1150, Coins);
            Assert.Null(Active.CommonQuest);

            // The video reopens a slot with no quest left; a kill then must change nothing and
            // must not throw.
            Host("call QuestsView OnWatchVideoClick");
            Kill(1);
            GameHost.Settle();
            Assert.Equal("", view.Name[0].text);
            Assert.Equal("?", view.Reward[0].text);
            Assert.False(view.Claim[0].activeSelf);
        }

        [Fact]
        public void CompletedAchievementPaysOnceAndIsRemoved()
        {
            Boot();
            // Set before the reload so the achievements view is built with ten defeated units.
            Bound<IPlayer>().NumberOfUnitsDefeated = 10;
            Application.LoadLevel("MainMenu");
            GameHost.Settle();
            Host("call MainMenuView OnAchievementClick");
            var rows = UnityEngine.Object.FindObjectsOfType<AchievementsItemView>().Where(r => r.gameObject.activeInHierarchy).ToList();
            Assert.Equal(new[] { "Defeat10Units", "Win3Battles", "Level2Deck" }, rows.Select(r => r.AchievementName.text));
            // The row reads "0/ 3" and the header reads "1/3"; both strings are matched exactly.
            Assert.Equal("0/ 3", rows[1].AchievementCompleted.text);
            Assert.Equal(3f, rows[1].AchievementsProgress.maxValue);
            Assert.False(rows[1].AchievementClaimButton.gameObject.activeSelf);
            Assert.True(rows[0].AchievementClaimButton.gameObject.activeSelf);

            rows[0].OnClaimClick();
            GameHost.Settle();
            // The achievement pays 100: 1000 + 100 = 1100.
            Assert.Equal(1100, Coins);
            Assert.False(Bound<IAchievementsData>().ContainsKey("Defeat10Units"));
            Assert.Equal("1/3", View<AchievementsView>().AchievementsCompleted.text);
            Assert.Equal(new[] { "Win3Battles", "Level2Deck" },
                UnityEngine.Object.FindObjectsOfType<AchievementsItemView>().Where(r => r.gameObject.activeInHierarchy).Select(r => r.AchievementName.text));
        }

        [Fact]
        public void ASpellBoughtInTheShopCanBePickedForTheArena()
        {
            Boot();
            Host("call MainMenuView OnShopClick");
            Host("call ShopView OnSpellsClick");
            Host("call SpellView OnPurchaseClick");
            Host("call PurchaseSpellsConfirmationPopupView OnPurchaseClick");
            Host("call ShopView OnBackClick");
            Host("call MainMenuView OnArenaClick");
            Host("call ArenaView OnPlayClick");
            Host("call DeckSelectionPopupView OnContinueClick");
            // The bought spell must be offered in the arena's spell picker, and picking it adds it
            // to the player.
            UnityEngine.Object.FindObjectsOfType<WelraVia.JB.Map.ActiveSpellView>().Single(v => v.Name.text == "Invincible").OnXOClick();
            Assert.Contains("Invincible", Bound<IPlayer>().SpellNames);
        }

        [Fact]
        public void SpellSelectionOutsideTheArenaStartsNoArenaGame()
        {
            Boot();
            Host("call MainMenuView OnArenaClick");
            Host("call ArenaView OnBackClick");
            Assert.Null(View<ArenaView>());
            // Dispatched with no arena open, the signal must not load a game scene.
            Bound<SpellsSelectedSignal>().Dispatch();
            GameHost.Settle();
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }

        [Fact]
        public void OtherArenaButtonsLoadTheirScenes()
        {
            Boot();
            Host("call MainMenuView OnArenaClick");
            // Host output lists scene loads as "[scene] name".
            Assert.Contains("[scene] MainMenu", Host("key Escape"));
            Host("call MainMenuView OnArenaClick");
            Assert.Contains("[scene] Deck", Host("call ArenaView OnGoToDeckClick"));
            // Going to Deck left the menu, so MainMenu is loaded again before the arena is
            // reopened.
            Application.LoadLevel("MainMenu");
            GameHost.Settle();
            Host("call MainMenuView OnArenaClick");
            Assert.Contains("[scene] MatchMaking", Host("call ArenaView OnChallengeRealPlayerClick"));
        }
    }
}
