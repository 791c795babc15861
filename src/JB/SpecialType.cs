/*
 * Tracks a lock flag, a level and an AttackType fixed at construction. Afterwards, Unlock only
 * clears the flag and IncrementLevel adds one with no upper bound.
 */
namespace WelraVia.JB
{
	public class SpecialType
	{
		public SpecialType(bool isLocked, int level, AttackType attackType)
		{
            IsLocked = isLocked;
			Level = level;
			AttackType = attackType;
		}

        public bool IsLocked { get; private set; }

		public int Level{ get; private set; }

		public AttackType AttackType{ get; private set; }

        public void Unlock()
        {
            IsLocked = false;
        }

		public void IncrementLevel()
		{
			Level++;
		}
	}
}
