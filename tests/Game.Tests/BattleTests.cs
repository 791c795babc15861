using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Episodes;
using WelraVia.JB.Game;
using Xunit;

namespace Game.Tests
{
    // The battle scene "Game 01" as the host builds it, with the shipped data (story Episode1: Mowgli and Baloo
    // against Sherkhan), entered as the map's play does.
    public class BattleTests : GameTest
    {
        readonly List<EndGameType> ends = new List<EndGameType>();

        // Boots, puts the owned units in the deck (as the map does before play), lets the test set the sides up,
        // loads the active area's battle scene and presses Okay.
        void StartBattle(Action setup = null, bool pressOkay = true)
        {
            Boot();
            foreach (var c in Bound<IActiveCharacterCollection>().Values) Bound<IPlayer>().AddCharacter(c);
            setup?.Invoke();
            Bound<EndGameSignal>().AddListener(ends.Add);
            Application.LoadLevelAsync(Bound<IConfiguration>().ActiveArea.GameName);
            GameHost.Settle();
            if (pressOkay) Host("call MissionIntroPopupView OnOkayClick");
        }

        void RunUntilEnd()
        {
            for (int i = 0; i < 300 && ends.Count == 0; i++) EngineLoop.RunFor(1);
        }

        // Taps the first card, then the lane's drop zone.
        static void Deploy(string lane)
        {
            Host("call EntryPointView OnDeployButtonClick");
            GameObject.Find(lane).SendMessage("OnMouseDown");
        }

        static CharacterView Unit(string name) => InGameCharacters.AliveCharacters.Find(c => c.name == name);
        static Character Opponent(string name) => Bound<IEpisode>().OpponentCharacters.Find(c => c.Name == name);
        static Character Mine(string name) => Bound<IPlayer>().Characters.Find(c => c.Name == name);

        [Fact]
        public void StoryBattleIsWonByTheStrongerSideAndContinueKeepsXpRewardsAndEpisode()
        {
            // the tournament week date a win updates was never stored; the day began a day and a half ago with 4 wins
            StartBattle(() =>
            {
                PlayerPrefs.DeleteKey("WeekLastDate");
                PlayerPrefs.SetString("DayLastDate", Convert.ToString(DateTime.Now.AddHours(-36)));
                PlayerPrefs.SetInt("DayWinsCount", 4);
            });
            var player = Bound<IPlayer>();
            int coins = player.Consumables["Coin"];
            Assert.Equal("Defeat Sherkhan.", View<MissionIntroPopupView>().Intro.text);

            Deploy("lane1");
            RunUntilEnd();

            Assert.Equal(new[] { EndGameType.Won }, ends);
            Assert.Equal(10, player.XP);
            Assert.Contains("Episode1", Bound<IConfiguration>().CompletedEpisodeList);
            // the past day's wins are posted and this win opens a new day
            Assert.Equal(new[] { 1, 4 }, new[] { PlayerPrefs.GetInt("DayWinsCount"), PlayerPrefs.GetInt("PreviousDayWinCount") });
            EngineLoop.RunFor(3);
            Host("call StatisticsPopupView OnContinueClick");
            Assert.Equal("100", View<MissionOutroPopupView>().Reward.text);
            Host("call MissionOutroPopupView OnRevealRewardClick");
            Host("call MissionOutroPopupView OnContinueClick");
            Assert.Equal("Map 01", EngineLoop.ActiveScene);
            Assert.Equal(coins + 100, player.Consumables["Coin"]);
            Assert.Equal(10, player.XP);
        }

        [Fact]
        public void ACardShowsASingleCounterAndAStoryWinWithNoCoinRewardShowsNone()
        {
            StartBattle(() =>
            {
                Mine("Baloo").StrongAgainst.Add("Sherkhan");
                Mine("Baloo").WeakAgainst.Add("Kaa");
                Bound<IEpisode>().Rewards.RemoveAll(r => r.Name == "Coin");
            });
            var card = UnityEngine.Object.FindObjectsOfType<EntryPointView>().Single(c => c.CharacterName.text == "Baloo");
            Assert.Equal(("Sherkhan", "Kaa", "2"), (card.StrongAgainst.text, card.WeakAgainst.text, card.RequiredMana.text));

            Host("call GameView OnClick Win");
            EngineLoop.RunFor(3);
            Host("call StatisticsPopupView OnContinueClick");
            Assert.Equal("0", View<MissionOutroPopupView>().Reward.text);
        }

        [Fact]
        public void StoryBattleIsLostToAStrongerOpponentAndEndsOnce()
        {
            StartBattle(() => { Opponent("Sherkhan").Attack = 400; Opponent("Sherkhan").Health = Opponent("Sherkhan").CurrentHealth = 5000; });
            Deploy("lane1");
            RunUntilEnd();

            Assert.Equal(new[] { EndGameType.Lost }, ends);
            Assert.Equal(5, Bound<IPlayer>().XP);
            Assert.DoesNotContain("Episode1", Bound<IConfiguration>().CompletedEpisodeList);
            // units that die after the end no longer count: the last opponent falling is no second, winning end
            Unit("Sherkhan").Dead();
            EngineLoop.RunFor(2);
            Assert.Equal(new[] { EndGameType.Lost }, ends);
            Assert.Equal(5, Bound<IPlayer>().XP);
        }

