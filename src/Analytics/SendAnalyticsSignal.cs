/*
 * Declares a signal that carries one analytics record to whatever listens for it.
 */
using strange.extensions.mediation.impl;

using strange.extensions.signal.impl;
using Welravia.Analytics.Models;

namespace Welravia.Analytics {
	public class SendAnalyticsSignal : Signal<BaseAnalyticsDO> {

	}
}
