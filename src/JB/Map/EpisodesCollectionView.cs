/*
 * Holds the episode template, its container and the name-to-view dictionary, which stays null
 * until Initialize runs.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Map
{
	public class EpisodesCollectionView : View
	{
		public EpisodeView EpisodeView;
		public RectTransform ContainerRectTransform;
		public GameObject SpellPopup;
		
		internal IDictionary<string, EpisodeView> EpisodeViews { get; set; }

		public void Initialize()
		{
			EpisodeViews = new Dictionary<string, EpisodeView>();
		}
	}
}
