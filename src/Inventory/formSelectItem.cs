/*
 * Dialog that lists every row of a dataset's Item table and lets the user pick one. The caller
 * sets Data before showing it; Load closes the form if none was set, otherwise fills the list, and
 * each selection change shows that row's SKU, type, catalog/ISBN and title. SelectedItem gives the
 * chosen row index after OK, or -1.
 */
using System;
using System.Windows.Forms;

namespace Inventory
{
    public partial class formSelectItem : Form
    {
        private dsServerData _data = null;
        /// <summary>
        /// Stays -1 unless OK is clicked, so Cancel or closing the dialog leaves -1.
        /// </summary>
        private int _nSelected = -1;
        
        public formSelectItem ()
        {
            InitializeComponent ();
            return;
        }

        public dsServerData Data
        {
            set { _data = value; }
        }

        public int SelectedItem
        {
            get { return _nSelected; }
        }

        private void formSelectItem_Load ( object sender, EventArgs e )
        {
            if ( _data == null ) {
                Close ();
                return;
                }

            FillList ();
            return;
        }

        private void lbxSelectItem_SelectedIndexChanged ( object sender, EventArgs e )
        {
            OnSelectionChange ();
            return;
        }

        private void OnSelectionChange ()
        {
            if ( lbxSelectItem.SelectedIndex == -1 ) {
                return;
                }

            // List positions match Item row positions because FillList adds one entry per row in
            // table order.
            dsServerData.ItemRow row = _data.Item[lbxSelectItem.SelectedIndex];

            lblSku.Text = row.SKU.ToString ();

            // Textbooks show New or Used from BookType; other subsystems show the subsystem label.
            if ( row.SubSystem == (int)Global.Subsystem.Textbook ) {
                // Text Book.
                lblBookType.Text = EnumDesc.GetDescription ( (Global.TextbookType)row.BookType );
                }
            else {
                // All other.
                lblBookType.Text = EnumDesc.GetDescription ( (Global.Subsystem)row.SubSystem );
                }

            lblIsbnVal.Text = GetCatIsbn(row);
            lblItemData.Text = GetTitleDesc(row);

            return;
        }

        private void FillList ()
        {
            foreach ( dsServerData.ItemRow row in _data.Item ) {
                lbxSelectItem.Items.Add ( String.Format( "{0,-25} {1}", GetCatIsbn(row), row.SKU) );
                }

            // Selecting index 0 raises SelectedIndexChanged, so the labels show the first row at
            // once; with no rows this assignment throws.
            lbxSelectItem.SelectedIndex = 0;
            return;
        }

        private string GetCatIsbn ( dsServerData.ItemRow row )
        {
            return dsServerData.ItemDataTable.GetCatIsbn ( row );
            }

        private string GetTitleDesc ( dsServerData.ItemRow row )
        {
            return dsServerData.ItemDataTable.GetTitleDesc ( row );
            }

        private void btnOk_Click ( object sender, EventArgs e )
        {
            _nSelected = lbxSelectItem.SelectedIndex;
            return;
        }
        
    }
}
