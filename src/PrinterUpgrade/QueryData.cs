namespace Inventory
{
    /// <summary>
    /// Pairs a request with the shared data set its answer is merged into, and holds any error
    /// reported for it.
    /// </summary>
    class QueryData
    {
        dsServerData _data;
        QueryBase _query;

        public QueryData(dsServerData data, QueryBase query)
        {
            _data = data;
            _query = query;
        }

        public QueryBase.ePacketType PacketType
        {
            get { return _query.PacketType; }
        }

        public string Query
        {
            get { return _query.Query; }
        }

        public string Error { get; set; }

        //The rows of a query's answer (dsServerData XML); rows already held are updated.
        public string Response
        {
            // The XML is read into a fresh dsServerData so it lands in the typed tables. If
            // ReadXml throws, _data is left unchanged, and Merge runs only after the whole answer
            // has parsed.
            set
            {
                dsServerData answer = new dsServerData();
                answer.ReadXml(new System.IO.StringReader(value));
                _data.Merge(answer);
            }
        }
    }
}
