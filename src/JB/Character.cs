/*
 * Models a card character: base stats and metadata that are serialized to JSON, plus battle values
 * that are not. The reset methods copy base stats into the battle values. ApplyDamage lowers this
 * character's in-game health from an attacker's Attack and grants that attacker level points.
 * UpgradeLevel, called from outside when level points reach a threshold, raises Health, Level and
 * SkillPoints from level-up data looked up by Name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelraVia.JB
{
    public class Character
    {
        /// <summary>
        /// Stores each argument as given: characterCurrentHealth becomes CurrentHealth, and the
        /// three list arguments may be null.
        /// </summary>
        public Character(string name,
                         string shortDescription,
                         string longDescription,
                         int attack,
                         int defense,
                         int health,
                         int range,
                         int turnCount,
                         int level,
                         int levelPoints,
                         int skillPoints,
                         int value,
                         RaceType raceType,
                         UnitType unitType,
                         string appetite,
                         ProjectileType projectileType,
	                     int baseCost,
	                     int characterCurrentHealth,
	                     List<SpecialType>specialTypes,
	                     List<string>strongAgainst,
	                     List<string>weakAgainst,
	                     string cardType
        )
        {
            Name = name;
            ShortDescription = shortDescription;
            LongDescription = longDescription;
            Attack = attack;
            Defense = defense;
            Health = health;
            Range = range;
            TurnCount = turnCount;

            Level = level;
            LevelPoints = levelPoints;
            SkillPoints = skillPoints;
            Value = value;

            RaceType = raceType;
            UnitType = unitType;
            Appetite = appetite;
            ProjectileType = projectileType;
            BaseCost = baseCost;
	        CurrentHealth = characterCurrentHealth;
            SpecialTypes = specialTypes;
	        StrongAgainst = strongAgainst;
	        WeakAgainst = weakAgainst;
	        CardType = cardType;

	        // Null lists become empty lists; since these three setters are private and only the
	        // constructor assigns them, the lists are never null afterwards.
	        if(SpecialTypes == null)
	        {
		        SpecialTypes = new List<SpecialType>();
	        }

	        if(StrongAgainst == null)
	        {
		        StrongAgainst = new List<string>();
	        }

	        if(WeakAgainst == null)
	        {
		        WeakAgainst = new List<string>();
	        }
        }

        public string Name { get; private set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public int Attack { get; set; }
        public int Defense { get; set; }
        public int Health { get; set; }
        public int CurrentHealth { get; set; }
        public int Range { get; set; }
        public int TurnCount { get; private set; }
        public int Level { get; set; }
        public int LevelPoints { get; set; }
        public int SkillPoints { get; set; }
        public int Value { get; private set; }
        public RaceType RaceType { get; private set; }
        public UnitType UnitType { get; private set; }
        public string Appetite { get; private set; }
        public ProjectileType ProjectileType { get; set; }
        public int BaseCost { get; private set; }
		public List<SpecialType> SpecialTypes { get;private set;}
		public List<string> StrongAgainst { get;private set;}
		public List<string> WeakAgainst{ get;private set;}
		public string CardType { get;set;}

        /// <summary>
        /// JsonIgnore keeps these battle values out of the JSON. CurrentHealth has no such
        /// attribute, so it is saved.
        /// </summary>
        [JsonIgnore]
        public int CurrentAttack { get; private set; }
        [JsonIgnore]
        public int CurrentDefense { get; private set; }
        [JsonIgnore]
        public int InGameHealth { get; set; }

        /// <summary>
        /// Copies Attack and Defense into the battle values and refills both health values to
        /// Health. CurrentAttack and CurrentDefense are set only here and in CompleteReset, so they
        /// read 0 until one of them runs.
        /// </summary>
        public void ResetCurrentValues()
        {
            CurrentAttack = Attack;
            CurrentDefense = Defense;
            CurrentHealth = Health;
            InGameHealth = Health;
        }

        /// <summary>
        /// Performs the same refill as ResetCurrentValues and also sets Level back to 1; Health,
        /// LevelPoints and SkillPoints keep their values.
        /// </summary>
        public void CompleteReset()
        {
            CurrentAttack = Attack;
            CurrentDefense = Defense;
            CurrentHealth = Health;
            InGameHealth = Health;
            Level = 1;
        }

        /// <summary>
        /// The argument is the attacker. Damage is the attacker's base Attack minus this
        /// character's CurrentDefense, or 0 if that would not be positive. Example: Attack 7
        /// against CurrentDefense 3 takes 4 from InGameHealth; from 2 the result is clamped to 0,
        /// and CurrentHealth then follows.
        /// </summary>
        public void ApplyDamage(Character character)
        {
            int attackAmount = character.Attack;
            // Integer division makes the reward shrink with the attacker's level: level 1 gains 6
            // points, level 2 gains 3, levels 3 to 5 gain 2, and level 6 and above gain 1.
            character.LevelPoints += (1 + 5 / character.Level);
            InGameHealth -= attackAmount > CurrentDefense ? attackAmount - CurrentDefense : 0;
            InGameHealth = InGameHealth >= 0 ? InGameHealth : 0;
            CurrentHealth = InGameHealth;



        }

        /// <summary>
        /// Subtracts 1 only while Health and TurnCount are both above 0, so TurnCount never goes
        /// below 0 from this call.
        /// </summary>
        public void LowerTurnCount()
        {
            TurnCount -= Health > 0 && TurnCount > 0 ? 1 : 0;
        }
        /// <summary>
        /// Required mana of the character for summoning.
        /// </summary>
        /// <returns></returns>
        public int RequiredMana()
        {
            try
            {
                // Maps Common to 2, Rare to 3 and Legendary to 4; every other RaceType, and the
                // catch branch, give 3.
                if (RaceType == RaceType.Common)
                {
                    return 2;
                }
                else if (RaceType == RaceType.Rare)
                {
                    return 3;
                }
                else if (RaceType == RaceType.Legendary)
                {
                    return 4;
                }
                else
                {
                    return 3;
                }
            }
            catch (Exception)
            {
                return 3;
            }
        }

        /// <summary>
        /// Returns false without changing anything if the character is at or above
        /// CharacterMaxLevel or if there is no level-up data for Name. Otherwise it adds only the
        /// data's Health, refills InGameHealth to the new Health, and adds one Level and one
        /// SkillPoint.
        /// </summary>
        public bool UpgradeLevel(ILevelUpConfig levelUpConfig)
        {
            if (Level >= levelUpConfig.CharacterMaxLevel)
            {
                return false;
            }
            ILevelUpData levelUpData = levelUpConfig.GetLevelUpData(Name);
            if (levelUpData == null)
            {
                return false;
            }
            Health += levelUpData.Health;
            InGameHealth = Health;
            Level += 1;
            SkillPoints += 1;
            return true;
        }

        /// <summary>
        /// Changes only the base stats. The battle values pick up the change on the next
        /// ResetCurrentValues or CompleteReset. Negative arguments lower the stats.
        /// </summary>
        public void IncrementAttackDefenseHealthBy(int attack, int defense, int health)
        {
            this.Attack += attack;
            this.Defense += defense;
            this.Health += health;
        }
    }
}
