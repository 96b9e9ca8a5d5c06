/*
 * The option side, as a two-value enumeration of Call and Put.
 */
namespace QuoteSocket.Models;

public enum CallPutEnum
{
	Call,
	Put
}
