// Stand-in for the GameSparks SDK platform contracts (GameSparks.Platforms) that src/GameSparks/Platforms extends; nothing calls them.
namespace GameSparks.Platforms
{
    public interface IGameSparksTimer { }

    public interface IGameSparksWebSocket { }
}
