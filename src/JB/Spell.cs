/*
 * Plain data for a spell: its name and texts, percentage modifiers for attack, damage taken and
 * health, whether an influenced character may attack, and for how many turns.
 */
namespace WelraVia.JB
{
    public class Spell
    {
        public Spell(string name, string description, string shopDescription, int influencedAttackPercentage, int influencedTakeDamagePercentage, int influencedHealthPercentage, bool canInfluencedCharacterAttack, int influenceTurns)
        {
            Name = name;
            Description = description;
            ShopDescription = shopDescription;
            InfluencedAttackPercentage = influencedAttackPercentage;
            InfluencedTakeDamagePercentage = influencedTakeDamagePercentage;
            InfluencedHealthPercentage = influencedHealthPercentage;
            CanInfluencedCharacterAttack = canInfluencedCharacterAttack;
            InfluenceTurns = influenceTurns;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ShopDescription { get; set; }

        /// <summary>
        /// These five are public fields rather than properties, and the constructor sets all of
        /// them.
        /// </summary>
        public int InfluencedAttackPercentage;

        public int InfluencedTakeDamagePercentage;

        public int InfluencedHealthPercentage;

        public bool CanInfluencedCharacterAttack;

        public int InfluenceTurns;

        /// <summary>
        /// BaseCost and CardType are not constructor parameters, so they stay 0 and null until
        /// assigned.
        /// </summary>
        public int BaseCost { get; set; }

        public string CardType { get; set; }
    }
}
