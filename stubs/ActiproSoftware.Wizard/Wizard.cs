// Stand-in for the ActiproSoftware.Wizard control library, which no package registry serves.
// A plain Windows Forms wizard with only the members that the data adapter wizard (001 DB2DAWizard)
// and the stored procedure and UDF wizards (008 VSStoredProcWizard, VSUDFWizard) use: one page is
// shown at a time, with Back, Next, Finish, Cancel and Help buttons.
//
// Order of events on Back or Next: the wizard's BackButtonClick/NextButtonClick, then the shown
// page's, then, unless a handler set Cancel, the move to the previous/next page. A handler may set
// Wizard.SelectedIndex itself and cancel the default move. Selecting a page raises BeforePageSelect
// (cancellable), shows the page, raises AfterPageSelect and then the page's Enter. Finish, Cancel
// and Help only raise their events: the wizard form decides whether to close.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
    public delegate void WizardPageCancelEventHandler(object sender, WizardPageCancelEventArgs e);
    public delegate void WizardLayoutButtonsEventHandler(object sender, WizardLayoutButtonsEventArgs e);

    public class WizardPageCancelEventArgs : CancelEventArgs
    {
    }

    public class WizardLayoutButtonsEventArgs : EventArgs
    {
    }

    /// <summary>Which button the form's Enter key presses.</summary>
    public enum WizardAcceptButtonDefault
    {
        NextButton,
        NextPageButton,
        FinishButton
    }

    /// <summary>One page of the wizard; its controls are added by the wizard form.</summary>
    public class WizardPage : UserControl
    {
        private string m_caption, m_description, m_titleBarText;
        internal Wizard Owner;

        public event WizardPageCancelEventHandler NextButtonClick;
        public event WizardPageCancelEventHandler BackButtonClick;

        public string PageCaption
        {
            get { return m_caption; }
            set { m_caption = value; RefreshOwner(); }
        }

        public string PageDescription
        {
            get { return m_description; }
            set { m_description = value; RefreshOwner(); }
        }

        /// <summary>The form's title while this page is shown; the wizard's TitleBarText when null.</summary>
        public string PageTitleBarText
        {
            get { return m_titleBarText; }
            set { m_titleBarText = value; RefreshOwner(); }
        }

        void RefreshOwner()
        {
            if (Owner != null && Owner.SelectedPage == this)
                Owner.RefreshHeader();
        }

        internal void RaiseNextButtonClick(WizardPageCancelEventArgs e)
        {
            if (NextButtonClick != null)
                NextButtonClick(this, e);
        }

        internal void RaiseBackButtonClick(WizardPageCancelEventArgs e)
        {
            if (BackButtonClick != null)
                BackButtonClick(this, e);
        }

        internal void RaiseEnter()
        {
            OnEnter(EventArgs.Empty);
        }
    }

    /// <summary>A page shown without the caption band, for the wizard's first page.</summary>
    public class WizardWelcomePage : WizardPage
    {
    }

    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard m_owner;

        internal WizardPageCollection(Wizard owner)
        {
            m_owner = owner;
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage p in pages)
                Add(p);
        }

        protected override void InsertItem(int index, WizardPage item)
        {
            item.Owner = m_owner;
            base.InsertItem(index, item);
            if (m_owner.SelectedIndex < 0)
                m_owner.SelectedIndex = 0;
            else
                m_owner.NextButtonEnabled = m_owner.SelectedIndex < Count - 1;
        }
    }

    /// <summary>The wizard control: the caption band, the shown page and the button row.</summary>
    public class Wizard : Control
    {
        private readonly Label m_caption = new Label();
        private readonly Label m_description = new Label();
        private readonly Panel m_header = new Panel();
        private readonly Panel m_pageHost = new Panel();
        private readonly Button m_help = new Button(), m_back = new Button(), m_next = new Button(),
            m_finish = new Button(), m_cancel = new Button();
        private readonly WizardPageCollection m_pages;
        private int m_selectedIndex = -1;

        public event WizardPageCancelEventHandler BeforePageSelect;
        public event EventHandler AfterPageSelect;
        public event WizardPageCancelEventHandler BackButtonClick;
        public event WizardPageCancelEventHandler NextButtonClick;
        public event EventHandler FinishButtonClick;
        public event EventHandler CancelButtonClick;
        public event EventHandler HelpButtonClick;
        public event WizardLayoutButtonsEventHandler LayoutButtons;

        public Wizard()
        {
            m_pages = new WizardPageCollection(this);
            m_header.BackColor = SystemColors.Window;
            m_caption.Font = new Font(Font, FontStyle.Bold);
            m_caption.SetBounds(12, 8, 560, 18);
            m_description.SetBounds(24, 28, 548, 30);
            m_caption.Anchor = m_description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_header.Controls.Add(m_caption);
            m_header.Controls.Add(m_description);
            Controls.Add(m_header);
            Controls.Add(m_pageHost);
            HelpButtonText = "Help";
            BackButtonText = "< Back";
            NextButtonText = "Next >";
            FinishButtonText = "Finish";
            CancelButtonText = "Cancel";
            foreach (Button b in new Button[] { m_help, m_back, m_next, m_finish, m_cancel })
            {
                b.Size = new Size(80, 24);
                Controls.Add(b);
            }
            m_help.Click += delegate { if (HelpButtonClick != null) HelpButtonClick(this, EventArgs.Empty); };
            m_finish.Click += delegate { if (FinishButtonClick != null) FinishButtonClick(this, EventArgs.Empty); };
            m_cancel.Click += delegate { if (CancelButtonClick != null) CancelButtonClick(this, EventArgs.Empty); };
            m_back.Click += delegate { GoBack(); };
            m_next.Click += delegate { GoNext(); };
        }

        public WizardPageCollection Pages
        {
            get { return m_pages; }
        }

        public string HelpButtonText { get { return m_help.Text; } set { m_help.Text = value; } }
        public string BackButtonText { get { return m_back.Text; } set { m_back.Text = value; } }
        public string NextButtonText { get { return m_next.Text; } set { m_next.Text = value; } }
        public string FinishButtonText { get { return m_finish.Text; } set { m_finish.Text = value; } }
        public string CancelButtonText { get { return m_cancel.Text; } set { m_cancel.Text = value; } }

        public bool NextButtonEnabled
        {
            get { return m_next.Enabled; }
            set { m_next.Enabled = value; }
        }

        /// <summary>The button that the form's Enter key presses.</summary>
        public WizardAcceptButtonDefault FormAcceptButton
        {
            set
            {
                Form f = FindForm();
                if (f != null)
                    f.AcceptButton = value == WizardAcceptButtonDefault.FinishButton ? m_finish : m_next;
            }
        }

        public WizardPage SelectedPage
        {
            get { return m_selectedIndex >= 0 && m_selectedIndex < m_pages.Count ? m_pages[m_selectedIndex] : null; }
        }

        /// <summary>Shows the page at this index; BeforePageSelect may refuse the change.</summary>
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                if (value < 0 || value >= m_pages.Count || value == m_selectedIndex)
                    return;
                WizardPageCancelEventArgs e = new WizardPageCancelEventArgs();
                if (BeforePageSelect != null)
                    BeforePageSelect(this, e);
                if (e.Cancel)
                    return;
                WizardPage old = SelectedPage;
                m_selectedIndex = value;
                WizardPage page = m_pages[value];
                // Only the shown page is a child of the wizard, so its controls are created
                // when it is shown.
                page.Dock = DockStyle.Fill;
                m_pageHost.Controls.Add(page);
                if (old != null)
                    m_pageHost.Controls.Remove(old);
                m_back.Enabled = value > 0;
                m_next.Enabled = value < m_pages.Count - 1;
                RefreshHeader();
                PerformLayout();
                if (AfterPageSelect != null)
                    AfterPageSelect(this, EventArgs.Empty);
                page.RaiseEnter();
            }
        }

        /// <summary>Presses Back: the events, then the move unless a handler cancelled it.</summary>
        private void GoBack()
        {
            WizardPageCancelEventArgs e = new WizardPageCancelEventArgs();
            if (BackButtonClick != null)
                BackButtonClick(this, e);
            if (!e.Cancel && SelectedPage != null)
                SelectedPage.RaiseBackButtonClick(e);
            if (!e.Cancel)
                SelectedIndex = m_selectedIndex - 1;
        }

        /// <summary>Presses Next: the events, then the move unless a handler cancelled it.</summary>
        private void GoNext()
        {
            if (!m_next.Enabled)
                return;
            WizardPageCancelEventArgs e = new WizardPageCancelEventArgs();
            if (NextButtonClick != null)
                NextButtonClick(this, e);
            if (!e.Cancel && SelectedPage != null)
                SelectedPage.RaiseNextButtonClick(e);
            if (!e.Cancel)
                SelectedIndex = m_selectedIndex + 1;
        }

        /// <summary>Pages that are not shown are not children, so they are disposed here.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (WizardPage page in m_pages)
                    if (page != SelectedPage)
                        page.Dispose();
            base.Dispose(disposing);
        }

        internal void RefreshHeader()
        {
            WizardPage page = SelectedPage;
            if (page == null)
                return;
            m_header.Visible = !(page is WizardWelcomePage);
            m_caption.Text = page.PageCaption;
            m_description.Text = page.PageDescription;
            WizardDialogForm f = FindForm() as WizardDialogForm;
            if (f != null)
                f.Text = page.PageTitleBarText ?? f.TitleBarText;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int headerHeight = m_header.Visible ? 60 : 0;
            int y = Height - 34;
            m_header.SetBounds(0, 0, Width, headerHeight);
            m_pageHost.SetBounds(0, headerHeight, Width, Math.Max(0, y - 8 - headerHeight));
            m_help.Location = new Point(10, y);
            m_cancel.Location = new Point(Width - 90, y);
            m_finish.Location = new Point(Width - 176, y);
            m_next.Location = new Point(Width - 262, y);
            m_back.Location = new Point(Width - 342, y);
            if (LayoutButtons != null)
                LayoutButtons(this, new WizardLayoutButtonsEventArgs());
        }
    }

    /// <summary>A form holding one Wizard; the wizard's events reach the protected On... methods.</summary>
    public class WizardDialogForm : Form
    {
        private readonly Wizard m_wizard = new Wizard();
        private string m_titleBarText;

        public WizardDialogForm()
        {
            ClientSize = new Size(600, 420);
            StartPosition = FormStartPosition.CenterScreen;
            m_wizard.Dock = DockStyle.Fill;
            Controls.Add(m_wizard);
            m_wizard.BeforePageSelect += delegate(object s, WizardPageCancelEventArgs e) { OnBeforePageSelect(e); };
            m_wizard.AfterPageSelect += delegate { OnAfterPageSelect(EventArgs.Empty); };
            m_wizard.BackButtonClick += delegate(object s, WizardPageCancelEventArgs e) { OnBackButtonClick(e); };
            m_wizard.NextButtonClick += delegate(object s, WizardPageCancelEventArgs e) { OnNextButtonClick(e); };
            m_wizard.FinishButtonClick += delegate { OnFinishButtonClick(EventArgs.Empty); };
            m_wizard.CancelButtonClick += delegate { OnCancelButtonClick(EventArgs.Empty); };
            m_wizard.HelpButtonClick += delegate { OnHelpButtonClick(EventArgs.Empty); };
            m_wizard.LayoutButtons += delegate(object s, WizardLayoutButtonsEventArgs e) { OnLayoutButtons(e); };
        }

        public Wizard Wizard
        {
            get { return m_wizard; }
        }

        /// <summary>The form's title on pages that have no PageTitleBarText.</summary>
        public string TitleBarText
        {
            get { return m_titleBarText; }
            set { m_titleBarText = value; m_wizard.RefreshHeader(); if (m_wizard.SelectedPage == null) Text = value; }
        }

        protected virtual void OnBeforePageSelect(WizardPageCancelEventArgs e) { }
        protected virtual void OnAfterPageSelect(EventArgs e) { }
        protected virtual void OnBackButtonClick(WizardPageCancelEventArgs e) { }
        protected virtual void OnNextButtonClick(WizardPageCancelEventArgs e) { }
        protected virtual void OnFinishButtonClick(EventArgs e) { }
        protected virtual void OnCancelButtonClick(EventArgs e) { }
        protected virtual void OnHelpButtonClick(EventArgs e) { }
        protected virtual void OnLayoutButtons(WizardLayoutButtonsEventArgs e) { }
    }
}
