using WelraVia.JB.Shop;

/// <summary>
/// One slice of the daily-bonus wheel: a Coin slice's value is the amount, a Card slice's value
/// is the card's name. A re-spin slice grants a free spin; its respinCost is what later spins cost.
/// Global, because both WelraVia.JB and the daily-bonus service use it without a using.
/// </summary>
public class SpinnerOption
{
    public ItemType itemType;
    public string itemValue;
    public bool hasRespin;
    public int respinCost;
}
