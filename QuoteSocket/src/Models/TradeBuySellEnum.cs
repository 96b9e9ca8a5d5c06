/*
 * The trade direction, as a two-value enumeration of Buy and Sell.
 */
namespace QuoteSocket.Models;

public enum TradeBuySellEnum
{
	Buy,
	Sell
}
