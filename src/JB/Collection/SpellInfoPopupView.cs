/*
 * Holds the spell popup's texts, image and root object, and turns a close-button click into a
 * CloseClickedSignal dispatch once Initialize has created the signal.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using WelraVia.JB;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
	public class SpellInfoPopupView : View
	{
		internal Signal CloseClickedSignal;

		public Text SpellName;
		public Image SpellImage;
		public Text LongDescription;
		public GameObject SpellInfoPopup;

		public void Initialize()
		{
			CloseClickedSignal = new Signal ();
		}

		public void OnCloseClick ()
		{
			CloseClickedSignal.Dispatch ();
		}
	}
}
