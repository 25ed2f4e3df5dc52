using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Inventory;
using Xunit;

namespace Inventory.Tests
{
    //Each test talks to its own stand-in inventory server on a free loopback port.
    public class CommunicationTests : IDisposable
    {
        Process _server;
        int _port;
        BatchFile _batch = new BatchFile(BatchFile.BatchType.Inventory);

        public CommunicationTests()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // the server can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            _port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            ProcessStartInfo info = new ProcessStartInfo("mono", "InventoryServer.exe " + _port + " inventory.xml clerk secret");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            _server = Process.Start(info);
            // The server prints one line once it is listening, so this read blocks until it
            // accepts connections; without it a test could connect too early.
            _server.StandardOutput.ReadLine();
            // Each test starts with no leftover saved batches, which the line-count asserts rely
            // on.
            _batch.DeleteFile();
        }

        public void Dispose()
        {
            // A test may already have killed the server, so Kill is only called on a running
            // process.
            if (!_server.HasExited)
            {
                _server.Kill();
            }
            _batch.DeleteFile();
        }

        /// <summary>
        /// Builds a client for this test's server as user clerk; the password is a parameter so
        /// that the login failure can be tested.
        /// </summary>
        Communication Connect(string password)
        {
            Communication comm = new Communication();
            comm.Server = "127.0.0.1";
            comm.Port = _port;
            comm.User = "clerk";
            comm.Password = password;
            return comm;
        }

        static void Queue(Communication comm, QueryBase.ePacketType type, string query)
        {
            // Clearing first means each send carries just the packet given here, even when the
            // client is reused.
            comm.ClearQueryList();
            comm.AddToQueryList(new QueryBase(type, query));
        }

        static dsServerData Send(Communication comm, QueryBase.ePacketType type, string query)
        {
            Queue(comm, type, query);
            comm.SendQuery();
            return comm.GetData();
        }

        [Fact]
        public void QueryOfAnIsbnFillsItsItemsAndBooks()
        {
            Communication comm = Connect("secret");
            List<string> status = new List<string>();
            comm.StatusUpateProc += status.Add;

            dsServerData data = Send(comm, QueryBase.ePacketType.QUERY, "Item_Book ISBN = '9781234567897'");

            // Exactly these two statuses are expected, so a successful query must add none after
            // Connected.
            Assert.Equal(new string[] { "Connecting", "Connected" }, status);
            Assert.Equal(2, data.Item.Rows.Count);
            Assert.Equal(1002, data.Item[1].SKU);
            Assert.Equal("Principles of Accounting", data.Item[1].GetItem_BookRows()[0].Title);
        }

        [Fact]
        public void QueryOfInventoryFillsLookupInvGM()
        {
            LookupInvGM lookup = new LookupInvGM();

            lookup.Fill(Send(Connect("secret"), QueryBase.ePacketType.QUERY, "Inventory SKU = 2001"), 0);

            Assert.Equal("24", lookup.DataList[1].Data);
            Assert.Equal("GM-3", lookup.DataList[lookup.DataList.Count - 1].Data);
        }

        [Fact]
        public void UpdateIsSeenByALaterQueryIntoTheSameData()
        {
            Communication comm = Connect("secret");
            // The first query loads SKU 1001 into the client's data before it is changed.
            Send(comm, QueryBase.ePacketType.QUERY, "Inventory SKU = 1001");

            // UPD text is the table and filter, then one Column=Value line per change, with the
            // lines separated by \r.
            Send(comm, QueryBase.ePacketType.UPD, "Inventory SKU = 1001\rStockOnHand=12");
            dsServerData data = Send(comm, QueryBase.ePacketType.QUERY, "Inventory SKU = 1001");

            // One row, so the repeated query must not leave a second copy of SKU 1001 beside the
            // first.
            Assert.Equal(1, data.Inventory.Rows.Count);
            Assert.Equal(12, data.Inventory[0].StockOnHand);
        }

