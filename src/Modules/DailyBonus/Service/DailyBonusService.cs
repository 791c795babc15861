using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using WelraVia.JB;
using WelraVia.JB.Collection;
using WelraVia.JB.Shop;

namespace Welravia.Modules.DailyBonus.Service
{
    /// <summary>
    /// Asks GameSparks for the day's bonus and wheel and keeps the last answer for the getters.
    /// </summary>
    public class DailyBonusService : IBaasDailyBonusService
    {
        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public ICharacterCollection CharacterCollection { get; set; }

        [Inject]
        public DailyBonusResponseObtainedSignal DailyBonusResponseObtainedSignal { get; set; }

        [Inject]
        public DailyBonusResponseSignal DailyBonusResponseSignal { get; set; }

        /// <summary>
        /// Null until the first error-free answer and again after Initialize; every getter that
        /// reads it checks it first.
        /// </summary>
        private DailyBonusResponse lastResponse;

        public void Initialize()
        {
            lastResponse = null;
        }

        public void DailyBonus()
        {
            CheckForDailyBonus(Player.BonusClaimDate, Player.ConsecutiveDays);
        }

        /// <summary>
        /// A streak whose last claim is more than 48 hours old starts again at day 1.
        /// </summary>
        public void CheckForDailyBonus(DateTime lastBonusClaimTime, int bonusStreak)
        {
            // Uses local time. Example: a last claim 50 hours ago resets the streak, so the
            // request asks for day 1; 47 hours ago with a streak of 3 it asks for day 4.
            if ((DateTime.Now - lastBonusClaimTime).TotalHours > 48)
            {
                bonusStreak = 0;
            }
            new LogEventRequest()
                .SetEventKey("daily_bonus")
                .SetEventAttribute("day", bonusStreak + 1)
                .Send((response) =>
                {
                    if (response.HasErrors)
                    {
                        // On error lastResponse keeps its previous value and no signal goes out.
                        Debug.Log("Daily bonus request has errors: " + response.Errors.JSON);
                        return;
                    }
                    GSData data = response.ScriptData;
                    List<SpinnerOption> options = new List<SpinnerOption>();
                    // Every slice must carry all four fields, since .Value on a missing bool or
                    // int throws, and itemType must match an ItemType name exactly.
                    foreach (GSData slice in data.GetGSDataList("wheel"))
                    {
                        options.Add(new SpinnerOption()
                        {
                            itemType = (ItemType)Enum.Parse(typeof(ItemType), slice.GetString("itemType")),
                            itemValue = slice.GetString("itemValue"),
                            hasRespin = slice.GetBoolean("hasRespin").Value,
                            respinCost = slice.GetInt("respinCost").Value
                        });
                    }
                    // Built only after every slice parsed, so a throw above leaves the previous
                    // answer in place.
                    lastResponse = new DailyBonusResponse()
                    {
                        BonusEligible = data.GetBoolean("bonusEligible").Value,
                        Day = data.GetInt("day").Value,
                        BonusType = data.GetString("bonusType"),
                        BonusValue = data.GetInt("bonusValue").Value,
                        Spinner = new SpinnerBonus() { Options = options.ToArray() }
                    };
                    DailyBonusResponseObtainedSignal.Dispatch(lastResponse);
                });
        }

        /// <summary>
        /// Puts the wheel on screen through DailyBonusResponseSignal.
        /// </summary>
        public void SpinnerBonus(SpinnerBonus todaySpinnerOptions)
        {
            DailyBonusResponseSignal.Dispatch(new DailyRewardsState(false, false, todaySpinnerOptions.Options, new DailyRewardsState.DailyPriceTextContainer()));
        }

        public SpinnerBonus GetSpinnerDetails(int consecutiveDays)
        {
            // A cached answer for another day yields null rather than the wrong wheel.
            return lastResponse != null && lastResponse.Day == consecutiveDays ? lastResponse.Spinner : null;
        }

        public int GetBonusConsecutiveDaysCount()
        {
            return lastResponse == null ? 0 : lastResponse.Day;
        }

        public int GetBonusValueForDay(int consecutiveDaysCount)
        {
            // Zero means either no cached answer or one for a different day.
            return lastResponse != null && lastResponse.Day == consecutiveDaysCount ? lastResponse.BonusValue : 0;
        }

        /// <summary>
        /// The largest coin slice of the last wheel that is worth at most maxSpinnerCoins, or null.
        /// </summary>
        public SpinnerOption GetSpinCardFromCoins(int maxSpinnerCoins)
        {
            SpinnerOption best = null;
            if (lastResponse == null)
            {
                return null;
            }
            foreach (SpinnerOption option in lastResponse.Spinner.Options)
            {
                // Respin slices are skipped, and a coin slice's itemValue must parse as an int.
                // Example: coin slices of 50, 100 and 200 with a max of 150 give the 100 slice.
                if (option.itemType == ItemType.Coin && !option.hasRespin && int.Parse(option.itemValue) <= maxSpinnerCoins
                    && (best == null || int.Parse(option.itemValue) > int.Parse(best.itemValue)))
                {
                    best = option;
                }
            }
            return best;
        }

        public Character GetSpinCardDetails(string spinCard)
        {
            return CharacterCollection.GetCharacter(spinCard);
        }
    }
}
