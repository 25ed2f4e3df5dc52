using System.Collections.Generic;
using Inventory;
using Xunit;

namespace Inventory.Tests
{
    public class LookupTests
    {
        //The stand-in's made-up store, loaded straight from its data file.
        internal static dsServerData Load()
        {
            dsServerData data = new dsServerData();
            data.ReadXml("inventory.xml");
            return data;
        }

        static Dictionary<string, string> Fill(LookupBase lookup, dsServerData data, int nIdx)
        {
            lookup.Fill(data, nIdx);
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (LookupBase.LookupData item in lookup.DataList)
            {
                values.Add(item.Desc, item.Data);
            }
            return values;
        }

        [Fact]
        public void ItemListsShowTheBookOrMerchandiseWithItsDcc()
        {
            dsServerData data = Load();

            Dictionary<string, string> book = Fill(new LookupItemBook(), data, 0);
            Assert.Equal("Principles of Accounting", book["Title"]);
            Assert.Equal("9781234567897", book["ISBN"]);
            Assert.Equal("1001", book["SKU"]);
            Assert.Equal("21-00-45", book["DCC"]);
            Assert.Equal("1", book["#/Pkg"]);

            // Row 3 is the general merchandise item, so the GM lookup is filled from that row.
            Dictionary<string, string> gm = Fill(new LookupItemGM(), data, 3);
            Assert.Equal("Coffee mug, school logo", gm["Desc"]);
            Assert.Equal("MUG-100", gm["Cat #"]);
            Assert.Equal("50-03-10", gm["DCC"]);
            Assert.Equal("6", gm["#/Pkg"]);
        }

        [Fact]
        public void InventoryListsShowFlagsAsYesOrNo()
        {
            dsServerData data = Load();
            // The flags are set by column name on the loaded rows. Only "1" should show Yes, while
            // "0", an unknown "x" and an empty value should all show No.
            data.Inventory[0]["WantListFlag"] = "1";
            data.Inventory[0]["BuybackListFlag"] = "0";
            data.Inventory[0]["DiscontinueFlag"] = "x";
            data.Inventory[3]["PosUpdateFlag"] = "1";
            data.Inventory[3]["ListPriceItem"] = "0";
            data.Inventory[3]["DiscontinueFlag"] = "";

            Dictionary<string, string> book = Fill(new LookupInvBook(), data, 0);
            Assert.Equal("Yes", book["Want List"]);
            Assert.Equal("No", book["Buyback List"]);
            Assert.Equal("No", book["Discontinue"]);
            // On Hand comes from the file's data, untouched by the flag edits.
            Assert.Equal("5", book["On Hand"]);

            Dictionary<string, string> gm = Fill(new LookupInvGM(), data, 3);
            Assert.Equal("Yes", gm["POS Update"]);
            Assert.Equal("No", gm["List Price"]);
            Assert.Equal("No", gm["Discontinue"]);
            Assert.Equal("48", gm["Max Stock"]);
        }
    }
}
