/*
 * Serializable arena level with a name and its characters. Json.NET skips LevelCharacterNames, and
 * both lists start empty, never null.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WelraVia.JB.Arena
{
    public class ArenaLevel
    {
        [JsonIgnore]
        public List<string> LevelCharacterNames;

        public string LevelName;

        public List<Character> LevelCharacters;


        public ArenaLevel()
        {
            LevelCharacterNames = new List<string>();
            LevelCharacters = new List<Character>();
        }
    }
}
