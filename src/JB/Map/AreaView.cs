/*
 * Exposes a map area's name, forwards its click through ClickSignal and sets its transparency
 * through the CanvasGroup that RequireComponent guarantees.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Map
{
	[RequireComponent(typeof(CanvasGroup))]
	public class AreaView : View
	{
		public string Name;

		internal Signal ClickSignal { get; private set; }
		internal CanvasGroup CanvasGroup { get; private set; }

		/// <summary>
		/// Must run before OnClick or SetAlpha, which use what it stores.
		/// </summary>
		internal void Initialize()
		{
			ClickSignal = new Signal();
			CanvasGroup = GetComponent<CanvasGroup>();
		}

		public void OnClick()
		{
			ClickSignal.Dispatch();
		}

		public void SetAlpha(float value)
		{
			CanvasGroup.alpha = value;
		}
	}
}
