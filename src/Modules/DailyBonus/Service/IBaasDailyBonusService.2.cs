using System;

namespace Welravia.Modules.DailyBonus.Service
{
	public interface IBaasDailyBonusService
	{
		/// <summary>
		/// The claim state goes in as a DateTime plus an int streak; the amount for each day comes
		/// from GetBonusValueForDay.
		/// </summary>
		void CheckForDailyBonus(DateTime lastBonusClaimTime, int bonusStreak);
		void DailyBonus();
		void SpinnerBonus(SpinnerBonus todaySpinnerOptions);
		SpinnerBonus GetSpinnerDetails(int consecutiveDays);
		int GetBonusConsecutiveDaysCount();
		int GetBonusValueForDay(int consecutiveDaysCount);
		void Initialize();
		SpinnerOption GetSpinCardFromCoins(int maxSpinnerCoins);
		WelraVia.JB.Character GetSpinCardDetails(string spinCard);
	}
}
