/*
 * Holds the active area and episode names, the known areas, the completed episodes, the tutorial
 * steps left and multiplayer entry prices. Configure switches the active names, and ActiveArea
 * resolves the active name through GetArea.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelraVia.JB
{
	public class Configuration : IConfiguration,IPersistable
	{
		
		private string currencyTypeForMultiplayer;

		public Configuration (string activeAreaName, string activeEpisodeName, Dictionary<string, Area> areas,List<string> completedEpisodeList)
		{
			ActiveAreaName = activeAreaName;
			ActiveEpisodeName = activeEpisodeName;
			Areas = areas;
			CompletedEpisodeList = completedEpisodeList;
		}

		public string ActiveAreaName { get; private set; }

		public string ActiveEpisodeName { get; private set; }

		public IDictionary<string, Area> Areas { get; private set; }

		/// <summary>
		/// Setting the type also copies the matching price into CurrencyValueForMultiplayer at that
		/// moment. A later change to CoinNeededForMultiplayer or GemNeededForMultiplayer therefore
		/// has no effect until the type is set again.
		/// </summary>
		public string CurrencyTypeForMultiplayer {
			get{ 
				return currencyTypeForMultiplayer;
			}
			set{ 
				// Only the exact string Coin selects the coin price; any other value, including
				// null, selects the gem price.
				if (value == "Coin") {
					currencyTypeForMultiplayer = value;
					CurrencyValueForMultiplayer = CoinNeededForMultiplayer;
				} else {
					currencyTypeForMultiplayer = value;
					CurrencyValueForMultiplayer = GemNeededForMultiplayer;
				}
			} 
		}

		public int CurrencyValueForMultiplayer { get; set; }

		public int CoinNeededForMultiplayer { get;  set; }

		public int GemNeededForMultiplayer { get; set; }
		public int TutorialStepsLeft{ get; set; }
		public List<string> CompletedEpisodeList{ get; set; }
		public Area ActiveArea {
			get {
				return GetArea (ActiveAreaName);
			}
		}

		public Area GetArea (string areaName)
		{
			Area area = null;
			// Returns null when the name is not a key of Areas, so ActiveArea is null for an
			// unknown active name.
			if (Areas.TryGetValue (areaName, out area)) {
				return area;
			}
			return null;
		}

		/// <summary>
		/// Sets the names without checking that the area exists in Areas.
		/// </summary>
		public void Configure (string areaName, string episodeName)
		{
			ActiveAreaName = areaName;
			ActiveEpisodeName = episodeName;
		}
	}
}
