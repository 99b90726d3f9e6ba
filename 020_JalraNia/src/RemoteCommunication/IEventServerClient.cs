/*
 * A single query, QuerySSN, whose response lists pending file and database backup Guids.
 */
namespace JalraNia.RemoteCommunication
{
	public interface IEventServerClient
	{
		IQSSNResponse QuerySSN();
	}
}
