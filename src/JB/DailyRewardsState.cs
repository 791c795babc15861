/*
 * Holds the daily reward state: two collected flags, the spinner slice prices and a nested
 * container of day, main and price text. Field initializers give an empty price array and a
 * default text container, so the two-flag constructor leaves neither null. The four-argument
 * constructor chains to the two-flag constructor and then replaces both with whatever it is given.
 * getDailyPriceTextContainer is a static shortcut that builds the nested text container from three
 * strings.
 */
namespace WelraVia.JB
{
    public class DailyRewardsState
    {
        public bool DailyClaimIsCollected = false;
        public bool DailyWheelRewardIsCollected = false;

        /// <summary>
        /// An empty array rather than null, so the prices can be iterated without a null check
        /// after the two-flag constructor.
        /// </summary>
        public SpinnerOption[] SlicePrices = new SpinnerOption[]{};
        public class DailyPriceTextContainer
        {
            public string DayText = "Day 1";
            public string MainText = "Feed Player to release the daily bonus.";
            public string PriceText = "100 Coins";

            /// <summary>
            /// The parameterless constructor keeps the default Day 1 texts from the field
            /// initializers.
            /// </summary>
            public DailyPriceTextContainer()
            { }

            public DailyPriceTextContainer(string dayText, string mainText, string priceText)
            {
                DayText = dayText;
                MainText = mainText;
                PriceText = priceText;
            }
        }

        public DailyPriceTextContainer DailyPriceText = new DailyPriceTextContainer();

        public DailyRewardsState(bool dailyClaimIsCollected, 
                                bool dailyWheelRewardIsCollected)
        {
            DailyClaimIsCollected = dailyClaimIsCollected;
            DailyWheelRewardIsCollected = dailyWheelRewardIsCollected;
        }

        public DailyRewardsState(bool dailyClaimIsCollected,
                                bool dailyWheelRewardIsCollected,
                                SpinnerOption[] slicePrices,
                                DailyPriceTextContainer dailyPriceText)
                                :this(dailyClaimIsCollected, dailyWheelRewardIsCollected)
        {
            // These run after the chained constructor, so they replace the field defaults. Passing
            // null here leaves these fields null.
            SlicePrices = slicePrices;
            DailyPriceText = dailyPriceText;
        }

        public static DailyPriceTextContainer getDailyPriceTextContainer(
                                                string dayText,
                                                string mainText,
                                                string priceText)
        {
            return new DailyPriceTextContainer(dayText, mainText, priceText);
        }
    }
}
