namespace Inventory {
    partial class formSelectItem {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
                }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lbxSelectItem = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblIsbn = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblBookType = new System.Windows.Forms.Label();
            this.lblItemData = new System.Windows.Forms.Label();
            this.lblIsbnVal = new System.Windows.Forms.Label();
            this.lblSku = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbxSelectItem
            // 
            this.lbxSelectItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxSelectItem.FormattingEnabled = true;
            this.lbxSelectItem.Location = new System.Drawing.Point(12, 12);
            this.lbxSelectItem.Name = "lbxSelectItem";
            this.lbxSelectItem.Size = new System.Drawing.Size(254, 69);
            this.lbxSelectItem.TabIndex = 0;
            this.lbxSelectItem.SelectedIndexChanged += new System.EventHandler(this.lbxSelectItem_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(61, 227);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(142, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblIsbn
            // 
            this.lblIsbn.AutoSize = true;
            this.lblIsbn.Location = new System.Drawing.Point(12, 90);
            this.lblIsbn.Name = "lblIsbn";
            this.lblIsbn.Size = new System.Drawing.Size(35, 13);
            this.lblIsbn.TabIndex = 3;
            this.lblIsbn.Text = "ISBN:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "SKU:";
            // 
            // lblBookType
            // 
            this.lblBookType.AutoSize = true;
            this.lblBookType.Location = new System.Drawing.Point(12, 128);
            this.lblBookType.Name = "lblBookType";
            this.lblBookType.Size = new System.Drawing.Size(35, 13);
            this.lblBookType.TabIndex = 5;
            this.lblBookType.Text = "label1";
            // 
            // lblItemData
            // 
            this.lblItemData.Location = new System.Drawing.Point(12, 151);
            this.lblItemData.Name = "lblItemData";
            this.lblItemData.Size = new System.Drawing.Size(257, 63);
            this.lblItemData.TabIndex = 6;
            this.lblItemData.Text = "label1";
            // 
            // lblIsbnVal
            // 
            this.lblIsbnVal.AutoSize = true;
            this.lblIsbnVal.Location = new System.Drawing.Point(53, 90);
            this.lblIsbnVal.Name = "lblIsbnVal";
            this.lblIsbnVal.Size = new System.Drawing.Size(35, 13);
            this.lblIsbnVal.TabIndex = 7;
            this.lblIsbnVal.Text = "label1";
            // 
            // lblSku
            // 
            this.lblSku.AutoSize = true;
            this.lblSku.Location = new System.Drawing.Point(53, 109);
            this.lblSku.Name = "lblSku";
            this.lblSku.Size = new System.Drawing.Size(35, 13);
            this.lblSku.TabIndex = 8;
            this.lblSku.Text = "label1";
            // 
            // formSelectItem
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(278, 262);
            this.Controls.Add(this.lblSku);
            this.Controls.Add(this.lblIsbnVal);
            this.Controls.Add(this.lblItemData);
            this.Controls.Add(this.lblBookType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblIsbn);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbxSelectItem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formSelectItem";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Item";
            this.Load += new System.EventHandler(this.formSelectItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lbxSelectItem;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblIsbn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblBookType;
        private System.Windows.Forms.Label lblItemData;
        private System.Windows.Forms.Label lblIsbnVal;
        private System.Windows.Forms.Label lblSku;
    }
}
