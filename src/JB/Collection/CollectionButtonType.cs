namespace WelraVia.JB.Collection
{

	/// <summary>
	/// Represents Collection View button type.
	/// </summary>
    public enum CollectionButtonType {
        /// <summary>
        /// Characters is 0 and Back is 3; reordering changes the stored values.
        /// </summary>
        Characters,
        Potions,
        Spells,
        Back
    }
}
