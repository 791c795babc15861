/*
 * One leaderboard row: a name, a rank and a won/lost pair, written into three Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Leaderboard
{
    public class LeaderboardItemView : View
	{
		public Text Name;
		public Text Rank;
		public Text Status;

		public void Initialize(string name,int rank,int won,int lost)
		{
			SetItem(name,rank,won,lost);
		}
        public void SetItem(string name,int rank,int won,int lost)
        {
            Name.text = name;
            Rank.text = string.Format("{0}",rank);
            // For example, 12 won and 3 lost display as "12/3".
            Status.text = string.Format("{0}/{1}",won,lost);

        }
    }
}
