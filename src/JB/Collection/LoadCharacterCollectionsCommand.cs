/*
 * Loads four collections (characters, active characters, spells and active spells) from the
 * configured resource root and binds each as a cross-context singleton. Listeners are attached
 * with AddOnce before any load starts, so a direct dispatch is not missed and each handler runs at
 * most once. Each handler unbinds its interface first, replacing any earlier binding. The command
 * stays retained until the active spell collection arrives.
 */
using strange.extensions.command.impl;
using UnityEngine;
using WelraVia.JB.MainMenu;

namespace WelraVia.JB.Collection
{
    public class LoadCharacterCollectionsCommand : Command
    {

        [Inject]
        public ICharacterCollectionsService CharacterCollectionsService { get; set; }

        [Inject]
        public ProjectConfiguration ProjectConfiguration { get; set; }

        public override void Execute()
        {
            // Keeps the command alive past Execute, since the collections may arrive later through
            // the signals.
            Retain();
            CharacterCollectionsService.CharacterCollectionLoadedSignal.AddOnce(BindCharacterCollection);
            CharacterCollectionsService.ActiveCharacterCollectionLoadedSignal.AddOnce(BindActiveCharacterCollection);
            CharacterCollectionsService.SpellCollectionLoadedSignal.AddOnce(BindSpellCollection);
            CharacterCollectionsService.ActiveSpellCollectionLoadedSignal.AddOnce(BindActiveSpellCollection);
            CharacterCollectionsService.LoadCharacterCollection(ProjectConfiguration.ResourceRoot);
            CharacterCollectionsService.LoadActiveCharacterCollection(ProjectConfiguration.ResourceRoot);
            CharacterCollectionsService.LoadSpellCollection(ProjectConfiguration.ResourceRoot);
            CharacterCollectionsService.LoadActiveSpellCollection(ProjectConfiguration.ResourceRoot);
           
        }
        /// <summary>
        /// Ties the command's lifetime to the active spell collection alone; this is the only
        /// handler that calls Release.
        /// </summary>
        private void BindActiveSpellCollection(IActiveSpellCollection ActiveSpellCollection)
        {
            injectionBinder.Unbind<IActiveSpellCollection>();
            injectionBinder.Bind<IActiveSpellCollection>().ToValue(ActiveSpellCollection).ToSingleton().CrossContext();
            Release();
        }
        private void BindSpellCollection(ISpellCollection spellCollection)
        {
            injectionBinder.Unbind<ISpellCollection>();
            injectionBinder.Bind<ISpellCollection>().ToValue(spellCollection).ToSingleton().CrossContext();
        }

        private void BindCharacterCollection(ICharacterCollection characterCollection)
        {
            injectionBinder.Unbind<ICharacterCollection>();
            injectionBinder.Bind<ICharacterCollection>().ToValue(characterCollection).ToSingleton().CrossContext();
        }
        private void BindActiveCharacterCollection(IActiveCharacterCollection activeCharacterCollection)
        {
            injectionBinder.Unbind<IActiveCharacterCollection>();
            injectionBinder.Bind<IActiveCharacterCollection>().ToValue(activeCharacterCollection).ToSingleton().CrossContext();
        }
    }
}
