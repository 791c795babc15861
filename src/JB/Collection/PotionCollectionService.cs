/*
 * Reads the "PotionPackCollection" TextAsset from Resources, deserializes it into a
 * PotionCollection and dispatches it on PotionPackLoadedSignal before LoadPotionsCollection
 * returns; LoadPotionCommand relies on this. The signal is created in the constructor so listeners
 * can be added beforehand.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
    [Implements (typeof(IPotionCollectionService), InjectionBindingScope.CROSS_CONTEXT)]
	public class PotionCollectionService : IPotionCollectionService
	{
		public PotionCollectionService()
		{
            PotionPackLoadedSignal = new Signal<IPotions>();
		}
        public Signal<IPotions> PotionPackLoadedSignal { get; set; }

		public void LoadPotionsCollection()
		{
            String potionPackJSON = Resources.Load<TextAsset> ("PotionPackCollection").text;
            IPotions potionCollection = JsonConvert.DeserializeObject<PotionCollection> (potionPackJSON);
            PotionPackLoadedSignal.Dispatch (potionCollection);
		}
	}
}
