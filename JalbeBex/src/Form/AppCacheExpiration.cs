using System.Collections.Concurrent;

namespace JalbeBex.Form
{
	/// <summary>
	/// Expiration mode for cached items.
	/// </summary>
	public enum AppCacheExpiration
	{
		/// <summary>
		/// Extended by cacheTime seconds on each access (AppCache.IsSet).
		/// </summary>
		Sliding = 0,

		/// <summary>
		/// 在指定持续时间过后过期。
		/// </summary>
		Absolute = 1,
	}
}
