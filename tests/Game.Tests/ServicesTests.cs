using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Welravia.Modules.DailyBonus;
using Welravia.Modules.DailyBonus.Service;
using Welravia.Modules.DataSync;
using Welravia.Modules.DataSync.Model;
using Welravia.Modules.Leaderboard;
using Welravia.Modules.Login;
using Welravia.Modules.PushNotifications;
using Welravia.Modules.PushNotifications.Service;
using Welravia.Modules.RT;
using Welravia.Modules.RT.Service;
using Welravia.Modules.Tournament;
using Welravia.Modules.Tournament.Signals;
using Welravia.RewardedMoments.Signals;
using WelraVia.JB;
using WelraVia.JB.Game;
using Xunit;

namespace Game.Tests
{
    // Scenes a person starts (leaderboard, login, registration, options), analytics, data sync, push, and the
    // server modules through their own signals and commands as MainContext binds them, against the server stand-in.
    public class ServicesTests : GameTest
    {
        static void Settle() => GameHost.Settle();

        /// <summary>
        /// The display name is the user name upper-cased; the third answer's DisplayName is checked
        /// against it.
        /// </summary>
        static void Register(string user, string password) =>
            Bound<RegisterWithBaaSSignal>().Dispatch(new RegistrationCredentials { UserName = user, DisplayName = user.ToUpper(), Password = password });

        [Fact]
        public void LeaderboardSceneGoesBack()
        {
            Boot("Leaderboard");
            var view = View<WelraVia.JB.Leaderboard.LeaderboardView>();
            // Neither call may print anything, so the joined output must be empty.
            Assert.Equal("", Host("call LeaderboardView OnDropDownValueChange 1") + Host("call LeaderboardView OnBackClick"));
            Assert.False(view.gameObject.activeSelf);
        }

        [Fact]
        public void GooglePlayGamesSignsNobodyInSoNoScoreOrBoard()
        {
            var printed = Printed(() =>
            {
                // Created outside Boot; Settle lets its start-up login attempt run and fail.
                var gpgs = new GameObject("GPGS").AddComponent<GPGS>();
                Settle();
                gpgs.OnAddScoreToLeaderBorad(10, "honor");
                gpgs.OnShowLeaderBoard();
            });
            Assert.Contains("Login failed", printed);
            Assert.DoesNotContain("Update Score", printed);
            Assert.Contains("leaderboard: not signed in", printed);
        }

        [Fact]
        public void RegistrationSceneLogsAndItsLoginButtonOpensTheLoginScene()
        {
            Boot("Registration");
            var printed = Printed(() =>
            {
                Host("call RegistrationView OnRegisterClick");
                Host("call RegistrationView OnActivateClick");
                Host("call RegistrationView OnLoginClick");
            });
            Assert.Contains("Register clicked", printed);
            Assert.Contains("Activate clicked", printed);
            Assert.Equal("Login", Application.loadedLevelName);
            Assert.True(View<WelraVia.JB.Login.LoginView>().registeredWithContext);
        }

