/*
 * Holds a reward as a name and a count, fixed at construction.
 */
using System;

namespace WelraVia.JB.Episodes {

	public class Reward {
        public Reward (string name, int count) {
			Name = name;
			Count = count;
		}

		public String Name { get; private set; }
		public int Count { get; private set; }

	}

}
