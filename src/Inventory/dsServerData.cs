/*
 * Builds a hand-made typed DataSet that holds server answers in four tables. Each table is keyed
 * on an int SKU. Item is the parent of Item_Book and Item_GM through two relations on SKU, and
 * Inventory stands alone. Every table overrides row creation, so rows come out as typed row
 * classes whose properties cast column values. Item's static helpers walk the relations to pull a
 * book's or merchandise's fields.
 */
using System;
using System.Collections;
using System.Data;

namespace Inventory
{
    /// <summary>
    /// The data set that the inventory server's answers fill: items, their book or
    /// general merchandise rows (related on SKU) and their inventory.
    /// </summary>
    public class dsServerData : DataSet
    {
        /// <summary>
        /// Tables must be added before the relations, because the Item and child accessors look
        /// tables up by name. Relations.Add with columns also creates constraints, so a book or
        /// merchandise row needs an Item row with the same SKU while constraints are enforced.
        /// </summary>
        public dsServerData ()
        {
            DataSetName = "dsServerData";
            Tables.Add ( new ItemDataTable () );
            Tables.Add ( new Item_BookDataTable () );
            Tables.Add ( new Item_GMDataTable () );
            Tables.Add ( new InventoryDataTable () );
            Relations.Add ( "Item_Item_Book", Item.Columns["SKU"], Item_Book.Columns["SKU"] );
            Relations.Add ( "Item_Item_GM", Item.Columns["SKU"], Item_GM.Columns["SKU"] );
            return;
        }

        /// <summary>
        /// Each accessor casts the table found under the name its constructor passes to DataTable,
        /// so these names must stay in step.
        /// </summary>
        public ItemDataTable Item
        {
            get { return (ItemDataTable)Tables["Item"]; }
        }

        public Item_BookDataTable Item_Book
        {
            get { return (Item_BookDataTable)Tables["Item_Book"]; }
        }

        public Item_GMDataTable Item_GM
        {
            get { return (Item_GMDataTable)Tables["Item_GM"]; }
        }

        public InventoryDataTable Inventory
        {
            get { return (InventoryDataTable)Tables["Inventory"]; }
        }

        /// <summary>
        /// Adds the SKU key, then the int columns, then the string columns.
        /// </summary>
        static void AddColumns ( DataTable table, string[] intColumns, params string[] stringColumns )
        {
            // SKU comes first and is the primary key. A duplicate SKU is rejected when rows are
            // added, and Merge matches incoming rows on it, so a row whose SKU is already held
            // updates the existing row instead of adding a second.
            table.Columns.Add ( "SKU", typeof ( int ) );
            table.PrimaryKey = new DataColumn[] { table.Columns["SKU"] };

            // Column order is SKU, then the int names, then the string names; Item gets SKU,
            // SubSystem, BookType, Vendor and so on.
            foreach ( string name in intColumns ) {
                table.Columns.Add ( name, typeof ( int ) );
                }

            foreach ( string name in stringColumns ) {
                table.Columns.Add ( name, typeof ( string ) );
                }

            return;
        }

        public class ItemDataTable : DataTable
        {
            public ItemDataTable () : base ( "Item" )
            {
                AddColumns ( this, new string[] { "SubSystem", "BookType" },
                             "Vendor", "XREF", "DCC", "Weight", "CreateDate", "Comment" );
                return;
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table an ItemRow.
            /// </summary>
            public ItemRow this[int index]
            {
                get { return (ItemRow)Rows[index]; }
            }

            /// <summary>
            /// This lets foreach run over the table directly; elements come out typed as object but
            /// are ItemRow instances.
            /// </summary>
            public IEnumerator GetEnumerator ()
            {
                return Rows.GetEnumerator ();
            }

            /// <summary>
            /// GetRowType also sets the element type of arrays the table builds, such as
            /// GetChildRows results.
            /// </summary>
            protected override Type GetRowType ()
            {
                return typeof ( ItemRow );
            }

            /// <summary>
            /// Every new row, whether created by NewRow or by loading data, is built here as the
            /// typed class.
            /// </summary>
            protected override DataRow NewRowFromBuilder ( DataRowBuilder builder )
            {
                return new ItemRow ( builder );
            }

            /// <summary>
            /// The ISBN of the item's book, else the catalog number of its merchandise.
            /// </summary>
            public static string GetCatIsbn ( ItemRow row )
            {
                // Only the first child is used, and a book wins over merchandise. An item with a
                // book row gives its ISBN, one with only a merchandise row gives its catalog
                // number, and one with neither gives "".
                foreach ( Item_BookRow book in row.GetItem_BookRows () ) {
                    return book.ISBN;
                    }

                foreach ( Item_GMRow gm in row.GetItem_GMRows () ) {
                    return gm.CatalogNumber;
                    }

                return "";
            }

            /// <summary>
            /// The title of the item's book, else the description of its merchandise.
            /// </summary>
            public static string GetTitleDesc ( ItemRow row )
            {
                // Same order as GetCatIsbn: a book's title first, then merchandise description,
                // else "".
                foreach ( Item_BookRow book in row.GetItem_BookRows () ) {
                    return book.Title;
                    }

                foreach ( Item_GMRow gm in row.GetItem_GMRows () ) {
                    return gm.Desc;
                    }

                return "";
            }
        }

