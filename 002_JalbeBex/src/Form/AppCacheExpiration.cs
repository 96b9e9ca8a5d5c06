using System.Collections.Concurrent;

namespace JalbeBex.Form
{
	/// <summary>
	/// Expiration mode for cached items.
	/// </summary>
	public enum AppCacheExpiration
	{
		/// <summary>
		/// Presumably extended on each access; no shown code reads it.
		/// </summary>
		Sliding = 0,

		/// <summary>
		/// 在指定持续时间过后过期。
		/// </summary>
		Absolute = 1,
	}
}
