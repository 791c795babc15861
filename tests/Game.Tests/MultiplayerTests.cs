using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSparks.RT;
using Host;
using UnityEngine;
using WelraVia.JB;
using WelraVia.JB.Episodes;
using WelraVia.JB.Game;
using WelraVia.JB.MainMenu;
using WelraVia.JB.MatchMaking;
using Xunit;

namespace Game.Tests
{
    // Matchmaking (the MainMenu PvP popup and the pickers), the real-time match against a second peer, and tournaments.
    public class MultiplayerTests : GameTest
    {
        /// <summary>
        /// Resolved through Bound on every read, never cached, so after a scene reload it reads
        /// whatever IPlayer is bound then.
        /// </summary>
        static IPlayer Player => Bound<IPlayer>();

        /// <summary>
        /// Order matters: each call acts on the popup the one before it opened, so the challenge
        /// must come before both pickers.
        /// </summary>
        static void PickDeckAndSpells(string challenge)
        {
            Host("call MainMenuView OnPlayClick");
            Host("call MatchMakingView " + challenge);
            Host("call DeckSelectionPopupView#2 OnContinueClick");
            Host("call SpellSelectionPopupView#2 OnContinueClick");
        }

        [Fact]
        public void PvpEntryChargesTheChosenCurrencyItsConfiguredAmountAndLoadsABotBattle()
        {
            Boot();
            // Both balances are taken before the challenge, so the asserts below check the change
            // and not fixed starting amounts.
            int coins = Player.Consumables["Coin"], gems = Player.Consumables["Gem"];
            PickDeckAndSpells("OnChallengeWithGemClick");
            // RunFor lets the scene load finish before the active scene is read.
            EngineLoop.RunFor(5);

            Assert.Equal("Game 01", EngineLoop.ActiveScene);
            Assert.Equal(gems - Bound<IConfiguration>().GemNeededForMultiplayer, Player.Consumables["Gem"]);
            // A gem challenge must leave coins untouched, so a charge against both currencies
            // fails here.
            Assert.Equal(coins, Player.Consumables["Coin"]);
            Assert.Equal(EpisodeType.Multiplayer, Bound<IEpisode>().EpisodeType);
            // No peer is opened in this test, and the episode is expected to be against AI.
            Assert.True(Bound<IEpisode>().OpponentIsAI);
        }

        [Fact]
        public void ShortOfCurrencyShowsTheAdPanelAndTheAdCreditsTheEntryAndOpensTheDeck()
        {
            Boot();
            // Three gems must stay below GemNeededForMultiplayer, or the ad panel never shows.
            Player.Consumables["Gem"] = 3;
            Host("call MainMenuView OnPlayClick");
            Host("call MatchMakingView OnChallengeWithGemClick");
            Assert.Contains("AdPanel: shown", Host("show MatchMakingView"));

            Host("call MatchMakingView OnAdClick");
            // The ad credits exactly one entry fee on top of the 3 held; with a fee of 5 the
            // balance becomes 8.
            Assert.Equal(3 + Bound<IConfiguration>().GemNeededForMultiplayer, Player.Consumables["Gem"]);
            Assert.Contains("AdPanel: hidden", Host("show MatchMakingView"));
            // Back after the ad closes the popup instead of moving on to the deck picker.
            Host("call MatchMakingView OnBackClick");
            Assert.DoesNotContain("MatchMakingView", Host("views"));
        }

        [Fact]
        public void LoadingTheMenuWithItsPickersKeepsThePlayersDeckAndSpells()
        {
            Boot();
            // Every active character is added, so a reload that dropped any of them would change
            // the count.
            foreach (var c in Bound<WelraVia.JB.Collection.IActiveCharacterCollection>().Values) Player.AddCharacter(c);
            Player.AddSpell(Bound<WelraVia.JB.Collection.IActiveSpellCollection>().Values.First());
            int characters = Player.Characters.Count;

            // Reloading MainMenu rebuilds the pickers; Settle lets them run before the counts are
            // compared.
            Application.LoadLevel("MainMenu");
            GameHost.Settle();

            Assert.Equal(characters, Player.Characters.Count);
            Assert.Single(Player.Spells);
        }

