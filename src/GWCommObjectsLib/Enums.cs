/*
 * Kinds of query, written as the Query Type attribute, and request kinds that choose between the
 * read and write builders.
 */
namespace GatewayCommObjects
{
    public enum QueryType
	{
		NONE = 0,
        GET =1,
        SET = 2,
        COMMAND_ACTION = 3,
	}


    public enum eRequestType
    {
        RequestTypeNone = 0,
        RequestTypePing,
        RequestTypeRead,
        RequestTypeWrite
    }


}
