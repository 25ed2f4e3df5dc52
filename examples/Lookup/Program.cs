/*
 * Looks up one item from the command line and prints its details and stock, optionally posting a
 * new stock count first. The item is first sought as a book by ISBN. A server error whose message
 * starts with "106" makes it retry as general merchandise by catalog number. When several items
 * match, a dialog picks one. The item's subsystem chooses the item and inventory printers. Exit
 * codes: 2 for usage, 1 for a cancelled pick or a server error, 0 on success.
 */
using System;
using System.Windows.Forms;
using Inventory;

namespace Lookup
{
    //Looks an item up on the inventory server, shows its details, can post a new
    //stock count through the offline batch, and shows its inventory.
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // The sixth argument is optional, so five are the minimum; too few prints usage and
            // returns 2 without contacting the server.
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: Lookup.exe <server> <port> <user> <password> <ISBN or catalog #> [new on hand]");
                return 2;
            }

            Communication comm = new Communication();
            comm.Server = args[0];
            comm.Port = int.Parse(args[1]);
            comm.User = args[2];
            comm.Password = args[3];
            // Status messages raised by the connection are echoed to the console as they arrive.
            comm.StatusUpateProc += Console.WriteLine;

            try
            {
                dsServerData data;
                try
                {
                    data = Query(comm, "Item_Book ISBN = '" + args[4] + "'");
                }
                catch (Communication.CommException e)
                {
                    // Any other CommException is rethrown to the outer handler, which prints it
                    // and returns 1.
                    if (!e.Message.StartsWith("106"))
                    {
                        throw;
                    }
                    data = Query(comm, "Item_GM CatalogNumber = '" + args[4] + "'");
                }

                int nIdx = 0;
                // With a single match, index 0 is used without showing the dialog.
                if (data.Item.Rows.Count > 1)
                {
                    formSelectItem form = new formSelectItem();
                    form.Data = data;
                    // Cancelling the pick returns 1 without printing anything.
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return 1;
                    }
                    nIdx = form.SelectedItem;
                }

                dsServerData.ItemRow item = data.Item[nIdx];
                // This one test picks both printers, the item one here and the inventory one
                // below.
                bool bGM = item.SubSystem == (int)Global.Subsystem.GM;
                Print(bGM ? (LookupBase)new LookupItemGM() : new LookupItemBook(), data, nIdx);

                if (args.Length > 5)
                {
                    // Starts a fresh list, as Query does, before adding the update packet.
                    comm.ClearQueryList();
                    // The packet is the table and key, a carriage return, then the field
                    // assignment; SKU 1234 with "7" gives "Inventory SKU = 1234\rStockOnHand=7".
                    comm.AddToQueryList(new QueryBase(QueryBase.ePacketType.UPD, "Inventory SKU = " + item.SKU + "\rStockOnHand=" + args[5]));
                    comm.SaveBatch();
                    // The count is read after the batch is saved and before it is sent.
                    Console.WriteLine("Updates waiting: " + new BatchFile(BatchFile.BatchType.Inventory).GetLineCount());
                    comm.SendBatch();
                }

                // The inventory is queried after the optional update, replacing the item data, and
                // its first row is printed.
                data = Query(comm, "Inventory SKU = " + item.SKU);
                Print(bGM ? (LookupBase)new LookupInvGM() : new LookupInvBook(), data, 0);
                return 0;
            }
            catch (Communication.CommException e)
            {
                Console.Error.WriteLine("Server: " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Each call replaces the query list with one QUERY packet, sends it, and returns the
        /// connection's data set.
        /// </summary>
        static dsServerData Query(Communication comm, string query)
        {
            comm.ClearQueryList();
            comm.AddToQueryList(new QueryBase(QueryBase.ePacketType.QUERY, query));
            comm.SendQuery();
            return comm.GetData();
        }

        /// <summary>
        /// The lookup fills its list from the chosen row, then each entry prints as "Desc: Data".
        /// </summary>
        static void Print(LookupBase lookup, dsServerData data, int nIdx)
        {
            lookup.Fill(data, nIdx);
            foreach (LookupBase.LookupData item in lookup.DataList)
            {
                Console.WriteLine(item.Desc + ": " + item.Data);
            }
        }
    }
}