        [Fact]
        public void DeployingIsRefusedWithTooLittleManaAndForAStrongUnitOnTheFrontLane()
        {
            StartBattle(() => Mine("Baloo").Attack = 40);
            var card = View<EntryPointView>();
            var mana = View<GameplayView>().ManaBar;

            mana.value = 1;
            EngineLoop.Frame();
            Assert.False(card.DeployCharacterButton.interactable);

            mana.value = 5;
            EngineLoop.Frame();
            Assert.True(card.DeployCharacterButton.interactable);
            Deploy("lane3");
            Assert.Equal(5, mana.value);
            Assert.Null(Unit("Baloo"));

            GameObject.Find("lane1").SendMessage("OnMouseDown");
            Assert.Equal(3, mana.value);
            Assert.Contains(Unit("Baloo"), InGameCharacters.LaneOneCharacters);
            // the drop zone closes while the unit stands on it
            EngineLoop.Frame();
            Assert.Null(GameObject.Find("lane1"));
        }

        [Fact]
        public void ASpellGivesItsInfluenceToTheFirstUnit()
        {
            StartBattle(() => Bound<IPlayer>().AddSpell(Bound<ISpellCollection>().GetSpell("SuperStrong")));
            // with only the ranged hero out the cast fails: its button comes back, and the spell-less second button takes the news quietly
            Assert.DoesNotContain("failed", Printed(() => Host("call SpellView OnDeployButtonClick")));
            Assert.True(View<SpellView>().DeploySpellButton.interactable);
            Deploy("lane1");

            Host("call SpellView OnDeployButtonClick");

            var baloo = Unit("Baloo");
            Assert.Equal("SuperStrong", baloo.ActiveSpellOne);
            Assert.Equal(3, baloo.Influences.Single(i => i.InfluenceName == "SuperStrong").InfluenceTurns);
            Assert.Equal(30, baloo.GetInfluencedAttack());
            Assert.False(View<SpellView>().DeploySpellButton.interactable);
            // the unit strip shows the hero and Baloo, Baloo with the spell's icon
            EngineLoop.RunFor(1.5f);
            var strip = View<GameplayView>().PlayerDeckScrollView.ContainerTransform.GetComponentsInChildren<DeckCardView>();
            Assert.Equal(new[] { "300", "150" }, strip.Select(c => c.CharacterHealth.text));
            Assert.Equal(new[] { false, true }, strip.Select(c => c.SpellImage1.gameObject.activeSelf));
        }

        [Fact]
        public void EndingTheTurnLetsTheAiAttackAndItDeploysTheUnitItPutsOnAFreeCard()
        {
            // three opponents for two cards: one still waits when the first card is played; the hero harms none
            StartBattle(() =>
            {
                Mine("Mowgli").Attack = 0;
                foreach (var name in new[] { "Baloo", "Mowgli" })
                    Bound<IEpisode>().OpponentCharacters.Add(Newtonsoft.Json.Linq.JObject.FromObject(Mine(name)).ToObject<Character>());
            });

            Host("call GameView OnClick EndTurn");
            EngineLoop.RunFor(10);

            Assert.True(View<GameView>().EndTurnButton.interactable);
            Assert.Equal(new[] { "Baloo", "Mowgli", "Sherkhan" }, InGameCharacters.OpponentCharacters.Select(c => c.name).OrderBy(n => n));
        }

        [Fact]
        public void QuittingTheBattleCountsAsALossOnce()
        {
            StartBattle(() => Mine("Mowgli").Attack = 300);
            // quit just as Mowgli starts throwing at Sherkhan, whose fall then comes after the end
            for (int i = 0; i < 900 && (Unit("Sherkhan") == null || Unit("Sherkhan").transform.position.x > -1.5f); i++) EngineLoop.Frame();

            Host("call GameView OnClick EndBattleYes");
            EngineLoop.RunFor(5);

            Assert.Equal(new[] { EndGameType.Lost }, ends);
            Assert.Equal(5, Bound<IPlayer>().XP);
        }

        [Fact]
        public void ABotDeploysByTheStrategyOfThePlayersStreak()
        {
            StartBattle(() =>
            {
                Bound<IPlayer>().WinStreak = 3;
                Bound<SetNewMultiplayerBattleSignal>().Dispatch(EpisodeType.Multiplayer, false);
            }, pressOkay: false);

            EngineLoop.RunFor(14);

            // the expert deploys the unit with the most health first, after its hero; each card once, then none
            Assert.Equal(new[] { "Mowgli", "Sherkhan", "Baloo" }, InGameCharacters.OpponentCharacters.Select(c => c.name));
            Assert.Null(GameplayView.ToBeDeployedOpponentUnit);

            // its hero falling wins the match, as the player's hero falling loses it
            InGameCharacters.OpponentHero.Dead();
            Assert.Equal(new[] { EndGameType.Won }, ends);
        }

        [Fact]
        public void AnRtMatchIsOverOnceABattleEndsSoLaterBattlesAreNotPlayedAsIt()
        {
            Boot();
            var rt = Bound<Welravia.Modules.RT.Service.IBaasRTMultiplayerService>();
            rt.FetchOpponent();
            GameHost.Settle();
            Assert.True(rt.IsReady && rt.IsMultiplayerMatch);

            Bound<EndGameSignal>().Dispatch(EndGameType.Lost);

            Assert.False(rt.IsReady || rt.IsMultiplayerMatch);
        }

        [Fact]
        public void ReplayPlaysTheSameEpisodeWithItsFullOpponentListAndUpgradesTheAiOnce()
        {
            StartBattle(() => Mine("Mowgli").Level = 3);
            Assert.Equal(2, Opponent("Sherkhan").Level);
            Mine("Mowgli").Attack = 300;
            RunUntilEnd();
            EngineLoop.RunFor(3);
            Host("call StatisticsPopupView OnContinueClick");

            Host("call MissionOutroPopupView OnReplayClick");

            Assert.Equal("Game 01", EngineLoop.ActiveScene);
            Assert.Equal(new[] { "Sherkhan" }, Bound<IOpponent>().Characters.Select(c => c.Name));
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<SherkhanView>(), v => v.name == "Sherkhan");
        }
    }
}
