using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Welravia.InAppPurchases.Model;
using WelraVia.JB;
using WelraVia.JB.Achievements;
using WelraVia.JB.Arena;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using WelraVia.JB.Main;
using WelraVia.JB.Quests;
using Xunit;

namespace Game.Tests
{
    // Startup and persistence (SP1-SP3, SP5, SP6) and the callers of the core models (PV4, ME8).
    public class StartupTests : GameTest
    {
        // Builds the Main scene, whose Awake runs the whole startup sequence; MainMenu is only requested.
        static void StartMain()
        {
            GameHost.Install();
            EngineLoop.LoadScene("Main");
        }

        [Fact] // SP1, SP2: with no saved files every loader binds its model from Resources; then the menu opens
        public void MainSceneBindsEveryShippedModelAndOpensTheMenu()
        {
            StartMain();

            var player = Bound<IPlayer>();
            Assert.Equal(1000, player.Consumables["Coin"]);
            Assert.Equal(new[] { "Mowgli", "Baloo" }, player.Characters.Select(c => c.Name));
            Assert.Equal("Episode1", Bound<IConfiguration>().ActiveEpisodeName);
            Assert.Equal("Episode1", Bound<IEpisode>().Name);
            Assert.True(Bound<ICharacterCollection>().ContainsKey("Sherkhan"));
            Assert.Equal(300, Bound<IActiveCharacterCollection>()["Mowgli"].Health);
            Assert.NotNull(Bound<ISpellCollection>().GetSpell("LastBlow"));
            Assert.True(Bound<IItem>().ContainsKey("Bag of Coins"));
            Assert.True(Bound<InAppItems>().ContainsKey("coins_500"));
            Assert.Equal(50, Bound<IPotions>().GetPack("Banana").HealCapacity);
            Assert.Equal(1, Bound<IOpponent>().DifficultyLevel);
            Assert.Equal(10, Bound<ILevelUpConfig>().CharacterMaxLevel);
            Assert.NotEmpty(Bound<ICommonQuests>().QuestList);
            Assert.NotEmpty(Bound<IStoryQuests>().QuestList);
            Assert.NotEmpty(Bound<IMultiplayerQuests>().QuestList);
            Assert.Equal("WinEpisode1", Bound<IActiveQuests>().StoryQuest.Name);
            Assert.True(Bound<TutorialData>().MainMenu_Map_GamePlay.IsCompleted);
            Assert.True(Bound<IAchievementsData>().ContainsKey("Win3Battles"));
            Assert.Equal("Arena1", Bound<IArena>().CurrentLevel);

            GameHost.Settle();
            Assert.Equal("MainMenu", EngineLoop.ActiveScene);
            Assert.NotNull(View<MainView>());
            Assert.Contains("Coin: \"1000\"", Host("show HUDView"));
            Assert.Contains("Gem: \"10\"", Host("show HUDView"));
        }

        [Fact] // SP3: heroes heal 1 HP a second for the whole time away (not its seconds part), up to Health
        public void HeroesHealForTheWholeTimeAwayUpToHealth()
        {
            Save("Player", p => p["LastActivity"] = DateTime.Now.AddSeconds(-120));
            Save("ActiveCharacterCollection", c => { c["Mowgli"]["CurrentHealth"] = 100; c["Baloo"]["CurrentHealth"] = 100; });
            StartMain();

            var heroes = Bound<IActiveCharacterCollection>();
            Assert.InRange(heroes["Mowgli"].CurrentHealth, 220, 225); // the +1 HP/s timer runs on meanwhile
            Assert.Equal(150, heroes["Baloo"].CurrentHealth);
        }

        [Fact] // SP3: after that, heroes heal 1 HP a second of game time, on the frames, and no more once the game has quit
        public void HeroesHealOnTheFramesOnlyWhileTheGameRuns()
        {
            Boot();
            var baloo = Bound<IActiveCharacterCollection>()["Baloo"];
            baloo.CurrentHealth = 100;
            Thread.Sleep(1500);
            Assert.Equal(100, baloo.CurrentHealth);
            Host("wait 3");
            Assert.InRange(baloo.CurrentHealth, 103, 104);

            Host("quit");
            int health = baloo.CurrentHealth;
            Thread.Sleep(1500);
            Assert.Equal(health, baloo.CurrentHealth);
        }

