using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using IBM.Data.DB2;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vcmui.gui
{
[Guid("8314688C-5550-4c89-83B2-DFDA70ADA469")]
    public class DB2ConnPropEditor : UITypeEditor
    {
        /// <summary>
        /// Modal style makes the property grid show an ellipsis button that calls EditValue instead
        /// of a drop-down.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // indicates that we want a modal form editor
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the connection's connection string after the dialog closes, or the incoming
        /// value unchanged when no editor service is available.
        /// </summary>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            if (provider != null)
            {
                IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (editorService != null)
                {
                    // The form edits the connection object directly, so the new string is read
                    // back from it rather than from the form.
                    DB2Connection conn = (DB2Connection)context.Instance;
                    DB2ConnPropEditorForm modalForm = new DB2ConnPropEditorForm(conn);
                    modalForm.MakeOptionTabVisible = true;
                    // Raising the change notification marks the component as modified so the
                    // designer keeps the edit.
                    context.OnComponentChanged();
                    editorService.ShowDialog(modalForm);

                    // based on the dialog box, the conn property has been populated. Assign value which
                    // will be pushed into the design property window.
                    value = conn.ConnectionString;
                    modalForm.Close();
                }
            }

            return value;
        }
    }
}
