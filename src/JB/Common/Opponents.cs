/*
 * Maps honor point values to opponents. The lookup is exact, so a value with no entry, such as
 * 150, gets the opponent under key 100, or null if key 100 is absent too.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Common
{
	public class Opponents : Dictionary<int,Opponent>
	{
		public Opponents ()
		{
		}

		public Opponent GetOpponent(int HonorPoint)
		{
			Opponent opponent = null;
			if (TryGetValue(HonorPoint, out opponent)) {
				return opponent;
			}
			TryGetValue(100, out opponent);
			return opponent;
		}
	}
}
