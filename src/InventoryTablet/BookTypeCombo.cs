/*
 * Combo box listing one BookTypeComboData wrapper per Item row, exposing the selection as the
 * underlying ItemRow instead of the wrapper.
 */
using System.Windows.Forms;

namespace Inventory
{
    internal class BookTypeCombo: ComboBox
    {
        public dsServerData.ItemRow SelectedRow
        {
	        get
	        {
                if (this.SelectedItem == null)
                {
                    return null;
                }

                return ((BookTypeComboData)this.SelectedItem).Item;
	        } 
	        set
	        {
                foreach (BookTypeComboData cbd in this.Items)
                {
                    // Rows are compared by reference, so only a row from the dataset passed to
                    // Init matches; with no match the selection stays as it was.
                    if (cbd.Item == value)
                    {
                        this.SelectedItem = cbd;
                    }
                }
	        }
        }

        public void Init(dsServerData Data)
        {
            Items.Clear();
            foreach (dsServerData.ItemRow row in Data.Item)
            {
                Items.Add(new BookTypeComboData(row));
            }
        }
    }
}
