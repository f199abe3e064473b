using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vshm
{
    /// <summary>
    /// The control that a tool window holds, and that shows a managed user control inside it.
    /// </summary>
    public interface IDB2VSUserControlHostCtl
    {
        /// <summary>Loads the assembly, creates the control of that full type name and shows it.</summary>
        void HostUserControl(string assemblyPath, string typeName);

        /// <summary>The hosted control, or null before HostUserControl.</summary>
        object Object { get; }
    }

    /// <summary>
    /// The host control that the add-in names by ProgId when it creates its tool window. The hosted
    /// control fills it.
    /// </summary>
    [ProgId("DB2VSUserControlHost.DB2VSUserControlHostCtl")]
    [Guid("7C3A0E5B-6B0E-4F43-9A4D-2F6C1D1E8B71")]
    public class DB2VSUserControlHostCtl : UserControl, IDB2VSUserControlHostCtl
    {
        private Control hostedControl = null;

        public void HostUserControl(string assemblyPath, string typeName)
        {
            Type type = Assembly.LoadFrom(assemblyPath).GetType(typeName, true);
            Control control = (Control)Activator.CreateInstance(type);
            control.Dock = DockStyle.Fill;
            Controls.Clear();
            Controls.Add(control);
            hostedControl = control;
        }

        public object Object
        {
            get { return hostedControl; }
        }
    }
}
