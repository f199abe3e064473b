/*
 * Relays design-time add, remove and rename notifications from the designer's
 * IComponentChangeService to this control's own public events. Each notification's argument object
 * is wrapped in an IBMVSNetEventArgs. Subscription happens in the Site setter: handlers are
 * detached from the change service of the old site, the new site is stored, and handlers are
 * attached to the new site's service. Disposal raises OnSelfDestruction with the components
 * container before that container is disposed. Each event is raised only when it has at least one
 * subscriber.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

using IBM.Data.Tools.db2vcmui.eventargs;

namespace IBM.Data.Tools.db2vcmui
{
	[System.Runtime.InteropServices.Guid("244394DE-9C21-4771-BE5D-6D80D7242154")]
	public class IBMVSComponentTrayDetector : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Change service reached through the current site; it is looked up again on every Site
		/// assignment.
		/// </summary>
		private IComponentChangeService m_changeService;

        public delegate void  IBMVSCompEventHandler(object sender,  IBMVSNetEventArgs arg);
		
		/// Public events
        public event IBMVSCompEventHandler OnSelfDestruction;
        public event IBMVSCompEventHandler OnItemBeingRemoved;
        public event IBMVSCompEventHandler OnItemBeingAdded;
        public event IBMVSCompEventHandler OnItemBeingRenamed;

		public IBMVSComponentTrayDetector()
		{
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Raised before components.Dispose, so handlers receive the container while it is
				// still undisposed.
				if (OnSelfDestruction != null)
				{
					IBMVSNetEventArgs iea = new IBMVSNetEventArgs(components);
					OnSelfDestruction ((object) this, iea);
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void OnComponentRemoved (object sender, ComponentEventArgs ce)
		{
			if (OnItemBeingRemoved != null)
			{
				// The payload is the ComponentEventArgs itself, so handlers cast EventDataObject
				// back to ComponentEventArgs to reach the component.
				IBMVSNetEventArgs iea = new IBMVSNetEventArgs(ce);
				OnItemBeingRemoved ((object) this, iea);
			}
		}

		private void OnComponentAdded (object sender, ComponentEventArgs ce)
		{
			if (OnItemBeingAdded != null)
			{
				IBMVSNetEventArgs iea = new IBMVSNetEventArgs(ce);
				OnItemBeingAdded ((object) this, iea);
			}
		}

		private void OnComponentRenamed (object sender, ComponentRenameEventArgs ce)
		{
			if (OnItemBeingRenamed != null)
			{
				// For renames the payload is the ComponentRenameEventArgs, which carries both the
				// old and the new name.
				IBMVSNetEventArgs iea = new IBMVSNetEventArgs(ce);
				OnItemBeingRenamed ((object) this, iea);
			}
		}

		public override ISite Site
		{
			set
			{
				/// Remove the component change handlers
				m_changeService = (IComponentChangeService) GetService (typeof (IComponentChangeService));
				// GetService still resolves through the old site here. Detaching first keeps the
				// handlers from being attached twice when the site is assigned again.
				if (m_changeService != null)
				{
					m_changeService.ComponentAdded -= new ComponentEventHandler (OnComponentAdded);
					m_changeService.ComponentRemoved -= new ComponentEventHandler (OnComponentRemoved);
					m_changeService.ComponentRename -= new ComponentRenameEventHandler (OnComponentRenamed);
				}
				base.Site = value;

				// Now resolves through the new site. When the site is set to null, GetService
				// returns null and no handlers are attached.
				m_changeService = (IComponentChangeService) GetService (typeof (IComponentChangeService));
				if (m_changeService != null)
				{
					m_changeService.ComponentAdded += new ComponentEventHandler (OnComponentAdded);
					m_changeService.ComponentRemoved += new ComponentEventHandler (OnComponentRemoved);
					m_changeService.ComponentRename += new ComponentRenameEventHandler (OnComponentRenamed);
				}
			}
			get
			{
				return base.Site;
			}
		}
    }
}
