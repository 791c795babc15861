namespace Welravia.Analytics.Models
{
	public interface IBouncable
	{
		void Bounce(IBounceTo bounceTo);
	}

	public interface IBounceTo
	{
		/// <summary>
		/// The overload is picked by the argument's compile-time type, so a hit must be passed as
		/// its concrete type to reach the matching CatchBounce.
		/// </summary>
		void CatchBounce(AppViewHit appViewHitDO);
		void CatchBounce(EventHit eventHitDO);
		void CatchBounce(ItemHit itemHit);
	}
}
