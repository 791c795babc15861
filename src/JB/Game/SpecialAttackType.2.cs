namespace WelraVia.JB.Game
{
    /// <summary>
    /// Represents current spell availed for character
    /// </summary>
    public enum SpecialAttackType
    {
        /// <summary>
        /// BasicAttack is 0, so an unset value reads as a basic attack; SpecialAttack1 to 3 are 1
        /// to 3.
        /// </summary>
        BasicAttack,
        SpecialAttack1,
        SpecialAttack2,
        SpecialAttack3
    }
}
