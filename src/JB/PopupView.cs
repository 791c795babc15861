/*
 * Base for popups that are shown and hidden through a required CanvasGroup, without deactivating
 * the object. Initialize caches the CanvasGroup and creates the continue and close signals, so it
 * must run before Show, Hide or a click handler. Show and Hide also instantiate a sound prefab
 * from Resources.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;

namespace WelraVia.JB
{
	[RequireComponent(typeof(CanvasGroup))]
	public abstract class PopupView : View
	{
		internal Signal ContinueClickedSignal { get; set; }
		internal Signal CloseClickedSignal { get; set; }

		private CanvasGroup CanvasGroup { get; set; }

		internal void Initialize()
		{
			CanvasGroup = GetComponent<CanvasGroup>();

			ContinueClickedSignal = new Signal();
			CloseClickedSignal = new Signal();
		}

		internal void Show()
		{
			SetStateOfCanvasGroup(1.0f);
			UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/ButtonClick"));


		}

		internal void Hide()
		{
			SetStateOfCanvasGroup(0.0f);
			UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/CloseClick"));

		}

		private void SetStateOfCanvasGroup(float alpha)
		{
			CanvasGroup.alpha = alpha;
			CanvasGroup.interactable = alpha > 0 ? true : false;
			CanvasGroup.blocksRaycasts = alpha > 0 ? true : false;
		}

		public void OnContinueClick()
		{
			ContinueClickedSignal.Dispatch();
		}

		public void OnCloseClick()
		{
			CloseClickedSignal.Dispatch();
		}
	}
}
