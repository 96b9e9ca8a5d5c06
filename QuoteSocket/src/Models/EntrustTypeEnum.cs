/*
 * The entrust types ROD and IOC, two order time-in-force values.
 */
namespace QuoteSocket.Models;

public enum EntrustTypeEnum
{
	ROD,
	IOC
}
