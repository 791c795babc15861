/*
 * Writes the game's persistable state to disk as JSON, one file per injected object under Unity's
 * persistent data path. Persist first stamps the player's last activity time, then saves each
 * object in a fixed order: player and configuration, the collections, the quests, the tutorial
 * data, the achievements and the arena. The Implements attribute registers the class as the
 * cross-context implementation of IPersistenceService.
 */
using System;
using System.IO;
using WelraVia.JB.Collection;
using WelraVia.JB.Quests;
using Newtonsoft.Json;
using strange.extensions.injector.api;
using UnityEngine;
using IActiveSpellCollection = WelraVia.JB.Collection.IActiveSpellCollection;
using ISpellCollection = WelraVia.JB.Collection.ISpellCollection;
using WelraVia.JB.Arena;
using IArena = WelraVia.JB.Arena.IArena;
using WelraVia.JB.Achievements;

namespace WelraVia.JB.Persistence
{
    [Implements(typeof(IPersistenceService), InjectionBindingScope.CROSS_CONTEXT)]
    public class PersistenceService : IPersistenceService
    {
        [Inject] public IPlayer Player { get; set; }

        [Inject] public IConfiguration Configuration { get; set; }

        [Inject] public IActiveCharacterCollection ActiveCharacterCollection { get; set; }

        [Inject] public IActiveSpellCollection ActiveSpellCollection { get; set; }

        [Inject] public ISpellCollection SpellCollection { get; set; }

        [Inject] public ICommonQuests CommonQuests { get; set; }

        [Inject] public IStoryQuests StoryQuests { get; set; }

        [Inject] public IMultiplayerQuests MultiplayerQuests { get; set; }

        [Inject] public IActiveQuests ActiveQuests { get; set; }

        [Inject] public TutorialData TutorialData { get; set; }

		[Inject] public IAchievementsData AchievementsData { get; set; }

		[Inject] public IArena Arena { get; set; }		


        public void Persist()
        {
            // Any exception stops the remaining writes and is swallowed here. Files written before
            // the failing step keep their new content, and later ones keep their old content.
            try
            {
                // Runs first so that the saved Player file carries the current time.
                GetLastActivity();
                Persist(this.Player, "Player");
                Persist(this.Configuration, "Configuration");
                Persist(this.ActiveCharacterCollection, "ActiveCharacterCollection");
                Persist(this.ActiveSpellCollection, Const.ActiveSpellCollection);
                Persist(this.SpellCollection, Const.SpellCollection);
                Persist(this.CommonQuests, "Common");
                Persist(this.StoryQuests, "Story");
                Persist(this.MultiplayerQuests, "Multiplayer");
                Persist(this.ActiveQuests, "ActiveQuests");
                Persist(this.TutorialData, "TutorialData");
                Persist(this.AchievementsData, "AchievementsList");
                Persist(this.Arena, "Arena");
                PersistToGS();
            }
          
            catch (Exception)
            {
            }
        }

        private void PersistToGS()
        {            
        }

        private void GetLastActivity()
        {
            Player.LastActivity = DateTime.Now;
        }

        /// <summary>
        /// A null object is skipped, which leaves any earlier file of that name untouched.
        /// Otherwise the object's public state is serialized and the file is created or overwritten
        /// in full; for example, Configuration goes to &lt;persistentDataPath&gt;/Configuration
        /// with no extension.
        /// </summary>
        private void Persist(IPersistable persistable, string fileName)
        {
            if (persistable == null)
                return;

            string jsonString = JsonConvert.SerializeObject(persistable);
            File.WriteAllText(Application.persistentDataPath + "/" + fileName, jsonString);
        }
    }
}
