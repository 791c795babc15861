/*
 * Episode button whose click sends the episode it was given to listeners on ClickedSignal.
 */
using WelraVia.JB.Episodes;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Map
{
	public class EpisodeView : View
	{
		public Text Name;
		public Episode Episode;
		internal Signal<Episode> ClickedSignal = new Signal<Episode>();

		public void OnClick()
		{
			ClickedSignal.Dispatch(Episode);
		}
	}
}
