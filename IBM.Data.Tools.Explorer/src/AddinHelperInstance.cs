using IBM.Data.Tools.db2vcmui.nongui;
namespace IBM.Data.Tools.Explorer
{
    /// <summary>
    /// Adapter registered as the global AddinHelper. Each override forwards to the Connect instance
    /// and does nothing until SetConnectInstance has been called.
    /// </summary>
    public class AddinHelperInstance : AddinHelper
    {
        /// <summary>
        /// Allows the Window to communicate with the add-in
        /// </summary>
        public void SetConnectInstance(Connect connect)
        {
            connectInstance = connect;
        }

        private Connect connectInstance = null;

        /// <summary>
        /// Allows the add-in to be passed to the Window so that any tool can get retrieve this 
        /// instance.
        /// </summary>
        /// <returns></returns>
        public override object GetAddinObjectInstance()
        {
            return connectInstance;
        }
        /// <summary>
        /// show the IBM Explorer Window
        /// </summary>
        public override void ShowExplorer()
        {
            if (connectInstance != null)
            {
                connectInstance.MakeVisible();
            }
        }
        /// <summary>
        /// Bring up the DevCenter
        /// </summary>
        public override void ShowDevCenter()
        {
            if (connectInstance != null)
            {
                // Only the ref argument required by the click handler signature; its value is
                // ignored.
                bool cancelDefault = false;
                connectInstance.devctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Control Center
        /// </summary>
        public override void ShowControlCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.ctlctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Replication Center
        /// </summary>
        public override void ShowReplicationCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.replctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Command Center
        /// </summary>
        public override void ShowCommandCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.cmdctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Task Center
        /// </summary>
        public override void ShowTaskCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.taskctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Health Center
        /// </summary>
        public override void ShowHealthCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.hlthctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Journal Center
        /// </summary>
        public override void ShowJournalCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.jrnlctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Bring up the Information Center
        /// </summary>
        public override void ShowInfoCenter()
        {
            if (connectInstance != null)
            {
                bool cancelDefault = false;
                connectInstance.infoctr_Click(null, ref cancelDefault);
            }
        }
        /// <summary>
        /// Let the user select a connection
        /// </summary>
        public override void SelectConnection(string xmlIn, bool requireSelection, out string xmlOut)
        {
            // xmlOut stays "" when there is no instance. The bool result is dropped, so callers
            // can only tell a cancelled dialog by an empty xmlOut.
            xmlOut = "";
            if (connectInstance != null)
            {
                connectInstance.SelectConnection(xmlIn, requireSelection, out xmlOut);
            }
        }
    }

}
