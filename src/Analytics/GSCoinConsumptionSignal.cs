/*
 * Declares a parameterless signal for coin consumption events.
 */
using strange.extensions.signal.impl;

namespace Welravia.Analytics{
	public class GSCoinConsumptionSignal : Signal{
		public GSCoinConsumptionSignal (){}
	}
}
