/*
 * Holds one request for the server: whether it reads data or updates it, and the request text.
 */
namespace Inventory
{
    class QueryBase
    {
        public enum ePacketType
        {
            QUERY,
            UPD,
        };

        public QueryBase(ePacketType packetType, string query)
        {
            PacketType = packetType;
            Query = query;
        }

        public ePacketType PacketType { get; set; }
        public string Query { get; set; }
    }
}