        public class ItemRow : DataRow
        {
            internal ItemRow ( DataRowBuilder builder ) : base ( builder )
            {
                return;
            }

            /// <summary>
            /// Each property casts the stored value directly, so a DBNull column makes the cast
            /// throw InvalidCastException.
            /// </summary>
            public int SKU { get { return (int)this["SKU"]; } }
            public int SubSystem { get { return (int)this["SubSystem"]; } }
            public int BookType { get { return (int)this["BookType"]; } }
            public string Vendor { get { return (string)this["Vendor"]; } }
            public string XREF { get { return (string)this["XREF"]; } }
            public string DCC { get { return (string)this["DCC"]; } }
            public string Weight { get { return (string)this["Weight"]; } }
            public string CreateDate { get { return (string)this["CreateDate"]; } }
            public string Comment { get { return (string)this["Comment"]; } }

            public Item_BookRow[] GetItem_BookRows ()
            {
                // The array cast succeeds because GetChildRows builds its array with the child
                // table's row type, Item_BookRow.
                return (Item_BookRow[])GetChildRows ( "Item_Item_Book" );
            }

            public Item_GMRow[] GetItem_GMRows ()
            {
                return (Item_GMRow[])GetChildRows ( "Item_Item_GM" );
            }
        }

        public class Item_BookDataTable : DataTable
        {
            public Item_BookDataTable () : base ( "Item_Book" )
            {
                // UnitsPerPackage is the only int besides SKU; ISBN and the rest are strings.
                AddColumns ( this, new string[] { "UnitsPerPackage" }, "ISBN", "Title", "Author", "Imprint",
                             "Edition", "Binding", "Copyright", "PackageType" );
                return;
            }

            protected override Type GetRowType ()
            {
                return typeof ( Item_BookRow );
            }

            protected override DataRow NewRowFromBuilder ( DataRowBuilder builder )
            {
                return new Item_BookRow ( builder );
            }
        }

        public class Item_BookRow : DataRow
        {
            internal Item_BookRow ( DataRowBuilder builder ) : base ( builder )
            {
                return;
            }

            public int UnitsPerPackage { get { return (int)this["UnitsPerPackage"]; } }
            public string ISBN { get { return (string)this["ISBN"]; } }
            public string Title { get { return (string)this["Title"]; } }
            public string Author { get { return (string)this["Author"]; } }
            public string Imprint { get { return (string)this["Imprint"]; } }
            public string Edition { get { return (string)this["Edition"]; } }
            public string Binding { get { return (string)this["Binding"]; } }
            public string Copyright { get { return (string)this["Copyright"]; } }
            public string PackageType { get { return (string)this["PackageType"]; } }
        }

        public class Item_GMDataTable : DataTable
        {
            public Item_GMDataTable () : base ( "Item_GM" )
            {
                // Same layout as Item_Book, with catalog number, description and physical
                // attributes in place of the book fields.
                AddColumns ( this, new string[] { "UnitsPerPackage" }, "CatalogNumber", "Desc", "Mfg", "Type",
                             "Color", "Size", "PackageType" );
                return;
            }

            protected override Type GetRowType ()
            {
                return typeof ( Item_GMRow );
            }

