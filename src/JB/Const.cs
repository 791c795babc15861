/*
 * Collects shared string keys, coin sprite names and their resource path, numeric server event and
 * response codes, and the strong and weak counter multipliers.
 */
using UnityEngine;

namespace WelraVia.JB
{
    public static class Const
    {
        public const string MainMenu = "MainMenu";
        public const string Deck = "Deck";
        public const string Collection = "Collection";
        public const string Options = "Options";
        public const string LevelUp = "LevelUp";
        public const string Player = "Player";
        public const string ShopAtlas = "Shop";
        public const string CardAtlas = "Card";
        public const string TutorialAtlas = "Tutorial";
        public const string MapAtlas = "Map";
        public const string Configuration = "Configuration";
        public const string CharacterCollection = "CharacterCollection";
        public const string ActiveCharacterCollection = "ActiveCharacterCollection";
        public const string LeaderBoard = "LeaderBoard";
        public const string Achievements = "Achievements";
        public const string AchievementsData = "AchievementsList";
        public const string Share = "Share";
        /// <summary>
        /// Shop and ShopAtlas hold the same string, so the two compare equal.
        /// </summary>
        public const string Shop = "Shop";
        public const string QuitGame = "QuitGame";
        public const string CoinPackCollection = "CoinPackCollection";
        public const string PotionCollection = "PotionPackCollection";
        public const string Opponent = "Opponent";
        public const string Login = "Login";
        public const string Common = "Common";
        public const string Story = "Story";
        public const string Multiplayer = "Multiplayer";
        public const string ActiveQuests = "ActiveQuests";
        public const string TutorialData = "TutorialData";
        /// <summary>
        /// These two are static fields, not constants. They can be reassigned at run time and
        /// cannot be used where C# requires a constant, such as a case label or an attribute
        /// argument.
        /// </summary>
        public static string SpellCollection = "Spellcollection";
        public static string ActiveSpellCollection = "ActiveSpellCollection";

        public const string Arena = "Arena";
		public const string Opponents = "Opponents";
		public const string OpponentNames= "OpponentNames";

		public const string MatchMaking = "MatchMaking";

        /// <summary>
        /// The array is static and its elements can be changed at run time.
        /// </summary>
        public static string[] coinsSprites = new string[] { "CoinsPack01", "CoinsPack02", "CoinsPack03", "CoinsPack04" };
        /// <summary>
        /// Ends in a slash so a sprite name can be appended directly, as in
        /// JB/PotionPackSprites/rewardCoins/CoinsPack01.
        /// </summary>
        public static string pathToCoinsSprites = "JB/PotionPackSprites/rewardCoins/";


        /// <summary>
        /// Each event code here has a response code with the same number in ServerResponseType;
        /// both run from 120 to 125.
        /// </summary>
        public static class ServerEventType
        {
            public const int StartGame = 120;
            public const int EndGame = 121;
            public const int SpawnNPC = 122;
            public const int CastSpell = 123;
            public const int HurtNPC = 124;
	        public const int CharacterDied = 125;
        }

        public static class ServerResponseType
        {
            public const int GameStarted = 120;
            public const int GameEnded = 121;
            public const int NPCSpawned = 122;
            public const int SpellCasted = 123;
            public const int NPCHurt = 124;
	        public const int CharacterDied = 125;
        }

        /// <summary>
        /// These are static floats, not constants. For example, a value of 10 scales to 15 with the
        /// strong multiplier and to 7.5 with the weak one.
        /// </summary>
        public static float StrongCounterMultiplicator = 1.5f;
	    public static float WeakCounterMultiplicator = 0.75f;

    }
}
