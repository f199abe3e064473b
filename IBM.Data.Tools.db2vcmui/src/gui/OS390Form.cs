/*
 * Shows a fixed-size modal dialog with an OS390Options control above right-aligned OK and Cancel
 * buttons, sized from that control's dimensions. Callers load the control with SetUpTheGUI, open
 * it through ShowAndInitializeDialog, and read the result from OS390NonGuiSettingObject.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{
	/// <summary>
	/// The z/OS (OS/390) advanced options dialog: one OS390Options control with OK and Cancel.
	/// The control edits its settings object in place; Cancel puts back a copy taken when the
	/// dialog was shown and hands that copy to OnClickCancelButton in an IBMVSNetEventArgs.
	/// </summary>
	public class OS390Form : System.Windows.Forms.Form
	{
		private OS390Options m_os390Options;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private OS390Settings m_settingsWhenShown;

		public event EventHandler OnClickCancelButton;

		public OS390Form()
		{
			m_os390Options = new OS390Options();
			OKBtn = new System.Windows.Forms.Button();
			CancelBtn = new System.Windows.Forms.Button();
			// Buttons sit 8 pixels below the control, and the client height adds 32 for the
			// 24-pixel button row. With a 300-pixel control, y is 308 and the height is 340.
			int y = m_os390Options.Height + 8;
			OKBtn.SetBounds(m_os390Options.Width - 200, y, 96, 24);
			OKBtn.DialogResult = DialogResult.OK;
			CancelBtn.SetBounds(m_os390Options.Width - 100, y, 96, 24);
			CancelBtn.DialogResult = DialogResult.Cancel;
			CancelBtn.Click += new EventHandler(CancelBtn_Click);
			Controls.AddRange(new Control[] { m_os390Options, OKBtn, CancelBtn });
			ClientSize = new Size(m_os390Options.Width, y + 32);
			AcceptButton = OKBtn;
			CancelButton = CancelBtn;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = false;
			MaximizeBox = false;
			ControlBox = false;
			Text = CNLS.loadString("CTL_STORED_PROCEDURE");
			OKBtn.Text = CNLS.loadString("BTN_OK_TEXT");
			CancelBtn.Text = CNLS.loadString("BTN_CANCEL_TEXT");
		}

		public void SetUpTheGUI(XmlNode node)
		{
			m_os390Options.SetUpTheGUI(node);
		}

		public OS390Settings OS390NonGuiSettingObject
		{
			get { return m_os390Options.OS390SetupObject; }
		}

		public void ShowAndInitializeDialog(IWin32Window owner)
		{
			// The snapshot must be taken before the modal loop starts, because the control edits
			// its settings object in place. Opening with plain ShowDialog leaves no fresh snapshot
			// for Cancel to restore.
			m_settingsWhenShown = m_os390Options.OS390SetupObject.Clone();
			ShowDialog(owner);
		}

		private void CancelBtn_Click(object sender, EventArgs e)
		{
			// The snapshot is restored before the event is raised, so handlers that read
			// OS390NonGuiSettingObject see the restored values.
			m_os390Options.OS390SetupObject = m_settingsWhenShown;
			if (OnClickCancelButton != null)
				OnClickCancelButton(this, new IBMVSNetEventArgs(m_settingsWhenShown));
		}
	}
}
