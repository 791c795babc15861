/*
 * Holds one settable value, the name of the last scene; the constructor sets nothing.
 */
namespace WelraVia.JB
{
    public class SceneConfiguration
    {
        public SceneConfiguration()
        {

        }

        public string LastSceneName { get; set; }
    }
}