        [Fact]
        public void RealMatchRelaysTheSecondPeersSpawnToTheOpponentLaneAndItsEndPacketEndsTheBattle()
        {
            // Written before Boot so that the arena state is read at boot; zero levels remaining.
            File.WriteAllText(Path.Combine(DataPath, "Arena"), "{\"NumberOfLevelsRemaining\": 0, \"CurrentLevel\": \"Arena2\"}");
            Boot();
            var ends = new List<EndGameType>();
            // Listening before the match starts means an early end is also caught, as the empty
            // check further down expects.
            Bound<EndGameSignal>().AddListener(ends.Add);
            PickDeckAndSpells("OnChallengeWithCoinClick");
            // Opening the peer before Settle lets matchmaking pair with it, so this is a real
            // match and not a bot battle.
            var peer = RTSession.Opponent();
            GameHost.Settle();
            Assert.Equal("Game 01", EngineLoop.ActiveScene);
            Host("call MissionIntroPopupView OnOkayClick");
            EngineLoop.RunFor(4);

            // Op code 122 carries a spawn: key 2 is the unit name and key 3 the lane, so lane 2
            // has to land in LaneTwoCharacters.
            peer.SendData(122, RTData.Get().SetString(2, "Baloo").SetInt(3, 2));
            EngineLoop.RunFor(1);
            var baloo = InGameCharacters.OpponentCharacters.Find(c => c.name == "Baloo");
            Assert.NotNull(baloo);
            Assert.Contains(baloo, InGameCharacters.LaneTwoCharacters);
            Assert.Empty(ends);

            // the player's hero throws at it, and only the peer casts the peer's spells
            EngineLoop.RunFor(25);
            Assert.True(Bound<IOpponent>().Characters.Find(c => c.Name == "Baloo").InGameHealth < 150);
            // No spell from this side may touch the peer's unit.
            Assert.Empty(baloo.Influences);

            // Op code 121 ends the battle; the list must hold exactly one Won, so a second end
            // signal fails too.
            peer.SendData(121, RTData.Get().SetInt(2, 0));
            EngineLoop.RunFor(1);
            Assert.Equal(new[] { EndGameType.Won }, ends);
        }

        [Fact]
        public void ARealMatchAfterAnArenaBattleMovesOnlyByThePeerAndIsWonOnceWithItsLastUnit()
        {
            // One level remaining, so the arena win below is not the last arena level.
            File.WriteAllText(Path.Combine(DataPath, "Arena"), "{\"NumberOfLevelsRemaining\": 1, \"CurrentLevel\": \"Arena2\"}");
            Boot();
            Host("call MainMenuView OnPlayClick");
            // The PvP popup is opened and closed once before the arena run, and the real match
            // later follows both.
            Host("call MatchMakingView OnBackClick");
            Host("call MainMenuView OnArenaClick");
            Host("call ArenaView OnPlayClick");
            Host("call DeckSelectionPopupView OnContinueClick");
            Host("call SpellSelectionPopupView OnContinueClick");
            // RunFor after the win lets the statistics popup come up before it is continued.
            Host("call GameView OnClick Win");
            EngineLoop.RunFor(3);
            Host("call StatisticsPopupView OnContinueClick");
            Host("call MissionOutroPopupView OnContinueClick");

            PickDeckAndSpells("OnChallengeWithCoinClick");
            RTSession.Opponent();
            GameHost.Settle();
            Host("call MissionIntroPopupView OnOkayClick");
            EngineLoop.RunFor(15);
            // After the wait only the peer's first unit is on the board; none of the arena
            // battle's units may remain.
            Assert.Equal(new[] { "Mowgli" }, InGameCharacters.OpponentCharacters.Select(c => c.name));

            // the arena battle's scene is gone: the peer's units come onto this match's lanes alone
            var ends = new List<EndGameType>();
            Bound<EndGameSignal>().AddListener(ends.Add);
            Host("peer spawn Baloo 2");
            Host("peer spawn Sherkhan 1");
            // Units are listed in spawn order, with the peer's units added behind the first.
            Assert.Equal(new[] { "Mowgli", "Baloo", "Sherkhan" }, InGameCharacters.OpponentCharacters.Select(c => c.name));
            Host("peer died Baloo");
            Host("peer died Sherkhan");
            Host("peer died Mowgli");
            // Checked only after the last death, but comparing with a single Won also rules out an
            // end after an earlier death, or a second one.
            Assert.Equal(new[] { EndGameType.Won }, ends);
        }

        // Registers a display name with the server, as the menu's registration popup does.
        static void RegisterName()
        {
            // The popup reads the typed fields when the register button is clicked, so all three
            // must be typed first.
            Host("type MainMenuView.Email ana@example.org");
            Host("type MainMenuView.NickName Ana");
            Host("type MainMenuView.Password secret");
            Host("call MainMenuView OnRegisterPopupClick");
        }

        /// <summary>
        /// Looked up on each use, so after a reload it finds the new popup.
        /// </summary>
        static TournamentPopupView Popup => View<TournamentPopupView>();

        [Fact]
        public void TournamentsNeedANameAndRegisteringWithExactlyTheFeeMovesTheCupToTheRegisteredList()
        {
            Boot();
            Host("call MainMenuView OnTournamentClick");
            // With no registered name the tournament button shows the alert instead of the list.
            Assert.Contains("TournamentAlertPopup: shown", Host("show MainMenuView"));
            RegisterName();
            Host("call MainMenuView OnTournamentClick");
            // The order of the keys is checked: the quick cup first, then the daily one.
            Assert.Equal(new[] { "quick-0", "daily-0" }, Popup.RegistrableTournaments.Keys);

            // Fifty coins is exactly the fee, leaving 0, so a balance equal to the fee must be
            // accepted.
            Player.Consumables["Coin"] = 50;
            Host("call RegistrableTournament(Clone) OnTournamentButtonClick");
            Assert.Equal(0, Player.Consumables["Coin"]);
            Assert.True(Popup.RegisteredTournaments.ContainsKey("quick-0"));
            Assert.False(Popup.Loading.activeSelf);

            // Four gems is short of the remaining cup's fee: the toast shows and nothing is taken.
            Player.Consumables["Gem"] = 4;
            Host("call RegistrableTournament(Clone) OnTournamentButtonClick");
            Assert.Equal("Not enough currency to register", Popup.ToastMessage.text);
            Assert.Equal(4, Player.Consumables["Gem"]);
        }

