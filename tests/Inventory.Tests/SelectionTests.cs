using System.Windows.Forms;
using Inventory;
using Xunit;

namespace Inventory.Tests
{
    public class SelectionTests
    {
        [Fact]
        public void SelectItemShowsTheChosenItemAndOkReturnsIt()
        {
            dsServerData data = LookupTests.Load();
            formSelectItem form = new formSelectItem();
            form.Data = data;
            // Controls[name] finds only direct children by Name, so these lookups expect the
            // controls not to be nested inside containers.
            ListBox list = (ListBox)form.Controls["lbxSelectItem"];
            string[] gm = null;
            form.Shown += delegate
            {
                list.SelectedIndex = 3;
                gm = new string[] { form.Controls["lblBookType"].Text, form.Controls["lblIsbnVal"].Text, form.Controls["lblItemData"].Text };
                list.SelectedIndex = 1;
                ((Button)form.Controls["btnOk"]).PerformClick();
            };

            Assert.Equal(DialogResult.OK, form.ShowDialog());

            Assert.Equal(4, list.Items.Count);
            // Each list entry is the ISBN left-aligned in 25 characters, followed by the SKU.
            Assert.Equal(string.Format("{0,-25} {1}", "9781234567897", 1002), list.Items[1]);
            Assert.Equal("1002", form.Controls["lblSku"].Text);
            Assert.Equal("Used Text Books", form.Controls["lblBookType"].Text);
            Assert.Equal("9781234567897", form.Controls["lblIsbnVal"].Text);
            Assert.Equal("Principles of Accounting", form.Controls["lblItemData"].Text);
            Assert.Equal(new string[] { "General Merchandise", "MUG-100", "Coffee mug, school logo" }, gm);
            Assert.Equal(1, form.SelectedItem);
        }

        [Fact]
        public void SelectItemWithoutDataClosesItself()
        {
            formSelectItem form = new formSelectItem();

            // Without Data the dialog closes itself with Cancel, and SelectedItem stays at -1,
            // meaning no item was chosen.
            Assert.Equal(DialogResult.Cancel, form.ShowDialog());
            Assert.Equal(-1, form.SelectedItem);
        }

        [Fact]
        public void BookTypeComboShowsEachItemsTypeAndSelectsByRow()
        {
            dsServerData data = LookupTests.Load();
            BookTypeCombo combo = new BookTypeCombo();

            combo.Init(data);
            // Setting SelectedRow to an Item row must give back the same row object, not a copy.
            combo.SelectedRow = data.Item[1];

            Assert.Equal(new object[] { "New Text Books", "Used Text Books", "Trade Books", "General Merchandise" },
                new object[] { combo.Items[0].ToString(), combo.Items[1].ToString(), combo.Items[2].ToString(), combo.Items[3].ToString() });
            Assert.Same(data.Item[1], combo.SelectedRow);
        }
    }
}
