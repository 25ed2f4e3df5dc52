/*
 * Builds the label/value list for one general-merchandise item, mixing fields from row nIdx of the
 * Item table with those of its first Item_GM child row in display order.
 */
using System;

namespace Inventory
{
    class LookupItemGM : LookupBase
    {
        public override void Fill ( dsServerData data, int nIdx )
        {
            base.Fill ( data, nIdx );

            dsServerData.ItemRow oItem = data.Item[nIdx];

            // Takes only the first Item_GM child; an item without one throws here before any pair
            // is added.
            dsServerData.Item_GMRow oGM = oItem.GetItem_GMRows () [0];
            DataList.Add ( new LookupData ( "Desc", oGM.Desc ) );
            DataList.Add ( new LookupData ( "Cat #", oGM.CatalogNumber ) );
            DataList.Add ( new LookupData ( "Vendor", oItem.Vendor ) );
            DataList.Add ( new LookupData ( "Mfg", oGM.Mfg ) );
            DataList.Add ( new LookupData ( "SKU", oItem.SKU.ToString () ) );
            DataList.Add ( new LookupData ( "XREF", oItem.XREF ) );
            DataList.Add ( new LookupData ( "DCC", GetDCC ( oItem.DCC ) ) );
            DataList.Add ( new LookupData ( "Wgt", oItem.Weight ) );
            DataList.Add ( new LookupData ( "Type", oGM.Type ) );
            DataList.Add ( new LookupData ( "Color", oGM.Color ) );
            DataList.Add ( new LookupData ( "Size", oGM.Size ) );
            DataList.Add ( new LookupData ( "Pkg Type", oGM.PackageType ) );
            // UnitsPerPackage is converted with ToString, while the other columns are added as
            // stored strings.
            DataList.Add ( new LookupData ( "#/Pkg", oGM.UnitsPerPackage.ToString () ) );
            DataList.Add ( new LookupData ( "Created", oItem.CreateDate ) );
            DataList.Add ( new LookupData ( "Comment", oItem.Comment ) );
            return;
        }
    }
}