        [Fact]
        public void OptionsTogglesOnlyLogAndBackHidesTheScreen()
        {
            Boot("Options");
            var view = View<WelraVia.JB.Options.OptionsView>();
            var printed = Printed(() =>
            {
                foreach (var m in new[] { "OnMusicValueChange", "OnSoundValueChange", "OnGameDialoguesToggle", "OnConnectedDevicesToggle", "OnFacebookLogoutClick", "OnGoogleLogoutClick" })
                    Host("call OptionsView " + m);
            });
            // Six handlers give six non-empty lines, so each handler logs exactly one line.
            Assert.Equal(6, printed.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.True(view.gameObject.activeSelf);
            Host("call OptionsView OnBackClick");
            Assert.False(view.gameObject.activeSelf);
        }

        [Fact]
        public void AnalyticsHitsOfMenuAndShopReachGoogleAnalytics()
        {
            Boot();
            // Hits are counted from here, and the session start falls after this point, so it is
            // expected first in the slice.
            int before = GoogleAnalyticsV4.Hits.Count;
            Host("call MainMenuView OnEarnFreeCoinsClick");
            Host("call MainMenuView OnShopClick");
            Assert.Equal(new[] { "session start", "event AdUser/Offer wall on MainMenu clicked/AdEvent/1", "screen CardsInShop", "screen Shop" },
                GoogleAnalyticsV4.Hits.Skip(before));
        }

        [Fact]
        public void DeckAndCollectionSyncReachTheServer()
        {
            Boot();
            var printed = Printed(() =>
            {
                Bound<SendActiveDeckSignal>().Dispatch();
                Bound<SendActiveCollectionSignal>().Dispatch();
                Settle();
            });
            // Only the prefix is checked; the card lists depend on the boot data.
            Assert.Contains("[GameSparks] active_deck {\"Cards\":", printed);
            Assert.Contains("[GameSparks] active_collection {\"Cards\":", printed);
        }

        [Fact]
        public void ShopReportsReachTheServer()
        {
            Boot();
            var printed = Printed(() =>
            {
                Bound<SendIAPDataSignal>().Dispatch(new IAPDetails("coins_100", "GooglePlay", "Checked"));
                Bound<SendShopPurchaseDetailsSignal>().Dispatch(new ShopPurchaseDetails("Card", "Baloo", 100));
                // An empty currency and zero credits must be sent as "" and 0, not left out.
                Bound<SendOfferwallDetailsSignal>().Dispatch(new OfferwallDetails("Failed", "", 0));
                Settle();
            });
            Assert.Contains("[GameSparks] iap_details {\"Sku\":\"coins_100\",\"Store\":\"GooglePlay\",\"Status\":\"Checked\"}", printed);
            Assert.Contains("[GameSparks] shop_purchase {\"Type\":\"Card\",\"Name\":\"Baloo\",\"Cost\":100}", printed);
            Assert.Contains("[GameSparks] offerwall_details {\"Status\":\"Failed\",\"Currency\":\"\",\"Credits\":0}", printed);
        }

        [Fact]
        public void LocalNotificationGoesToEtcetera()
        {
            // The 3600.9 seconds are cut down to 3600s in the notification.
            LocalPN.scheduleNotification(3600.9, "Bonus", "Spin", "Ticker", "small", "large", "");
            Assert.Equal("notification in 3600s Bonus/Spin/Ticker request -1", EtceteraAndroid.Notifications.Last());
        }

        [Fact]
        public void GameMusicPlaysOneOfItsClips()
        {
            var music = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/GameMusicBG")).GetComponent<GameMusicBG>();
            // One frame lets the component start and pick a clip.
            EngineLoop.Frame();
            Assert.True(music.BGMusicSource.isPlaying);
            Assert.Contains(music.BGMusicSource.clip, music.GameBGMusicArray);
        }

        [Fact]
        public void RegisteringSignsInATakenNameAnswersTakenAndItsOwnPasswordSignsBackIn()
        {
            Boot();
            var answers = new List<RegistrationResponseDataObject>();
            Bound<RegistrationResponseObtainedSignal>().AddListener(answers.Add);
            // Same user three times: the first registers, the second password is answered TAKEN,
            // and the original password signs back in.
            foreach (var password in new[] { "pw", "other", "pw" })
            {
                Register("ann@mail", password);
                Settle();
            }
            Assert.Equal(new[] { false, true, false }, answers.Select(a => a.HasErrors));
            Assert.Equal("TAKEN", answers[1].Errors["USERNAME"]);
            Assert.Equal("ANN@MAIL", answers[2].DisplayName);
            Assert.StartsWith("player-", Bound<IPlayer>().ID);
        }

        [Fact]
        public void PushRegistrationAfterLoginReportsTheServersAnswer()
        {
            Boot();
            var proxy = Bound<IPushNotificationProxyService>();
            var statuses = new List<PushNotificationRegistrationStatus>();
            proxy.DeviceRegistrationStatus.AddListener(statuses.Add);
            // Nothing is reported before login; push registration waits for it.
            Settle();
            Assert.Empty(statuses);
            Register("ann@mail", "pw");
            Settle();
            Assert.Equal(new[] { PushNotificationRegistrationStatus.SUCCESS }, statuses);
            // A registration the server answers with errors (no push id) is reported as failed, not in progress.
            proxy.RegisterDeviceForPushNotifications("");
            Settle();
            // Index 1, because index 0 holds the SUCCESS from the login.
            Assert.Equal(PushNotificationRegistrationStatus.PROXY_NOT_AVAILABLE, statuses[1]);
        }

        [Fact]
        public void PostedTournamentResultIsReadBackFromTheBoard()
        {
            Boot();
            var rows = new List<LeaderboardItem>();
            Bound<LeaderboardResponseObtainedSignal>().AddListener(rows.AddRange);
            // Register and Play must come before the result is posted; with no name registered the
            // board shows "Guest".
            Bound<TournamentActionSignal>().Dispatch(TournamentAction.Register, "quick-0");
            Bound<TournamentActionSignal>().Dispatch(TournamentAction.Play, "quick-0");
            Settle();
            Bound<PostMatchResultSignal>().Dispatch(true);
            Settle();
            Bound<GetLeaderboardSignal>().Dispatch("quick-0");
            Settle();
            var row = Assert.Single(rows);
            // Rank comes back as text; wins and losses are numbers.
            Assert.Equal(("Guest", "1", 1, 0), (row.Name, row.Rank, row.Wins, row.Losses));
        }

        [Fact]
        public void TournamentsAreListedRegisteredAndClaimedWhenOver()
        {
            Boot();
            List<TournamentDetails> open = null, mine = null;
            Reward reward = null;
            Bound<RegistrableTournamentListResponseObtainedSignal>().AddListener(l => open = l);
            Bound<PlayerRegisteredTournamentListResponseObtainedSignal>().AddListener(l => mine = l);
            Bound<TournamentRewardClaimResponseObtainedSignal>().AddListener(r => reward = r);
            var action = Bound<TournamentActionSignal>();
            action.Dispatch(TournamentAction.GetAllTournaments, "");
            Settle();
            Assert.Equal(new[] { "Quick Cup", "Daily Cup" }, open.Select(t => t.Name));
            Assert.Empty(mine);
            action.Dispatch(TournamentAction.Register, open[0].ID);
            action.Dispatch(TournamentAction.GetRegisteredTournaments, "");
            Settle();
            Assert.Equal(open[0].ID, Assert.Single(mine).ID);
            action.Dispatch(TournamentAction.Claim, open[0].ID);
            Settle();
            // Claiming before the cup ends produces no reward answer at all.
            Assert.Null(reward);
            EngineLoop.LoadScene("Login"); // a light scene, so that the wait for the cup's end runs fast
            // Running exactly TimeLeft brings the cup to its end.
            EngineLoop.RunFor(open[0].TimeLeft);
            action.Dispatch(TournamentAction.Claim, open[0].ID);
            Settle();
            Assert.False(reward.HasReward);
            Assert.Equal("No prize in Quick Cup", reward.RewardMessage);
        }

        [Fact]
        public void DailyBonusStreakBrokenFor48HoursRestartsAndAWheelSliceReachesTheConsumables()
        {
            Boot();
            var player = Bound<IPlayer>();
            player.ConsecutiveDays = 3;
            // 49 hours is over the 48-hour limit, so the streak of 3 restarts at day 1 with a
            // bonus of 10.
            player.BonusClaimDate = DateTime.Now.AddHours(-49);
            Bound<GetDailyBonusSignal>().Dispatch();
            Settle();
            Assert.Equal((1, 10), (player.ConsecutiveDays, player.DailyBonusValue));
            // itemValue is a string; the coin gain is its parsed value.
            var slice = Bound<IBaasDailyBonusService>().GetSpinnerDetails(1).Options[2];
            int coins = player.Consumables["Coin"];
            Bound<ConsumeDailyBonusSignal>().Dispatch(slice);
            Settle();
            Assert.Equal(coins + int.Parse(slice.itemValue), player.Consumables["Coin"]);
        }

        [Fact]
        public void MatchmakingFillsTheOpponentAndSpawnPacketsCrossToThePeer()
        {
            Boot();
            var rt = Bound<IBaasRTMultiplayerService>();
            Bound<RTMatchMakingSignal>().Dispatch();
            Settle();
            Assert.True(rt.IsMultiplayerMatch);
            Assert.Equal(new[] { "Mowgli", "Baloo", "Sherkhan" }, Bound<IOpponent>().Characters.Select(c => c.Name));
            var spawned = new List<string>();
            Bound<SpawnCharacterSignal>().AddListener((name, lane, mine) => spawned.Add(name + lane + mine));
            var peer = GameSparks.RT.RTSession.Opponent();
            // A local spawn must reach the peer as op code 122 with the name under key 2.
            rt.CharacterSpawnedSignal.Dispatch("Baloo", GameLane.LaneTwo);
            // The expected string joins name, lane and the mine flag, which is False for a unit
            // the peer sent.
            peer.SendData(122, GameSparks.RT.RTData.Get().SetString(1, "opponent").SetString(2, "Sherkhan").SetInt(3, 1));
            Settle();
            Assert.Contains(peer.Received, p => p.OpCode == 122 && p.Data.GetString(2) == "Baloo");
            Assert.Equal(new[] { "Sherkhan1False" }, spawned);
        }
    }
}
