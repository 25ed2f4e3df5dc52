/*
 * Builds the label/value list for one book row of the Inventory table, picked by nIdx, in the
 * fixed order the display shows. Numbers are turned to text, flag columns pass through
 * GetYesNoValue, and the other columns are copied as stored. Unlike the GM lookup it includes
 * want-list and buyback-list flags and omits stock limits and order quantities.
 */
using System;
using System.Collections.Generic;

namespace Inventory
{
    class LookupInvBook : LookupBase
    {
        public override void Fill ( dsServerData data, int nIdx )
        {
            // Must run first: it gives a fresh empty DataList that the Adds below append to.
            base.Fill ( data, nIdx );

            // nIdx indexes the Inventory table directly; an index outside it throws rather than
            // yielding an empty list.
            dsServerData.InventoryRow row = data.Inventory[nIdx];

            DataList.Add ( new LookupData ( "SKU", row.SKU.ToString () ) );
            DataList.Add ( new LookupData ( "On Hand", row.StockOnHand.ToString () ) );
            DataList.Add ( new LookupData ( "Retail", row.Retail ) );
            DataList.Add ( new LookupData ( "Cost", row.Cost ) );
            DataList.Add ( new LookupData ( "Tax Type", row.TaxType ) );
            DataList.Add ( new LookupData ( "Tag Type", row.TagType ) );
            DataList.Add ( new LookupData ( "Discount", row.DiscountCode ) );
            DataList.Add ( new LookupData ( "Want List", GetYesNoValue ( row.WantListFlag ) ) );
            DataList.Add ( new LookupData ( "Buyback List", GetYesNoValue ( row.BuybackListFlag ) ) );
            DataList.Add ( new LookupData ( "Discontinue", GetYesNoValue ( row.DiscontinueFlag ) ) );
            DataList.Add ( new LookupData ( "Reserved", row.ReserveQty.ToString () ) );
            DataList.Add ( new LookupData ( "Last Sale", row.LastSaleDate ) );
            DataList.Add ( new LookupData ( "Last Invt", row.LastInvDate ) );
            DataList.Add ( new LookupData ( "POS Update", GetYesNoValue ( row.PosUpdateFlag ) ) );
            DataList.Add ( new LookupData ( "List Price", GetYesNoValue ( row.ListPriceItem ) ) );
            DataList.Add ( new LookupData ( "Exp Cost", row.ExpectedCost ) );
            DataList.Add ( new LookupData ( "Acct Cost", row.AcctCost ) );
            DataList.Add ( new LookupData ( "Avg Cost", row.WtAvgCost ) );
            DataList.Add ( new LookupData ( "Last Inv", row.LastInvValue ) );
            DataList.Add ( new LookupData ( "On Order", row.OnOrderQty.ToString () ) );
            DataList.Add ( new LookupData ( "Shelf Loc", row.ShelfLocation ) );
            return;
        }
    }
}
