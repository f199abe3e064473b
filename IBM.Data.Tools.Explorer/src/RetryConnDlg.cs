/*
 * Shows a modal form with fixed-position labels, boxes and buttons whose texts come from CNLS. OK
 * and Cancel close it through their DialogResult values without any click handlers, and the caller
 * reads Username and Password after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vcutl
{
    /// <summary>
    /// Asks for another user ID and password after a connection could not be opened. OK returns
    /// DialogResult.OK with the values in Username and Password.
    /// </summary>
    public class RetryConnDlg : Form
    {
        private Label labelMessage = new Label();
        private Label labelUserID = new Label();
        private Label labelPassword = new Label();
        private TextBox textUserID = new TextBox();
        private TextBox textPassword = new TextBox();
        private Button okButton = new Button();
        private Button cancelButton = new Button();

        public RetryConnDlg()
        {
            textUserID.Name = "userID";
            textPassword.Name = "password";
            okButton.Name = "okButton";
            // The layout uses a 12-pixel margin: the buttons end at 237 + 75 = 312 and 108 + 24 =
            // 132, which leaves 12 pixels inside the 324 x 144 client area.
            labelMessage.SetBounds(12, 12, 300, 20);
            labelUserID.SetBounds(12, 44, 100, 20);
            textUserID.SetBounds(116, 42, 196, 20);
            labelPassword.SetBounds(12, 74, 100, 20);
            textPassword.SetBounds(116, 72, 196, 20);
            textPassword.PasswordChar = '*';
            okButton.SetBounds(156, 108, 75, 24);
            // A click closes the modal form with this result.
            okButton.DialogResult = DialogResult.OK;
            cancelButton.SetBounds(237, 108, 75, 24);
            cancelButton.DialogResult = DialogResult.Cancel;

            Text = CNLS.loadString("ConnectionFailed");
            // The title and the message show the same loaded string.
            labelMessage.Text = CNLS.loadString("ConnectionFailed");
            CNLS.loadStringControlText("UserID", labelUserID);
            CNLS.loadStringControlText("Password", labelPassword);
            CNLS.loadStringControlText("Ok", okButton);
            CNLS.loadStringControlText("Cancel", cancelButton);

            ClientSize = new Size(324, 144);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { labelMessage, labelUserID, textUserID, labelPassword, textPassword, okButton, cancelButton });
        }

        public string Username
        {
            // Returns the box's current text, so read it after the dialog closes with OK.
            get { return textUserID.Text; }
        }

        public string Password
        {
            get { return textPassword.Text; }
        }
    }
}
