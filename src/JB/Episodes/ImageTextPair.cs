/*
 * Pairs an image reference with display text, both strings fixed at construction.
 */
using System;

namespace WelraVia.JB.Episodes {

	public class ImageTextPair {
		public ImageTextPair (string image, string text) {
			Image = image;
			Text = text;
		}

		public String Image { get; private set; }
		public String Text { get; private set; }
	}

}
