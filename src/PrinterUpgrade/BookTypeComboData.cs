/*
 * Wraps an Item row for BookTypeCombo; ToString supplies the list text, using the textbook type's
 * description for textbook rows and the subsystem's description for all other rows.
 */
using System.Windows.Forms;

namespace Inventory
{
    class BookTypeComboData
    {
        dsServerData.ItemRow _rowItem;

        public BookTypeComboData(dsServerData.ItemRow rowItem)
        {
            _rowItem = rowItem;
        }

        public dsServerData.ItemRow Item
        {
            get { return _rowItem; }
        }

        public override string ToString()
        {
            if (_rowItem.SubSystem == (int)Global.Subsystem.Textbook)
            {
                return EnumDesc.GetDescription((Global.TextbookType)_rowItem.BookType);
            }

            return EnumDesc.GetDescription((Global.Subsystem)_rowItem.SubSystem);
        }
    }
}
