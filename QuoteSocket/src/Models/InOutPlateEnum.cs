/*
 * A two-value enumeration of In and Out.
 */
namespace QuoteSocket.Models;

public enum InOutPlateEnum
{
	In,
	Out
}
