// Stand-in for the store's inventory server, which can't be had here. It answers the
// inventory client (Communication) over TCP on 127.0.0.1, one client after another, from
// a dsServerData XML file that it holds in memory (updates last for its run only).
// QUERY and UPD texts are "<Table> <DataTable.Select filter>"; an UPD adds "Column=Value" lines.
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Inventory;

namespace InventoryServer
{
    class Program
    {
        static dsServerData _data = new dsServerData();

        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: InventoryServer.exe <port> <data.xml> <user> <password>");
                return 2;
            }

            _data.ReadXml(args[1]);

            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + args[0]);

            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Serve(client.GetStream(), args[2], args[3]);
                    }
                    catch (IOException)
                    {
                        //The client hung up.
                    }
                }
            }
        }

        static void Serve(Stream stream, string user, string password)
        {
            string givenUser = null;
            string packet = null;
            StringBuilder text = new StringBuilder();
            string line;

            while ((line = ReadLine(stream)) != null)
            {
                if (packet != null)
                {
                    if (line == ".END")
                    {
                        Write(stream, Answer(packet, text.ToString()));
                        packet = null;
                    }
                    else
                    {
                        text.Append(text.Length == 0 ? "" : "\r").Append(line);
                    }
                }
                else if (line == ".QUERY" || line == ".UPD")
                {
                    packet = line.Substring(1);
                    text.Length = 0;
                }
                else if (line.StartsWith(".USER "))
                {
                    givenUser = line.Substring(".USER ".Length);
                    Write(stream, "100 OK");
                }
                else if (line.StartsWith(".PASS ") && (givenUser != user || line.Substring(".PASS ".Length) != password))
                {
                    Write(stream, "103 Invalid user or password");
                    //Answer nothing more; the client hangs up.
                    while (ReadLine(stream) != null)
                    {
                    }
                }
                else if (line == ".CONNECT" || line.StartsWith(".PASS ") || line.StartsWith(".APP "))
                {
                    Write(stream, "100 OK");
                }
                else
                {
                    Write(stream, "501 Unknown command " + line);
                }
            }
        }

        static string Answer(string packet, string text)
        {
            try
            {
                string[] lines = text.Split('\r');
                int nPos = lines[0].IndexOf(' ');
                DataTable table = nPos == -1 ? null : _data.Tables[lines[0].Substring(0, nPos)];
                if (table == null)
                {
                    return "501 No table in " + lines[0];
                }

                DataRow[] rows = table.Select(lines[0].Substring(nPos + 1));
                if (packet == "QUERY")
                {
                    return Query(rows, lines[0]);
                }

                return Update(table, rows, lines);
            }
            catch (Exception e)
            {
                return "501 " + e.Message;
            }
        }

        //The matching rows and the rows that the relations tie to them, as dsServerData XML.
        static string Query(DataRow[] rows, string what)
        {
            if (rows.Length == 0)
            {
                return "106 No result for " + what;
            }

            dsServerData answer = new dsServerData();
            answer.EnforceConstraints = false;
            answer.Merge(rows);
            foreach (DataRow row in rows)
            {
                foreach (DataRelation relation in row.Table.ParentRelations)
                {
                    answer.Merge(row.GetParentRows(relation));
                }
                foreach (DataRelation relation in row.Table.ChildRelations)
                {
                    answer.Merge(row.GetChildRows(relation));
                }
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.NewLineHandling = NewLineHandling.Entitize;
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, settings))
            {
                answer.WriteXml(writer);
            }

            return "500 OK\r" + xml + ".END";
        }

        static string Update(DataTable table, DataRow[] rows, string[] lines)
        {
            if (rows.Length == 0)
            {
                return "201 No row for " + lines[0];
            }

            for (int i = 1; i < lines.Length; i++)
            {
                int nPos = lines[i].IndexOf('=');
                if (nPos == -1 || !table.Columns.Contains(lines[i].Substring(0, nPos)))
                {
                    return "201 No column for " + lines[i];
                }
            }

            for (int i = 1; i < lines.Length; i++)
            {
                int nPos = lines[i].IndexOf('=');
                foreach (DataRow row in rows)
                {
                    row[lines[i].Substring(0, nPos)] = lines[i].Substring(nPos + 1);
                }
            }

            return "200 OK";
        }

        //Lines end in a bare \r; null when the client has hung up.
        static string ReadLine(Stream stream)
        {
            MemoryStream line = new MemoryStream();
            int val;
            while ((val = stream.ReadByte()) != '\r')
            {
                if (val == -1)
                {
                    return null;
                }
                line.WriteByte((byte)val);
            }

            return Encoding.UTF8.GetString(line.ToArray());
        }

        static void Write(Stream stream, string answer)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(answer + "\r");
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
