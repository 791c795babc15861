/*
 * A plain data record for one influence: a name, attack, damage-taken and health percentages,
 * whether the influenced character may attack, and a turn count.
 */
namespace WelraVia.JB
{
    public class Influence
    {
        public string InfluenceName;
        public float InfluencedAttackPercentage;
        public float InfluencedTakeDamagePercentage;

        public float InfluencedHealthPercentage;
        public bool CanInfluencedCharacterAttack;
        public int InfluenceTurns;
    }
}