        [Fact]
        public void TournamentMatchPostsItsResultToTheBoardAndTheWinnerClaimsThePrize()
        {
            Boot();
            RegisterName();
            Host("call MainMenuView OnTournamentClick");
            // No balance is set here; the starting coins must cover the fee.
            Host("call RegistrableTournament(Clone) OnTournamentButtonClick");
            Host("call PlayerRegisteredTournament(Clone) OnTournamentButtonClick");
            Host("call DeckSelectionPopupView OnContinueClick");
            Host("call SpellSelectionPopupView OnContinueClick");
            Assert.Equal("Game 01", EngineLoop.ActiveScene);
            Assert.Equal(EpisodeType.Tournament, Bound<IEpisode>().EpisodeType);
            Assert.Equal("quick-0", Bound<IEpisode>().TournamentID);

            Host("call GameView OnClick Win");
            EngineLoop.RunFor(3);
            Host("call StatisticsPopupView OnContinueClick");
            Host("call MissionOutroPopupView OnContinueClick");
            Assert.Equal("MainMenu", EngineLoop.ActiveScene);
            // RunFor(900) waits out the quick cup so that its board and prize can be read.
            EngineLoop.RunFor(900);
            Host("call MainMenuView OnTournamentClick");
            Host("call PlayerRegisteredTournament(Clone) OnTournamentItemClick");
            // Win_Loss reads "wins / losses": one win, no loss, for the registered nickname at
            // rank 1.
            Assert.Equal(new[] { "Ana", "1", "1 / 0" }, new[] { Popup.PlayerNames[0].text, Popup.Ranks[0].text, Popup.Win_Loss[0].text });
            Assert.False(Popup.Loading.activeSelf);

            int coins = Player.Consumables["Coin"];
            Host("call PlayerRegisteredTournament(Clone) OnTournamnentButtonClaimClick");
            Host("call InGameNotificationPopupView OnContinueClick");
            // The winner's prize is 300 coins, paid after the notification is continued.
            Assert.Equal(coins + 300, Player.Consumables["Coin"]);
        }

        [Fact] // the menu loaded again leaves one tournament popup listening for the spells
        public void APlayFromTheMenuLoadedAgainSendsOneMatchRequest()
        {
            Boot();
            RegisterName();
            Host("call MainMenuView OnTournamentClick");
            Host("call RegistrableTournament(Clone) OnTournamentButtonClick");
            // The reload comes after registering; the Play listener is added afterwards, so a
            // second popup still listening would make the count 2.
            Application.LoadLevel("MainMenu");
            GameHost.Settle();
            int plays = 0;
            Bound<Welravia.Modules.Tournament.Signals.TournamentActionSignal>().AddListener((action, id) => plays += action == Welravia.Modules.Tournament.TournamentAction.Play ? 1 : 0);
            Host("call MainMenuView OnTournamentClick");
            Host("call PlayerRegisteredTournament(Clone) OnTournamentButtonClick");
            Host("call DeckSelectionPopupView OnContinueClick");
            Host("call SpellSelectionPopupView OnContinueClick");
            Assert.Equal(1, plays);
        }

        [Fact]
        public void ServerErrorsToastOrRefreshAndTakeTheSpinnerDown()
        {
            Boot();
            RegisterName();
            Host("call MainMenuView OnTournamentClick");
            Host("call RegistrableTournament(Clone) OnTournamentButtonClick");
            var item = Popup.RegisteredTournaments["quick-0"];

            // a tournament the server does not know: the match request is refused with an error
            item.ID = "nope-0";
            Host("call PlayerRegisteredTournament(Clone) OnTournamentButtonClick");
            Host("call DeckSelectionPopupView OnContinueClick");
            Host("call SpellSelectionPopupView OnContinueClick");
            // The refused request keeps the player on MainMenu and puts the server's error into
            // the toast.
            Assert.Equal("MainMenu", EngineLoop.ActiveScene);
            Assert.Contains("INVALID", Popup.ToastMessage.text);
            Assert.False(Popup.Loading.activeSelf);

            // claiming before the end: NOT_OVER
            item.ID = "quick-0";
            Host("call PlayerRegisteredTournament(Clone) OnTournamnentButtonClaimClick");
            // The claim is refused because the cup has not ended, and the spinner must still come
            // down.
            Assert.False(Popup.Loading.activeSelf);
        }
    }
}
