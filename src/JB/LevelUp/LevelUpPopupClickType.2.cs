namespace WelraVia.JB.LevelUp
{
        /// <summary>
        /// The three increments are 0 to 2, followed by Reset at 3 and Done at 4.
        /// </summary>
        public enum LevelUpPopupClickType
	    {
		IncrementAttack,
		IncrementDefense,
		IncrementHealth,
        Reset,
        Done
	    }
}
