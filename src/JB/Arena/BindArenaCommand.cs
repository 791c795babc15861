/*
 * Loads the arena and binds it as the IArena singleton shared across contexts. Retain holds the
 * command until BindArena calls Release; since LoadArena dispatches directly, that happens before
 * Execute returns.
 */
using strange.extensions.command.impl;
using UnityEngine;
using WelraVia.JB.MatchMaking;

namespace WelraVia.JB.Arena
{
    public class BindArenaCommand : Command
    {

        [Inject]
        public ArenaService ArenaService { get; set; }

        public override void Execute()
        {
            Retain();
            ArenaService.BindArenaSignal.AddListener(BindArena);
            ArenaService.LoadArena();
        }
        void BindArena(Arena arena)
        {
            injectionBinder.Bind<IArena>().ToValue(arena).ToSingleton().CrossContext();
            Release();
        }
    }
}
