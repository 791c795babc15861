/*
 * Groups an episode's story as four ordered lists of image-and-text pairs, one each for the
 * locked, intro, win and loss stages, set at construction.
 */
using System.Collections.Generic;

namespace WelraVia.JB.Episodes {
    
	public class Story {
		public Story (List<ImageTextPair> locked, List<ImageTextPair> intro, List<ImageTextPair> win, List<ImageTextPair> loss) {
			Locked = locked;
			Intro = intro;
			Win = win;
			Loss = loss;
		}

		public List<ImageTextPair> Locked { get; private set; }
		public List<ImageTextPair> Intro { get; private set; }
		public List<ImageTextPair> Win { get; private set; }
		public List<ImageTextPair> Loss { get; private set; }
	}

}
