// The host's scene table: what each scene the game loads holds, as the scene assets would. An entry is
// "path=Type": the component of that type (in the game assembly) on the object at that path under the scene's
// root ("" is the root itself, "a/b" a child b of a). A leading '-' keeps the object inactive, as a closed
// popup is. Views' engine-object fields are wired by name to the scene object of the field's name.
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    public static class Scenes
    {
        static readonly string[] Loading =
        {
            "=WelraVia.JB.Loading.LoadingBootstrap",
            "LoadingView=WelraVia.JB.Loading.LoadingView",
        };

        static readonly string[] Main =
        {
            "=WelraVia.JB.Main.MainBootstrap",
            "MainView=WelraVia.JB.Main.MainView",
        };

        static readonly string[] MainMenu =
        {
            "=WelraVia.JB.MainMenu.MainMenuBootstrap",
            "MainMenuView=WelraVia.JB.MainMenu.MainMenuView",
        };

        // The popups inside the MainMenu scene, one list per area.
        static readonly string[] MainMenuDeck = { };
        static readonly string[] MainMenuShop = { };
        static readonly string[] MainMenuCollection = { };
        static readonly string[] MainMenuQuests = { };
        static readonly string[] MainMenuAchievements = { };
        static readonly string[] MainMenuArena = { };
        static readonly string[] MainMenuMatchMaking = { };
        static readonly string[] MainMenuTournament = { };

        public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
        {
            ["Loading"] = Loading,
            ["Main"] = Main,
            ["MainMenu"] = MainMenu.Concat(MainMenuDeck).Concat(MainMenuShop).Concat(MainMenuCollection).Concat(MainMenuQuests)
                .Concat(MainMenuAchievements).Concat(MainMenuArena).Concat(MainMenuMatchMaking).Concat(MainMenuTournament).ToArray(),
        };
    }
}
