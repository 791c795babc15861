namespace WelraVia.JB
{
	/// <summary>
	/// How a unit attacks: up close, or with a projectile from a distance.
	/// </summary>
	public enum AttackType
	{
		Melee,
		Range
	}
}
