using System;
using System.Runtime.InteropServices;

/// <summary>
/// Class to hold generic event arguments to pass to delegates...
/// </summary>

namespace IBM.Data.Tools.db2vcmui.eventargs
{
	/// <summary>
	/// A fixed GUID keeps the COM identity of this type stable.
	/// </summary>
	[Guid("2E11B463-5BE3-4354-855B-A2E26596A341")]
	public class IBMVSNetEventArgs : EventArgs
	{
        /// <summary>
        /// The constructor stores only this object; Index, StringData and EventDataArguments stay
        /// at their defaults until set.
        /// </summary>
        private object m_object;
		private int m_index;
		private string m_str;
		private object [] m_arguments;

        /// <summary>
        /// Constructor
        /// </summary>
        public IBMVSNetEventArgs (object o) { m_object = o; } 

        /// <sumary>
        /// event arguments property - to store the event's arguments
        /// </summary>
		public object [] EventDataArguments
		{
			get { return m_arguments; }
			set { m_arguments = value; }
		}

        /// <summary>
        /// event Data property - to store some generic data object
        /// </summary>
		public object EventDataObject
		{                
			get { return m_object; }
			set { m_object = value; }
		}

		/// <sumary>
        /// index property - to store an int
        /// </summary>
		public int Index
		{
			get { return m_index; }
			set { m_index = value; }
		}

		/// <sumary>
        /// string property - to store a string
        /// </summary>
		public string StringData
		{
			get { return m_str; }
			set { m_str = value; }
		}
	}
}
