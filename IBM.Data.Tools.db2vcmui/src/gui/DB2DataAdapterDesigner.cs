/*
 * Adds design-time commands for a DB2 data adapter: a verb list offers two commands, and each
 * casts the designed component to DB2DataAdapter and shows a modal form over it, one to configure
 * the adapter and one to generate a dataset.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using IBM.Data.DB2;
using System.Windows.Forms.Design;

namespace IBM.Data.Tools.db2vcmui.gui
{
    class DB2DataAdapterDesigner : ComponentDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
			
        }

        private DesignerVerbCollection m_verbs = null;
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // The list is built on first access only, so later reads return the same two verbs
                // instead of adding duplicates.
                if (m_verbs == null)
                {
                    m_verbs = new DesignerVerbCollection();

                    m_verbs.Add(new DesignerVerb(CNLS.loadString("OPT_ADAP_CONFIGURE_DATA_ADAPTER"),
                    new EventHandler(OnConfigureAdapter)));
                    m_verbs.Add(new DesignerVerb(CNLS.loadString("OPT_ADAP_GEN_DATASET"),
                        new EventHandler(OnGenerateDataset)));
                }

                return m_verbs;
            }
        }


        private void OnConfigureAdapter(object sender, EventArgs e)
        {
            // The cast throws if this designer is attached to a component of another type.
            DB2DataAdapter adapter = (DB2DataAdapter)this.Component;
            DB2DAWizard wizard = new DB2DAWizard(adapter);
            wizard.StartPosition = FormStartPosition.CenterScreen;
            // ShowDialog blocks, so this handler returns only after the wizard closes.
            wizard.ShowDialog();
        }

        private void OnGenerateDataset(object sender, EventArgs e)
        {
            DB2DataAdapter adapter = (DB2DataAdapter)this.Component;
            DB2DataSetGenForm frmDataGen = new DB2DataSetGenForm(adapter);
            frmDataGen.StartPosition = FormStartPosition.CenterScreen;
            frmDataGen.ShowDialog();
        }

        private void OnPreviewData(object sender, EventArgs e)
        {
            DB2DataAdapter adapter = (DB2DataAdapter)this.Component;


            MessageBox.Show("This feature is currently under development...", "DB2DataAdapterDesigner");

        }

    }
}
