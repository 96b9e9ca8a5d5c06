/*
 * The New, Close and Auto choices for an entrust.
 */
namespace QuoteSocket.Models;

public enum EntrustNewCloseEnum
{
	New,
	Close,
	Auto
}
