/*
 * A plain list of opponent name strings with no added behavior.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelraVia.JB.Common
{
	public class OpponentNames :List<string>
	{
		public OpponentNames ()
		{
		}
	}
}
