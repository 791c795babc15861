/*
 * Loads character sprites from Resources under CharacterSprites/ on first request and keeps them
 * by full path, so later lookups of the same name come from the dictionary.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;

namespace WelraVia.JB
{
    [Implements(typeof(IContentService), InjectionBindingScope.CROSS_CONTEXT)]
    public class ContentService : IContentService
    {
        public ContentService()
        {
            Sprites = new Dictionary<string, Sprite>();
        }

        private IDictionary<string, Sprite> Sprites { get; set; }

        public Sprite GetSprite(string name)
        {
            Sprite sprite = null;
            var spritePath = "CharacterSprites/" + name;
            if (!Sprites.TryGetValue(spritePath, out sprite))
            {
                sprite = Resources.Load<Sprite>(spritePath);
                // A null result from Resources.Load is cached as well, so a missing sprite keeps
                // returning null without being loaded again.
                Sprites[spritePath] = sprite;
            }
            return sprite;
        }
    }
}