        [Fact] // SP5: quitting saves the twelve files, and the next start prefers them over Resources and rebuilds the deck and spells
        public void QuitSavesTheModelsAndTheNextStartReadsThem()
        {
            Boot("Main");
            Bound<IPlayer>().Consumables["Coin"] = 7;
            Bound<IArena>().CurrentLevel = "Arena2";
            Bound<IPlayer>().AddSpell(Bound<IActiveSpellCollection>()["LastBlow"]);
            Host("quit");
            Assert.NotEmpty(PlayerPrefs.GetString("SavedDate")); // the last-seen date MainView reads on the next start

            foreach (var file in new[] { "Player", "Configuration", "ActiveCharacterCollection", "ActiveSpellCollection",
                         "Spellcollection", "Common", "Story", "Multiplayer", "ActiveQuests", "TutorialData", "AchievementsList", "Arena" })
                Assert.True(File.Exists(Path.Combine(DataPath, file)), file);
            EngineLoop.Reset();
            Boot("Main");
            Assert.Equal(7, Bound<IPlayer>().Consumables["Coin"]);
            Assert.Equal("Arena2", Bound<IArena>().CurrentLevel);
            Assert.Equal(new[] { "Mowgli", "Baloo" }, Bound<IPlayer>().Characters.Select(c => c.Name));
            Assert.Equal(new[] { "LastBlow" }, Bound<IPlayer>().Spells.Select(s => s.Name));
            Assert.True(Bound<IPlayer>().LastActivity > DateTime.Now.AddMinutes(-1));
        }

        [Fact] // Error path: a corrupt saved Player or Configuration falls back to the plain resource; startup ends in the menu
        public void CorruptSavedFilesFallBackToThePlainResources()
        {
            File.WriteAllText(Path.Combine(DataPath, "Player"), "{ not json");
            File.WriteAllText(Path.Combine(DataPath, "Configuration"), "[");
            Boot("Main");

            Assert.Equal("MainMenu", EngineLoop.ActiveScene);
            Assert.Equal(1000, Bound<IPlayer>().Consumables["Coin"]);
            Assert.Equal("Jungle", Bound<IConfiguration>().ActiveAreaName);
            Assert.Equal("Episode1", Bound<IEpisode>().Name);
        }

        [Fact] // SP6: add, remove (never below 0) and update consumables; an unknown key changes nothing
        public void ConsumableSignalsAddRemoveAndUpdate()
        {
            StartMain();
            var cons = Bound<IPlayer>().Consumables;
            Bound<AddToPlayerConsumablesSignal>().Dispatch("Coin", 5);
            Bound<AddToPlayerConsumablesSignal>().Dispatch("Ruby", 5);
            Bound<RemoveFromPlayerConsumablesSignal>().Dispatch("Gem", 4);
            Bound<RemoveFromPlayerConsumablesSignal>().Dispatch("Meat", 50);
            Bound<UpdatePlayerConsumablesSignal>().Dispatch(new Dictionary<string, int> { ["Coin"] = 10, ["Banana"] = 2 });

            Assert.Equal(1015, cons["Coin"]);
            Assert.Equal(6, cons["Gem"]);
            Assert.Equal(0, cons["Meat"]);
            Assert.Equal(5, cons["Banana"]);
            Assert.False(cons.ContainsKey("Ruby"));
        }

        [Fact] // PV4: the bot opponent comes from the Opponents entry near the player's HonorPoint, else entry 100
        public void BotOpponentIsPickedByHonorPoint()
        {
            var opponents = new JObject { ["100"] = Bot("Mowgli") };
            for (int honor = 950; honor <= 1010; honor += 10) opponents[honor.ToString()] = Bot("Sherkhan");
            File.WriteAllText(Path.Combine(DataPath, "Opponents"), opponents.ToString());
            StartMain();

            Bound<IPlayer>().Consumables["HonorPoint"] = 1000;
            Bound<SetNewMultiplayerBattleSignal>().Dispatch(EpisodeType.Multiplayer, false);
            Assert.Equal(new[] { "Sherkhan" }, Bound<IOpponent>().CharacterNames);
            Assert.Equal("Multiplayer", Bound<IEpisode>().Name);
            Assert.True(Bound<IEpisode>().OpponentIsAI);

            Bound<IPlayer>().Consumables["HonorPoint"] = 300;
            Bound<SetNewMultiplayerBattleSignal>().Dispatch(EpisodeType.Tournament, false);
            Assert.Equal(new[] { "Mowgli" }, Bound<IOpponent>().CharacterNames);
            Assert.Equal("Tournament", Bound<IEpisode>().Name);
        }

        static JObject Bot(string hero) => JObject.Parse(
            "{\"CharacterNames\":[\"" + hero + "\"],\"Consumables\":{\"HonorPoint\":0},\"SpellNames\":[],\"DifficultyLevel\":2}");

        [Fact] // ME8: LoadEpisodeSignal binds the episode named in place of the current one
        public void LoadEpisodeBindsTheEpisodeNamed()
        {
            StartMain();
            Bound<LoadEpisodeSignal>().Dispatch("Episode2");
            Assert.Equal("Episode2", Bound<IEpisode>().Name);
        }
    }
}