        [Fact]
        public void SavedBatchIsSentLater()
        {
            Communication comm = Connect("secret");
            Queue(comm, QueryBase.ePacketType.UPD, "Inventory SKU = 1001\rStockOnHand=7");
            // Two saves of one packet each are expected to give two lines in the batch file.
            comm.SaveBatch();
            Queue(comm, QueryBase.ePacketType.UPD, "Inventory SKU = 2001\rStockOnHand=30");
            comm.SaveBatch();
            Assert.Equal(2, _batch.GetLineCount());
            // The batch file sits in LocalApplicationData, in a folder named after the entry
            // assembly's company with spaces turned into underscores.
            AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute));
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                company.Company.Replace(' ', '_'), "InvBatchFile.txt")));

            // A fresh client sends the saved file, so the batch must not depend on the client that
            // saved it; once sent, the file is emptied.
            Connect("secret").SendBatch();

            Assert.Equal(0, _batch.GetLineCount());
            dsServerData data = Send(comm, QueryBase.ePacketType.QUERY, "Inventory SKU IN (1001, 2001)");
            // Indexes 0 and 1 expect the rows to come back in the order 1001, then 2001.
            Assert.Equal(7, data.Inventory[0].StockOnHand);
            Assert.Equal(30, data.Inventory[1].StockOnHand);
        }

        [Fact]
        public void BatchEntryThatFailsToSendIsKept()
        {
            Communication comm = Connect("secret");
            Queue(comm, QueryBase.ePacketType.UPD, "Inventory SKU = 1001\rStockOnHand=7");
            comm.SaveBatch();
            // WaitForExit makes sure the port is closed before the send, so the connection is
            // refused.
            _server.Kill();
            _server.WaitForExit();

            // The failed send must raise the socket error and leave the entry in the file for a
            // later try.
            Assert.Throws<SocketException>(() => comm.SendBatch());
            Assert.Equal(1, _batch.GetLineCount());
        }

        [Fact]
        public void ServerHangingUpBeforeTheAnswerThrows()
        {
            // A bare listener plays a server that answers the first packet with 100 OK and then
            // closes the connection.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Communication comm = Connect("secret");
            comm.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Queue(comm, QueryBase.ePacketType.QUERY, "Item SKU = 1001");
            // SendQuery runs on another task so that this thread can act as the server.
            Task send = Task.Run(() => comm.SendQuery());

            using (TcpClient client = listener.AcceptTcpClient())
            {
                // One read takes whatever the client has sent so far; its content is not checked.
                client.GetStream().Read(new byte[4096], 0, 4096);
                // 7 is the byte length of "100 OK\r".
                client.GetStream().Write(Encoding.UTF8.GetBytes("100 OK\r"), 0, 7);
            }
            listener.Stop();

            // WaitAny returns 0 only when the send ends within ten seconds, so the client must not
            // wait forever after the hang-up.
            Assert.Equal(0, Task.WaitAny(new Task[] { send }, 10000));
            // The task's exception is an AggregateException, and the CommException is its inner
            // exception.
            Assert.IsType<Communication.CommException>(send.Exception.InnerException);
        }

        [Theory]
        [InlineData("bad", "QUERY", "Item SKU = 1001", "103 Invalid user or password")]
        [InlineData("secret", "QUERY", "Item_Book ISBN = '0'", "106 No result for Item_Book ISBN = '0'")]
        [InlineData("secret", "UPD", "Inventory SKU = 9\rStockOnHand=1", "201 No row for Inventory SKU = 9")]
        public void ServerErrorsThrowWithTheServersLine(string password, string type, string query, string line)
        {
            Communication comm = Connect(password);
            List<string> status = new List<string>();
            comm.StatusUpateProc += status.Add;
            // InlineData keeps the packet type as text, so it is parsed into the enum here.
            Queue(comm, (QueryBase.ePacketType)Enum.Parse(typeof(QueryBase.ePacketType), type), query);

            Communication.CommException e = Assert.Throws<Communication.CommException>(() => comm.SendQuery());

            Assert.Equal(line, e.Message);
            Assert.Equal(line, status[status.Count - 1]);
            // For the two data errors the exception carries CommData whose Error is the server
            // line; for the login failure there is either no CommData or no Error.
            Assert.Equal(password == "secret" ? line : null, e.CommData == null ? null : e.CommData.Error);
        }
    }
}
