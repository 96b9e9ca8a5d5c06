/*
 * The data stream a request targets: Quote, Tick or Best5.
 */
namespace QuoteSocket.Models;

public enum RequestSource
{
	Quote,
	Tick,
	Best5
}
