/*
 * Builds the label/value list for one book item: core fields come from row nIdx of the Item table
 * and book fields from that item's first Item_Book child row, interleaved in display order.
 */
using System;

namespace Inventory
{
    class LookupItemBook : LookupBase
    {
        public override void Fill ( dsServerData data, int nIdx )
        {
            base.Fill ( data, nIdx );

            dsServerData.ItemRow oItem = data.Item[nIdx];
            // Only the first child row is used; an item with no Item_Book rows makes the [0] index
            // throw.
            dsServerData.Item_BookRow oBook = oItem.GetItem_BookRows () [0];

            DataList.Add ( new LookupData ( "Title", oBook.Title ) );
            DataList.Add ( new LookupData ( "ISBN", oBook.ISBN ) );
            DataList.Add ( new LookupData ( "Vendor", oItem.Vendor ) );
            DataList.Add ( new LookupData ( "Author", oBook.Author ) );
            DataList.Add ( new LookupData ( "Imprint", oBook.Imprint ) );
            DataList.Add ( new LookupData ( "SKU", oItem.SKU.ToString () ) );
            DataList.Add ( new LookupData ( "XREF", oItem.XREF ) );
            // The DCC code is shown dashed after its second and fourth characters, e.g. "123456"
            // as "12-34-56".
            DataList.Add ( new LookupData ( "DCC", GetDCC ( oItem.DCC ) ) );
            DataList.Add ( new LookupData ( "Wgt", oItem.Weight ) );
            DataList.Add ( new LookupData ( "Ed", oBook.Edition ) );
            DataList.Add ( new LookupData ( "Binding", oBook.Binding ) );
            DataList.Add ( new LookupData ( "Copyright", oBook.Copyright ) );
            DataList.Add ( new LookupData ( "Pkg Type", oBook.PackageType ) );
            DataList.Add ( new LookupData ( "#/Pkg", oBook.UnitsPerPackage.ToString () ) );
            DataList.Add ( new LookupData ( "Created", oItem.CreateDate ) );
            DataList.Add ( new LookupData ( "Comment", oItem.Comment ) );
            return;
        }
    }
}
