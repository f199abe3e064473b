using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.Wizard;

namespace IBM.Data.Tools.db2vcmui.gui
{
    public partial class DB2DAWizard
    {
        /// <summary>
        /// Creates the eight pages in the order the navigation handlers use (0 welcome, 1
        /// connection, 2 SQL options, 3 select, 4 insert, 5 update, 6 delete, 7 summary), their
        /// controls, and wires the handlers. Texts are put up afterwards by putUpAllTheLabels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.startPage = new WizardWelcomePage();
            this.ConnectionPage = new WizardPage();
            this.SQLOptionPage = new WizardPage();
            this.SQLSelectPage = new WizardPage();
            this.SQLInsertPage = new WizardPage();
            this.SQLUpdatePage = new WizardPage();
            this.SQLDeletePage = new WizardPage();
            this.SummaryPage = new WizardPage();
            this.WelcomePageIntorLabel = new Label();
            this.WelcomePageDescription = new Label();
            this.WelcomeClickLabel = new Label();
            this.m_conPageDetailDesc_Label = new Label();
            this.m_DB2ConnectionWidget = new DB2ConStringEditorWidget();
            this.SQLOptionPageDescDetail = new Label();
            this.GenInsertCheckBox = new CheckBox();
            this.GenUpdateCheckBox = new CheckBox();
            this.GenDeleteCheckBox = new CheckBox();
            this.SelectEditBoxDescLbl = new Label();
            this.SelectEditBox = new SQLISenseCtrl();
            this.SelectClearBtn = new Button();
            this.SelectQBBtn = new Button();
            this.SelParamBTN = new Button();
            this.InsertEditBoxDescLbl = new Label();
            this.InsertEditBox = new SQLISenseCtrl();
            this.InsertClearBtn = new Button();
            this.InsertQBBtn = new Button();
            this.InsertParamBTN = new Button();
            this.InsertAutoGenerateBtn = new Button();
            this.UpdateEditBoxDescLbl = new Label();
            this.UpdateEditBox = new SQLISenseCtrl();
            this.UpdateClearBtn = new Button();
            this.UpdateQBBtn = new Button();
            this.UpdateParamBtn = new Button();
            this.UpdateAutoGenerateBtn = new Button();
            this.DeleteEditBoxDescLbl = new Label();
            this.DeleteEditBox = new SQLISenseCtrl();
            this.DeleteClearBtn = new Button();
            this.DeleteQBBtn = new Button();
            this.DeleteParamBtn = new Button();
            this.DeleteAutoGenerateBtn = new Button();
            this.SummaryListView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.FinishFinalMessageLbl = new Label();
            this.SuspendLayout();
            // 
            // startPage
            // 
            this.WelcomePageIntorLabel.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.WelcomePageIntorLabel.SetBounds(16, 16, 560, 48);
            this.WelcomePageDescription.SetBounds(16, 72, 560, 160);
            this.WelcomeClickLabel.SetBounds(16, 240, 560, 24);
            this.startPage.Controls.AddRange(new Control[] { this.WelcomePageIntorLabel, this.WelcomePageDescription, this.WelcomeClickLabel });
            // 
            // ConnectionPage
            // 
            this.m_conPageDetailDesc_Label.SetBounds(8, 8, 584, 40);
            this.m_DB2ConnectionWidget.SetBounds(0, 56, 600, 170);
            this.ConnectionPage.Controls.AddRange(new Control[] { this.m_conPageDetailDesc_Label, this.m_DB2ConnectionWidget });
            this.ConnectionPage.Enter += new EventHandler(this.ConnectionPage_Enter);
            this.ConnectionPage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLConnectionPage_NextButtonClick);
            // 
            // SQLOptionPage
            // 
            this.SQLOptionPageDescDetail.SetBounds(8, 8, 584, 48);
            this.GenInsertCheckBox.SetBounds(24, 64, 400, 24);
            this.GenUpdateCheckBox.SetBounds(24, 96, 400, 24);
            this.GenDeleteCheckBox.SetBounds(24, 128, 400, 24);
            this.GenInsertCheckBox.CheckedChanged += new EventHandler(this.GenInsertCheckBox_CheckedChanged);
            this.GenUpdateCheckBox.CheckedChanged += new EventHandler(this.GenUpdateCheckBox_CheckedChanged);
            this.GenDeleteCheckBox.CheckedChanged += new EventHandler(this.GenDeleteCheckBox_CheckedChanged);
            this.SQLOptionPage.Controls.AddRange(new Control[] { this.SQLOptionPageDescDetail, this.GenInsertCheckBox, this.GenUpdateCheckBox, this.GenDeleteCheckBox });
            this.SQLOptionPage.Enter += new EventHandler(this.SQLOptionPage_Enter);
            this.SQLOptionPage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLOptionPage_NextButtonClick);
            // 
            // SQLSelectPage
            // 
            layOutStatementPage(this.SQLSelectPage, this.SelectEditBoxDescLbl, this.SelectEditBox,
                new Button[] { this.SelectQBBtn, this.SelectClearBtn, this.SelParamBTN });
            this.SelectEditBox.TextChanged += new EventHandler(this.SelectEditBox_TextChanged);
            this.SelectQBBtn.Click += new EventHandler(this.SelectQBBtn_Click);
            this.SelectClearBtn.Click += new EventHandler(this.SelectClearBtn_Click);
            this.SelParamBTN.Click += new EventHandler(this.SelParamBTN_Click);
            this.SQLSelectPage.Enter += new EventHandler(this.SQLSelectPage_Enter);
            this.SQLSelectPage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLSelectPage_NextButtonClick);
            this.SQLSelectPage.BackButtonClick += new WizardPageCancelEventHandler(this.SQLSelectPage_BackButtonClick);
            // 
            // SQLInsertPage
            // 
            layOutStatementPage(this.SQLInsertPage, this.InsertEditBoxDescLbl, this.InsertEditBox,
                new Button[] { this.InsertQBBtn, this.InsertClearBtn, this.InsertParamBTN, this.InsertAutoGenerateBtn });
            this.InsertEditBox.TextChanged += new EventHandler(this.InsertEditBox_TextChanged);
            this.InsertQBBtn.Click += new EventHandler(this.InsertQBBtn_Click);
            this.InsertClearBtn.Click += new EventHandler(this.InsertClearBtn_Click);
            this.InsertParamBTN.Click += new EventHandler(this.InsertParamBTN_Click);
            this.InsertAutoGenerateBtn.Click += new EventHandler(this.InsertAutoGenerateBtn_Click);
            this.SQLInsertPage.Enter += new EventHandler(this.SQLInsertPage_Enter);
            this.SQLInsertPage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLInsertPage_NextButtonClick);
            this.SQLInsertPage.BackButtonClick += new WizardPageCancelEventHandler(this.SQLInsertPage_BackButtonClick);
            // 
            // SQLUpdatePage
            // 
            layOutStatementPage(this.SQLUpdatePage, this.UpdateEditBoxDescLbl, this.UpdateEditBox,
                new Button[] { this.UpdateQBBtn, this.UpdateClearBtn, this.UpdateParamBtn, this.UpdateAutoGenerateBtn });
            this.UpdateEditBox.TextChanged += new EventHandler(this.UpdateEditBox_TextChanged);
            this.UpdateQBBtn.Click += new EventHandler(this.UpdateQBBtn_Click);
            this.UpdateClearBtn.Click += new EventHandler(this.UpdateClearBtn_Click);
            this.UpdateParamBtn.Click += new EventHandler(this.UpdateParamBtn_Click);
            this.UpdateAutoGenerateBtn.Click += new EventHandler(this.UpdateAutoGenerateBtn_Click);
            this.SQLUpdatePage.Enter += new EventHandler(this.SQLUpdatePage_Enter);
            this.SQLUpdatePage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLUpdatePage_NextButtonClick);
            this.SQLUpdatePage.BackButtonClick += new WizardPageCancelEventHandler(this.SQLUpdatePage_BackButtonClick);
            // 
            // SQLDeletePage
            // 
            layOutStatementPage(this.SQLDeletePage, this.DeleteEditBoxDescLbl, this.DeleteEditBox,
                new Button[] { this.DeleteQBBtn, this.DeleteClearBtn, this.DeleteParamBtn, this.DeleteAutoGenerateBtn });
            this.DeleteEditBox.TextChanged += new EventHandler(this.DeleteEditBox_TextChanged);
            this.DeleteQBBtn.Click += new EventHandler(this.DeleteQBBtn_Click);
            this.DeleteClearBtn.Click += new EventHandler(this.DeleteClearBtn_Click);
            this.DeleteParamBtn.Click += new EventHandler(this.DeleteParamBtn_Click);
            this.DeleteAutoGenerateBtn.Click += new EventHandler(this.DeleteAutoGenerateBtn_Click);
            this.SQLDeletePage.Enter += new EventHandler(this.SQLDeletePage_Enter);
            this.SQLDeletePage.NextButtonClick += new WizardPageCancelEventHandler(this.SQLDeletePage_NextButtonClick);
            this.SQLDeletePage.BackButtonClick += new WizardPageCancelEventHandler(this.SQLDeletePage_BackButtonClick);
            // 
            // SummaryPage
            // 
            this.columnHeader1.Width = 300;
            this.columnHeader2.Width = 260;
            this.SummaryListView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.SummaryListView.View = View.Details;
            this.SummaryListView.FullRowSelect = true;
            this.SummaryListView.SetBounds(8, 8, 584, 200);
            this.FinishFinalMessageLbl.SetBounds(8, 216, 584, 40);
            this.SummaryPage.Controls.AddRange(new Control[] { this.SummaryListView, this.FinishFinalMessageLbl });
            this.SummaryPage.Enter += new EventHandler(this.SummaryPage_Enter);
            this.SummaryPage.BackButtonClick += new WizardPageCancelEventHandler(this.SummaryPage_BackButtonClick);
            // 
            // Wizard
            // 
            this.Wizard.Enter += new EventHandler(this.Wizard_Enter);
            this.Wizard.Pages.AddRange(new WizardPage[] {
                this.startPage, this.ConnectionPage, this.SQLOptionPage, this.SQLSelectPage,
                this.SQLInsertPage, this.SQLUpdatePage, this.SQLDeletePage, this.SummaryPage });
            // 
            // DB2DAWizard
            // 
            this.ClientSize = new Size(608, 400);
            this.Font = new Font("Arial", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DB2DAWizard";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The four statement pages share one layout: the description on top, the SQL box below
        /// it and a column of buttons on the right.
        /// </summary>
        private static void layOutStatementPage(WizardPage page, Label desc, SQLISenseCtrl box, Button[] buttons)
        {
            desc.SetBounds(8, 8, 584, 32);
            box.SetBounds(8, 44, 472, 220);
            page.Controls.Add(desc);
            page.Controls.Add(box);
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetBounds(488, 44 + i * 32, 104, 24);
                page.Controls.Add(buttons[i]);
            }
        }
    }
}
