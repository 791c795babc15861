/*
 * Reads the JSON text named "Arena", deserializes it into an Arena and hands it to BindArenaSignal
 * listeners. Those listeners must subscribe before LoadArena is called.
 */
using WelraVia.JB.Episodes;

namespace WelraVia.JB.Arena
{
    public class ArenaService
    {
        public ArenaService()
        {
            BindArenaSignal = new strange.extensions.signal.impl.Signal<Arena>();

        }

        public strange.extensions.signal.impl.Signal<Arena> BindArenaSignal { get; set; }

        public void LoadArena()
        {
            string json = JSONUtility.GetJSON("Arena");
            BindArenaSignal.Dispatch(Newtonsoft.Json.JsonConvert.DeserializeObject<Arena>(json));
        }


    }
}
