using System;
using System.Drawing;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui {
    public partial class IBMVSNetListBox {
        /// <summary>
        /// The label on top, the list below it with the move up and move down buttons on its
        /// right, and the add and remove buttons under the list (TurnOffTheMostBottomButtons hides
        /// them and lengthens the list). Move and remove start disabled until the list has items.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.m_IBMVSListBoxLabel = new Label();
            this.m_IBMVSListBox = new ListBox();
            this.ItemMoveUpButton = new Button();
            this.ItemMoveDownButton = new Button();
            this.ListBoxItemAdderButton = new Button();
            this.ListBoxItemRemoverButton = new Button();
            this.SuspendLayout();

            this.m_IBMVSListBoxLabel.SetBounds(0, 0, 216, 16);
            this.m_IBMVSListBox.IntegralHeight = false;
            this.m_IBMVSListBox.SetBounds(0, 16, 184, 228);
            this.m_IBMVSListBox.SelectedIndexChanged += new EventHandler(this.m_IBMVSListBox_SelectedIndexChanged);
            this.m_IBMVSListBox.KeyUp += new KeyEventHandler(this.m_IBMVSListBox_KeyUp);

            this.ItemMoveUpButton.Text = "\u25B2";
            this.ItemMoveUpButton.SetBounds(188, 16, 28, 24);
            this.ItemMoveUpButton.Enabled = false;
            this.ItemMoveUpButton.Click += new EventHandler(this.ItemMoveUpButton_Click);
            this.ItemMoveDownButton.Text = "\u25BC";
            this.ItemMoveDownButton.SetBounds(188, 44, 28, 24);
            this.ItemMoveDownButton.Enabled = false;
            this.ItemMoveDownButton.Click += new EventHandler(this.ItemMoveDownButton_Click);

            this.ListBoxItemAdderButton.SetBounds(0, 248, 90, 22);
            this.ListBoxItemAdderButton.Click += new EventHandler(this.ListBoxItemAdderButton_Click);
            this.ListBoxItemRemoverButton.SetBounds(94, 248, 90, 22);
            this.ListBoxItemRemoverButton.Enabled = false;
            this.ListBoxItemRemoverButton.Click += new EventHandler(this.ListBoxItemRemoverButton_Click);

            this.Controls.AddRange(new Control[] {
                this.m_IBMVSListBoxLabel, this.m_IBMVSListBox, this.ItemMoveUpButton,
                this.ItemMoveDownButton, this.ListBoxItemAdderButton, this.ListBoxItemRemoverButton });
            this.Name = "IBMVSNetListBox";
            this.Size = new Size(216, 272);
            this.KeyUp += new KeyEventHandler(this.IBMVSNetListBox_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