            protected override DataRow NewRowFromBuilder ( DataRowBuilder builder )
            {
                return new Item_GMRow ( builder );
            }
        }

        public class Item_GMRow : DataRow
        {
            internal Item_GMRow ( DataRowBuilder builder ) : base ( builder )
            {
                return;
            }

            public int UnitsPerPackage { get { return (int)this["UnitsPerPackage"]; } }
            public string CatalogNumber { get { return (string)this["CatalogNumber"]; } }
            public string Desc { get { return (string)this["Desc"]; } }
            public string Mfg { get { return (string)this["Mfg"]; } }
            public string Type { get { return (string)this["Type"]; } }
            public string Color { get { return (string)this["Color"]; } }
            public string Size { get { return (string)this["Size"]; } }
            public string PackageType { get { return (string)this["PackageType"]; } }
        }

        public class InventoryDataTable : DataTable
        {
            public InventoryDataTable () : base ( "Inventory" )
            {
                // Seven quantity columns are ints, while prices, costs, flags and dates are stored
                // as strings.
                AddColumns ( this, new string[] { "StockOnHand", "ReserveQty", "OnOrderQty", "MaxStock", "MinStock",
                                                  "AutoOrderQty", "MinOrderQty" },
                             "Retail", "Cost", "TaxType", "TagType", "DiscountCode", "WantListFlag",
                             "BuybackListFlag", "DiscontinueFlag", "LastSaleDate", "LastInvDate", "PosUpdateFlag",
                             "ListPriceItem", "ExpectedCost", "AcctCost", "WtAvgCost", "LastInvValue", "ShelfLocation" );
                return;
            }

            /// <summary>
            /// Inventory has no relation to Item, so its rows load without a matching Item row.
            /// </summary>
            public InventoryRow this[int index]
            {
                get { return (InventoryRow)Rows[index]; }
            }

            protected override Type GetRowType ()
            {
                return typeof ( InventoryRow );
            }

            protected override DataRow NewRowFromBuilder ( DataRowBuilder builder )
            {
                return new InventoryRow ( builder );
            }
        }

        public class InventoryRow : DataRow
        {
            internal InventoryRow ( DataRowBuilder builder ) : base ( builder )
            {
                return;
            }

            /// <summary>
            /// Like ItemRow, these casts throw on DBNull.
            /// </summary>
            public int SKU { get { return (int)this["SKU"]; } }
            public int StockOnHand { get { return (int)this["StockOnHand"]; } }
            public int ReserveQty { get { return (int)this["ReserveQty"]; } }
            public int OnOrderQty { get { return (int)this["OnOrderQty"]; } }
            public int MaxStock { get { return (int)this["MaxStock"]; } }
            public int MinStock { get { return (int)this["MinStock"]; } }
            public int AutoOrderQty { get { return (int)this["AutoOrderQty"]; } }
            public int MinOrderQty { get { return (int)this["MinOrderQty"]; } }
            public string Retail { get { return (string)this["Retail"]; } }
            public string Cost { get { return (string)this["Cost"]; } }
            public string TaxType { get { return (string)this["TaxType"]; } }
            public string TagType { get { return (string)this["TagType"]; } }
            public string DiscountCode { get { return (string)this["DiscountCode"]; } }
            public string WantListFlag { get { return (string)this["WantListFlag"]; } }
            public string BuybackListFlag { get { return (string)this["BuybackListFlag"]; } }
            public string DiscontinueFlag { get { return (string)this["DiscontinueFlag"]; } }
            public string LastSaleDate { get { return (string)this["LastSaleDate"]; } }
            public string LastInvDate { get { return (string)this["LastInvDate"]; } }
            public string PosUpdateFlag { get { return (string)this["PosUpdateFlag"]; } }
            public string ListPriceItem { get { return (string)this["ListPriceItem"]; } }
            public string ExpectedCost { get { return (string)this["ExpectedCost"]; } }
            public string AcctCost { get { return (string)this["AcctCost"]; } }
            public string WtAvgCost { get { return (string)this["WtAvgCost"]; } }
            public string LastInvValue { get { return (string)this["LastInvValue"]; } }
            public string ShelfLocation { get { return (string)this["ShelfLocation"]; } }
        }
    }
}
