/*
 * Popup that shows a won item and plays a close sound and deactivates itself on OK.
 */
using WelraVia.JB.Shop;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Spinner
{
	public class DailyBonusWonPopupView : View
	{

		[SerializeField]
		private Text ItemText;
		[SerializeField]
		private Image Icon;

		protected override void Start () {
			base.Start ();
		}

		/// <summary>
		/// Coin values get a coin-pack sprite and a Coins suffix. Card values serve as both the
		/// text and the sprite name under CharacterSprites. Any other type leaves the icon and text
		/// unchanged but still shows the popup.
		/// </summary>
		public void SetView(string data,ItemType type)
		{
			switch(type)
			{
			case ItemType.Coin:
					Icon.sprite = Resources.Load<Sprite>("CoinPackSprites/HandfulOfCoins");
					ItemText.text = JalbeTec.Global.Utilities.GlobalUtilities.StringBuilder(data," Coins");
					break;
				case ItemType.Card:
					ItemText.text = data;
					Icon.sprite = Resources.Load<Sprite>(JalbeTec.Global.Utilities.GlobalUtilities.StringBuilder("CharacterSprites/",data));
					break;
			}

			gameObject.SetActive(true);

		}

		public void OnOKClick()
		{
			UnityEngine.Object.Instantiate(Resources.Load("AudioPrefabs/CloseClick"));
			gameObject.SetActive(false);
		}
	}
}
