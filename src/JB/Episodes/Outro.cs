/*
 * Describes an episode's end screens. Outro holds one OutroState for a win and one for a loss, and
 * each state holds a top and a bottom image-and-text pair.
 */
namespace WelraVia.JB.Episodes {
	public class Outro  {
		public Outro (OutroState win, OutroState loss) {
			Win = win;
			Loss = loss;
        }

        public OutroState Win { get; private set; }
        public OutroState Loss { get; private set; }

    }

    public class OutroState {
        public OutroState (ImageTextPair top, ImageTextPair bottom) {
            Top = top;
            Bottom = bottom;
        }
        
        public ImageTextPair Top { get; private set; }
        public ImageTextPair Bottom { get; private set; }
    }

} 
