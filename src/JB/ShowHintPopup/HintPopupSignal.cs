/*
 * Declares the hint popup signals: one carries a hint to display, one carries a redirection
 * string, and five parameterless visit signals start navigation to a screen.
 */
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.ShowHintPopup{
	public class HintPopupSignal : Signal<ShowHintResponse>{
	}
	public class HintPopupRedirectionSignal : Signal<string>{
	}
	public class VisitAchievementsSignal : Signal{
	}
	public class VisitQuestsSignal : Signal{
	}
	public class VisitMatchMakingSignal : Signal{
	}
	public class VisitDeckSignal : Signal{
	}
	public class VisitShopSignal : Signal{
	}

}
