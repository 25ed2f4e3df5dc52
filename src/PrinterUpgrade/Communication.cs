/*
 * Sends queued requests to a TCP server over a carriage-return delimited text protocol and parses
 * the replies into per-query results that share one dsServerData. Callers fill the query list,
 * then either call SendQuery to send it at once behind a login header, or SaveBatch to append it
 * to the inventory BatchFile; SendBatch later replays saved messages one at a time. SendToServer
 * reads characters until IsEndOfPacket sees a complete reply, then VerifyResponse strips leading
 * status lines and gives each query its part of _ResponseData in list order. Recognised error
 * codes raise CommException and are also reported through StatusUpateProc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Reflection;

namespace Inventory
{
    class Communication
    {
        //Server Login Information
        public string Server { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Order matters: replies are matched to queries by position, and IsEndOfPacket expects one
        /// success marker per entry.
        /// </summary>
        List<QueryData> _Query = new List<QueryData>();
        //Server for delegate updates to Form if needed
        public delegate void StatusUpate(string status);
        /// <summary>
        /// Receives progress text and error messages before a CommException is thrown; every call
        /// site checks it for null first.
        /// </summary>
        public event StatusUpate StatusUpateProc;

        //Raw string return
        string _ResponseData;
        //Data received
        dsServerData _data = new dsServerData();

        public void AddToQueryList(QueryBase query)
        {
            _Query.Add(new QueryData(_data, query));
        }

        public void ClearQueryList()
        {
            _Query.Clear();
        }

        public dsServerData GetData()
        {
            return _data;
        }

        public void SendQuery()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Each command line ends with a bare carriage return, the line terminator used
            // throughout this class.
            sb.AppendFormat(".CONNECT\r" +
                            ".USER {0}\r" +
                            ".PASS {1}\r" +
                            ".APP WELTERENWinC#3 {2}\r", User, Password, Assembly.GetExecutingAssembly().GetName().Version);

            CreateQueryString(sb);

            SendToServer(sb.ToString());
        }

        public void SaveBatch()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Only the packet text is saved, without the login header; SendBatch prepends a header
            // when replaying.
            CreateQueryString(sb);

            SaveToFile(sb.ToString());
        }

        public void SendBatch()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendFormat(".CONNECT\r" +
                            ".USER {0}\r" +
                            ".PASS {1}\r" +
                            ".APP WELTERENWinC#3 {2}\r", User, Password, Assembly.GetExecutingAssembly().GetName().Version);

            BatchFile batchFile = new BatchFile(BatchFile.BatchType.Inventory);

            string data;
            while (true)
            {
                // ReadLine removes the message from the file before it is sent, and each message
                // gets its own connection.
                data = batchFile.ReadLine();
                if (data.Length == 0)
                {
                    return;
                }

                try
                {

                    SendToServer(sb.ToString() + data);
                }
                catch (Exception e)
                {
                    // A failed message is appended back to the end of the file, so it moves behind
                    // any remaining messages, and the exception ends the replay.
                    batchFile.AddToBatch(data);
                    throw e;
                }
            }
        }

        private void CreateQueryString(System.Text.StringBuilder sb)
        {
            foreach (QueryData data in _Query)
            {
                // Example: a QUERY packet with text X becomes ".QUERY\rX\r.END\r"; the enum member
                // name is the command word.
                sb.Append(".").Append(Enum.GetName(typeof(QueryBase.ePacketType), data.PacketType)).Append("\r").Append(data.Query).Append("\r.END\r");
            }
        }


        private void SendToServer(string strQuery)
        {
            TcpClient tcpSocket = null;
            NetworkStream networkStream = null;
            System.IO.StreamWriter streamWriter = null;
            System.IO.StreamReader streamReader = null; 
            try
            {

                if (StatusUpateProc != null)
                {
                    StatusUpateProc("Connecting");
                }
                
                tcpSocket = new TcpClient(Server, Port);
                networkStream = tcpSocket.GetStream();
                streamWriter = new System.IO.StreamWriter(networkStream);

                streamWriter.Write(strQuery);
                streamWriter.Flush();

                streamReader = new System.IO.StreamReader(networkStream);

                _ResponseData = "";
                // The reply has no length prefix, so characters are read one at a time and the
                // whole accumulated reply is tested again after each; a stream that ends first
                // raises CommException.
                while (!IsEndOfPacket())
                {
                    int val = streamReader.Read();
                    if (val != -1)
                    {
                        _ResponseData += Convert.ToChar(val);
                    }
                    else
                    {
                        throw new CommException(null, "Connection closed before the full answer");
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Streams and socket are closed whether or not the read succeeded; VerifyResponse
                // below only runs when no exception escaped.
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
                if (streamReader != null)
                {
                    streamReader.Close();
                }
                if (networkStream != null)
                {
                    networkStream.Close();
                }
                if (tcpSocket != null)
                {
                    tcpSocket.Close();
                }
            }

            VerifyResponse();

            if (StatusUpateProc != null)
            {
                StatusUpateProc("Connected");
            }
        }

        private void VerifyResponse()
        {
            //Remove extra "100 OK" string
            int nPos = -1;
            // Up to four "100 OK" lines are stripped from the front. Remove always cuts from index
            // 0 whatever nPos is, so each step relies on the marker being first.
            nPos = _ResponseData.IndexOf("100 OK\r");
            if (nPos != -1)
            {
                _ResponseData = _ResponseData.Remove(0, "100 OK\r".Length);
            }
            nPos = _ResponseData.IndexOf("100 OK\r");
            if (nPos != -1)
            {
                _ResponseData = _ResponseData.Remove(0, "100 OK\r".Length);
            }
            nPos = _ResponseData.IndexOf("100 OK\r");
            // The third strip happens only when the marker is within the first five characters;
            // otherwise a 103 anywhere in the reply goes to CopySocketErrorMsg, which throws.
            if ((nPos != -1) && (nPos < 5))
            {
                _ResponseData = _ResponseData.Remove(0, "100 OK\r".Length);
            }
            else
            {
                nPos = _ResponseData.IndexOf("103");
                if (nPos != -1)
                {
                    CopySocketErrorMsg(_ResponseData, null);
                }
            }

            nPos = _ResponseData.IndexOf("100 OK\r");
            if (nPos != -1)
            {
                _ResponseData = _ResponseData.Remove(0, "100 OK\r".Length);
            }


            // Queries consume _ResponseData front to back in list order; packet types other than
            // QUERY and UPD are not parsed.
            foreach (QueryData data in _Query)
            {
                switch (data.PacketType)
                {
                    case QueryBase.ePacketType.QUERY:
                        ReceiveTypeQuery(data);
                        break;
                    case QueryBase.ePacketType.UPD:
                        ReceiveTypeUpdate(data);
                        break;
                }
            }
        }

        private void ReceiveTypeQuery(QueryData data)
        {
            // Example: for "500 OK\rrow data\r.END\r…", Response becomes "row data\r" and
            // everything through .END\r is removed, leaving the next reply at the front. When
            // either marker is missing, the fail codes are checked, and if none matches Response
            // stays unset.
            int nPos = _ResponseData.IndexOf("500 OK\r");
            int nPosEnd = _ResponseData.IndexOf(".END\r");
            if ((nPos == -1) || (nPosEnd == -1))
            {
                CheckForFailCodes(_ResponseData, data);
                return;
            }

            string strResp = _ResponseData.Substring(0, nPosEnd);

            //Remove 500 OK from front of query.
            data.Response = strResp.Remove(0, "500 OK\r".Length);

            //Remove query from data response.
            _ResponseData = _ResponseData.Remove(0, nPosEnd + ".END\r".Length);
        
        }

        private void ReceiveTypeUpdate(QueryData data)
        {
            // An update counts as successful when a 200 OK line appears anywhere in the remaining
            // reply; nothing is removed, so later entries see the same text.
            if (_ResponseData.IndexOf("200 OK\r") != -1)
            {
                return;
            }

            if (_ResponseData.IndexOf("201") != -1)
            {
                CopySocketErrorMsg(_ResponseData, data);
            }

            CheckForFailCodes(_ResponseData, data);
        }

        /// <summary>
        /// Reading stops when a listed error code follows a carriage return, or when there is one
        /// success marker or .END per queued query (one if the list is empty); in both cases the
        /// reply must also end in a carriage return, so a partly read line is not taken as
        /// complete.
        /// </summary>
        public bool IsEndOfPacket()
        {
            bool bEndOfPacket = false;

            if (String.IsNullOrEmpty(_ResponseData))
            {
                return false;
            }

            //Check for a few codes
            if ((_ResponseData.IndexOf("\r103") != -1) ||   //Instance failed
                (_ResponseData.IndexOf("\r105") != -1) ||   //No previous Query
                (_ResponseData.IndexOf("\r106") != -1) ||   //No result
                (_ResponseData.IndexOf("\r107") != -1) ||   //Mutliple instances
                (_ResponseData.IndexOf("\r108") != -1) ||   //Multiple instances
                (_ResponseData.IndexOf("\r109") != -1) ||   //Permission Violation
                (_ResponseData.IndexOf("\r201") != -1) ||   //Error in update
                (_ResponseData.IndexOf("\r301") != -1) ||   //Protocol error
                (_ResponseData.IndexOf("\r401") != -1) ||   //Genera timeout
                (_ResponseData.IndexOf("\r501") != -1))     //General error
            {
                bEndOfPacket = true;
            }

            if (!bEndOfPacket)
            {
                //Step through each query response. Check iff have either a 200, 300 OK, 400 OK or a .END
                // if we have don't find one we aren't at end of packet
                int nPos = 0;
                // nPos carries forward, so N queries need N markers at increasing positions.
                for (int i = 0; i < _Query.Count; ++i )
                {
                    if (!CheckForSuccessCode(ref nPos))
                    {
                        return false;
                    }
                }
                if (_Query.Count == 0)
                {
                    if (!CheckForSuccessCode(ref nPos))
                    {
                        return false;
                    }
                }
            }

            if (_ResponseData[_ResponseData.Length-1] == '\r')
            {
                return true;
            }

            return false;
        }

        private bool CheckForSuccessCode(ref int nPos)
        {
            // The first code type present anywhere after nPos wins, in the order 200, 300, 400,
            // then .END, even if another marker lies closer.
            if (_ResponseData.IndexOf("200 OK\r", nPos + 1) != -1)
            {
                //Found success code
                nPos = _ResponseData.IndexOf("200 OK\r", nPos + 1);
            }
            else if (_ResponseData.IndexOf("300 OK\r", nPos + 1) != -1)
            {
                //Found success code
                nPos = _ResponseData.IndexOf("300 OK\r", nPos + 1);
            }
            else if (_ResponseData.IndexOf("400 OK\r", nPos + 1) != -1)
            {
                //Found success code
                nPos = _ResponseData.IndexOf("400 OK\r", nPos + 1);
            }
            else
            {
                nPos = _ResponseData.IndexOf(".END", nPos + 1);
                if (nPos == -1)
                {
                    return false;
                }
            }

            return true;
        }

        private void CheckForFailCodes(string strResponse, QueryData data)
        {
            // The codes are matched anywhere in the text, not only at a line start; a hit throws
            // through CopySocketErrorMsg.
            if ((strResponse.IndexOf("106") != -1) || //No result
                (strResponse.IndexOf("107") != -1) || //Mutliple instances
                (strResponse.IndexOf("108") != -1) || //Multiple instances
                (strResponse.IndexOf("109") != -1) || //Permission Violation
                (strResponse.IndexOf("501") != -1))   //General error
            {
                CopySocketErrorMsg(strResponse, data);
            }
        }

        private void CopySocketErrorMsg(string strResponse, QueryData data)
        {
            // The first line of the response becomes the error text; once a carriage return exists
            // this method always ends by throwing CommException.
            int pos = strResponse.IndexOf("\r");
            if (pos == -1)
            {//no error message ?
                return;
            }

            string errMsg = strResponse.Substring(0, pos);

            if (data != null)
            {
                data.Error = errMsg;
            }

            if (StatusUpateProc != null)
            {
                StatusUpateProc(errMsg);
            }

            throw new CommException(data, errMsg);
        }    

        #region BatchProcess

        private void SaveToFile(string strQuery)
        {
            BatchFile batchFile = new BatchFile(BatchFile.BatchType.Inventory);

            batchFile.AddToBatch(strQuery);
        }

        private string ReadFromFile()
        {
            return "";
        }

        #endregion

        /// <summary>
        /// Carries the failed QueryData, or null for errors not tied to one query, such as a 103
        /// among the header replies or a connection closed early.
        /// </summary>
        internal class CommException : System.Exception
        {
            public CommException(QueryData data, string msg) :
                base(msg)
            {
                CommData = data;
            }

            public QueryData CommData { get; set; }
        }
    }
}
