/*
 * Holds a requirement as a character, a name and a count, all fixed at construction.
 */
using System;

namespace WelraVia.JB.Episodes {

	public class Requirement {
		public Requirement (string character, string name, int count) {
			Character = character;
			Name = name;
			Count = count;
		}

		public String Character { get; private set; }
		public String Name { get; private set; }
		public int Count { get; private set; }
	}

}
