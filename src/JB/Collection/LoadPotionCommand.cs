/*
 * Loads the potion collection and binds it as a cross-context singleton IPotions value for later
 * injection.
 */
using WelraVia.JB;
using strange.extensions.command.impl;
using UnityEngine;

namespace WelraVia.JB.Collection
{
	public class LoadPotionCommand : Command
	{
        [Inject]
        public IPotionCollectionService PotionCollectionService { get; set; }

		public override void Execute()
		{

            // Keeps the command alive past Execute; Release in BindPotionCollection ends it.
            Retain();

            // Subscribed before loading because the service dispatches inside
            // LoadPotionsCollection, so BindPotionCollection runs before Execute returns.
            PotionCollectionService.PotionPackLoadedSignal.AddOnce (BindPotionCollection);
            PotionCollectionService.LoadPotionsCollection ();
		}

        public void BindPotionCollection(IPotions potionCollection)
        {
            // Removing the old binding lets the new value replace it.
            injectionBinder.Unbind<IPotions>();
            injectionBinder.Bind<IPotions>().ToValue(potionCollection).ToSingleton().CrossContext();
            Release();
        }
	}
}
