/*
 * Reads the "CoinPackCollection" TextAsset from Resources, deserializes it into a
 * CoinPackCollection and dispatches it on CoinPackLoadedSignal within the same call. There is no
 * fallback: if the asset is absent, reading its text throws and nothing is dispatched.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace WelraVia.JB.Collection
{
    [Implements (typeof(IItemCollectionService), InjectionBindingScope.CROSS_CONTEXT)]
	public class CoinPackCollectionService : IItemCollectionService
	{
		public CoinPackCollectionService()
		{
            CoinPackLoadedSignal = new Signal<IItem>();
		}
        public Signal<IItem> CoinPackLoadedSignal { get; set; }

		public void LoadCoinPackCollection()
		{
            String coinPackJSON = Resources.Load<TextAsset> ("CoinPackCollection").text;
            IItem coinPackCollection = JsonConvert.DeserializeObject<CoinPackCollection> (coinPackJSON);
            CoinPackLoadedSignal.Dispatch (coinPackCollection);
		}
	}
}
