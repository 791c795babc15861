/*
 * StrangeIoC signal with no arguments and an empty constructor, for quest visits.
 */
using strange.extensions.signal.impl;

namespace WelraVia.JB.HintPopups
{
    public class QuestsVisitedSignal:Signal{ 
		public QuestsVisitedSignal(){}
	}
}
