namespace IBM.Data.Tools.db2vwiz.udf.gui
{
	/// <summary>
	/// The designer half of the UDF wizard. Its pages, controls and handlers are the stored
	/// procedure wizard's; PostBaseGUIInitialization rearranges them for a function.
	/// </summary>
	public partial class VSUDFWizard
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "VSUDFWizard";
			this.ResumeLayout(false);
		}
	}
}
