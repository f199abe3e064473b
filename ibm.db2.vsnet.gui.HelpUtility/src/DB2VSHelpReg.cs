/*
 * Runs a help registration or unregistration pass from the command line. Main parses the input
 * file name and switches, and the form constructor then does all the work. InternalInitialization
 * picks a log path under the app-data IBM\vsnet folder or under TEMP, sets the locale and, in
 * verbose mode, shows the progress form. It then hands the progress bar and label to a HelpReg
 * handler that registers or unregisters. The handler's log text and any errors or exception
 * details are written to the log file in one write at the end.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.IO;
using IBM.Data.DB2;

namespace ibm.db2.vsnet.gui.HelpUtility
{
	/// <summary>
	/// Summary description for DB2VSHelpReg.
	/// </summary>
	public class DB2VSHelpReg: System.Windows.Forms.Form
	{
		/// <summary>
		/// This bare name is combined with the chosen directory, or used alone when no directory is
		/// found.
		/// </summary>
		public	static string LOG_FILE_NAME="HelpRegLog.txt";
		/// <summary>
		/// Created inside the try block, so it stays null if form setup or locale setting throws
		/// first; the final log step checks for that.
		/// </summary>
		private HelpReg m_HelpRegHandler; 
		private System.Windows.Forms.ProgressBar HelpRegProgressBar;
		private System.Windows.Forms.Label HelpProgLabel;
		private System.ComponentModel.Container components = null;

		public DB2VSHelpReg(string xmlInputFileName,bool register,string language)
		{
			InternalInitialization(xmlInputFileName,register,language,false);
		}

		public DB2VSHelpReg( string xmlInputFileName,bool register,string language,bool verbose )
		{
			InternalInitialization(xmlInputFileName,register,language,verbose);
		}

		public void InternalInitialization(string xmlInputFileName,
			bool register,string language, bool verbose)
		{
			string errors=null;
			string logStr=null;
			string tempDir;
			string logFileFullName=null;
			System.Text.StringBuilder appData=null;
			//Set Log File Name
			try 
			{ 
				// If the lookup returns X, the folder becomes X\IBM\vsnet and is created if
				// absent. An empty result skips both steps and leaves an empty builder, not null,
				// so the TEMP fallback does not apply.
				appData = new System.Text.StringBuilder(IBM.Data.Tools.db2vcxml.FileUtil.getAppDataLocation());
				if (appData != null && appData.Length!=0)
				{
					appData.Append("\\"); appData.Append("IBM"); appData.Append("\\"); appData.Append("vsnet");
					if (!Directory.Exists(appData.ToString())) { Directory.CreateDirectory(appData.ToString()); }
				}
			}
			finally
			{
				// Runs even when the app-data lookup throws, so a TEMP path is set, but the
				// exception still leaves the constructor afterwards.
				if (appData == null) { appData = new System.Text.StringBuilder(System.Environment.GetEnvironmentVariable("TEMP")); }
			}
			tempDir=null;
			if (appData != null) { tempDir = appData.ToString(); }
			// An empty location leaves only the bare file name, which resolves against the current
			// working directory.
			if (tempDir == null || tempDir.Length == 0) { logFileFullName = LOG_FILE_NAME; }
			else { logFileFullName = System.IO.Path.Combine(tempDir,LOG_FILE_NAME); }
			//Set Log File Name Ends Here


			try
			{
				InitializeComponent();
				// Falls back to the UI culture name, e.g. "en-US".
				if(language==null)
					language= CultureInfo.CurrentUICulture.ToString();
				CNLS.SetLocale(language);
				// In quiet mode the form is never shown, so the progress bar and label passed
				// below stay off screen.
				if(verbose==true)
					this.Show();
				m_HelpRegHandler=new HelpReg(xmlInputFileName,
					HelpRegProgressBar,HelpProgLabel,language,verbose);
				m_HelpRegHandler.HelpLogFullFileName = logFileFullName;
				if(register == true)
					m_HelpRegHandler.Register();
				else
					m_HelpRegHandler.UnRegister();
				// A null value means no problems; any text is wrapped below with localized heading
				// and divider lines.
				errors=m_HelpRegHandler.Errors;
				// The form is closed before the problems dialog so the dialog does not sit over
				// the progress window.
				this.Close();
				if (errors!=null)
				{
					errors=CNLS.loadString("HLP_FIX_THE_PROBLEMS") + "\r\n\r\n" + errors;
					if(verbose==true) 
						MessageBox.Show(errors,CNLS.loadString("HLP_FIX_TITLE"));	
					// The divider is added after the dialog, so it appears only in the log.
					errors=CNLS.loadString("HLP_DIVIDER") + "\r\n\r\n" + errors;
				}
			}
			catch(Exception e)
			{
				// This replaces any handler errors with the failure text, the log path, the
				// message and the stack trace.
				errors= CNLS.loadString("ERR_REG_FAILED") +
					logFileFullName + "\r\n" +
					e.Message + "\r\n" +
					e.StackTrace + "\r\n\r\n";
			}
			if (m_HelpRegHandler!=null) logStr=m_HelpRegHandler.LogString;
			if (logStr==null) logStr="";
			if (errors==null) errors="";
			// The log is written on success and failure alike.
			WriteToTheFile(logFileFullName,logStr + errors );
		}

		/// <summary>
		/// FileMode.Create overwrites any existing file, so each run keeps only its own log; the
		/// content is returned unchanged either way.
		/// </summary>
		private string WriteToTheFile(string fileName,string content)
		{
			// With no file name nothing is written; write errors are ignored.
			if (fileName==null || fileName.Trim().Equals("")) return content;
			try
			{
				// Now create Fileobject on current path .
				FileStream file = new FileStream(fileName,
					System.IO.FileMode.Create, System.IO.FileAccess.Write);
				StreamWriter stream = new StreamWriter(file);
				stream.Write( content ); 
				stream.Close();
			}
			catch (System.Exception)
			{ 
			}
			return content;
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Layout, text and image values come from the form's resource file; only control names and
		/// the control box, maximize, minimize and taskbar settings are fixed here.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DB2VSHelpReg));
			this.HelpRegProgressBar = new System.Windows.Forms.ProgressBar();
			this.HelpProgLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// HelpRegProgressBar
			// 
			this.HelpRegProgressBar.AccessibleDescription = ((string)(resources.GetObject("HelpRegProgressBar.AccessibleDescription")));
			this.HelpRegProgressBar.AccessibleName = ((string)(resources.GetObject("HelpRegProgressBar.AccessibleName")));
			this.HelpRegProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HelpRegProgressBar.Anchor")));
			this.HelpRegProgressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HelpRegProgressBar.BackgroundImage")));
			this.HelpRegProgressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HelpRegProgressBar.Dock")));
			this.HelpRegProgressBar.Enabled = ((bool)(resources.GetObject("HelpRegProgressBar.Enabled")));
			this.HelpRegProgressBar.Font = ((System.Drawing.Font)(resources.GetObject("HelpRegProgressBar.Font")));
			this.HelpRegProgressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HelpRegProgressBar.ImeMode")));
			this.HelpRegProgressBar.Location = ((System.Drawing.Point)(resources.GetObject("HelpRegProgressBar.Location")));
			this.HelpRegProgressBar.Name = "HelpRegProgressBar";
			this.HelpRegProgressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HelpRegProgressBar.RightToLeft")));
			this.HelpRegProgressBar.Size = ((System.Drawing.Size)(resources.GetObject("HelpRegProgressBar.Size")));
			this.HelpRegProgressBar.TabIndex = ((int)(resources.GetObject("HelpRegProgressBar.TabIndex")));
			this.HelpRegProgressBar.Text = resources.GetString("HelpRegProgressBar.Text");
			this.HelpRegProgressBar.Visible = ((bool)(resources.GetObject("HelpRegProgressBar.Visible")));
			// 
			// HelpProgLabel
			// 
			this.HelpProgLabel.AccessibleDescription = ((string)(resources.GetObject("HelpProgLabel.AccessibleDescription")));
			this.HelpProgLabel.AccessibleName = ((string)(resources.GetObject("HelpProgLabel.AccessibleName")));
			this.HelpProgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HelpProgLabel.Anchor")));
			this.HelpProgLabel.AutoSize = ((bool)(resources.GetObject("HelpProgLabel.AutoSize")));
			this.HelpProgLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HelpProgLabel.Dock")));
			this.HelpProgLabel.Enabled = ((bool)(resources.GetObject("HelpProgLabel.Enabled")));
			this.HelpProgLabel.Font = ((System.Drawing.Font)(resources.GetObject("HelpProgLabel.Font")));
			this.HelpProgLabel.Image = ((System.Drawing.Image)(resources.GetObject("HelpProgLabel.Image")));
			this.HelpProgLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HelpProgLabel.ImageAlign")));
			this.HelpProgLabel.ImageIndex = ((int)(resources.GetObject("HelpProgLabel.ImageIndex")));
			this.HelpProgLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HelpProgLabel.ImeMode")));
			this.HelpProgLabel.Location = ((System.Drawing.Point)(resources.GetObject("HelpProgLabel.Location")));
			this.HelpProgLabel.Name = "HelpProgLabel";
			this.HelpProgLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HelpProgLabel.RightToLeft")));
			this.HelpProgLabel.Size = ((System.Drawing.Size)(resources.GetObject("HelpProgLabel.Size")));
			this.HelpProgLabel.TabIndex = ((int)(resources.GetObject("HelpProgLabel.TabIndex")));
			this.HelpProgLabel.Text = resources.GetString("HelpProgLabel.Text");
			this.HelpProgLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HelpProgLabel.TextAlign")));
			this.HelpProgLabel.Visible = ((bool)(resources.GetObject("HelpProgLabel.Visible")));
			// 
			// DB2VSHelpReg
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.HelpProgLabel,
																		  this.HelpRegProgressBar});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "DB2VSHelpReg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}

		[STAThread]
		static void Main(string[] args)
		{
			// With no arguments, the form is built with a null file name in register mode, using
			// the UI culture and quiet mode.
			string xmlInputFileName=null;
			bool register=true;
			string language=null;
			string tempArg;
			bool enableVerbose=false;
			try
			{
				if ((args!=null) && args.Length>0)
				{
					xmlInputFileName=args[0];
					if (args.Length>1)
					{
						// Switches compare case-insensitively through ToLower, so "-R" counts as
						// "-r".
						tempArg = args[1].ToLower();
					// Only the first switch is checked; later unknown tokens fall to the language
					// branch below.
					if(!tempArg.Equals("-r") && !tempArg.Equals("-u") && 
						!tempArg.Equals("-l") && !tempArg.Equals("-v"))
					{
						MessageBox.Show(CNLS.loadString("ERR_INVALID_SWITCH"),
							CNLS.loadString("ERR_TITLE_ERROR"));
						return;
					}
						// The loop starts again at index 1, so the first switch is also applied.
						// Any other token takes the next argument as the language and skips it:
						// "help.xml -u -l fr" gives unregister with "fr". A final token with
						// nothing after it is ignored.
						for (int i=1;i<args.Length;i++)
					{
						tempArg=args[i];
						if( tempArg.ToLower().Equals("-r") ||
							tempArg.ToLower().Equals("-u") )
						{
							// The last -r or -u given wins.
							register = !(tempArg.ToLower().Equals("-u"));
						} 
						else if(tempArg.ToLower().Equals("-v"))
						{
							enableVerbose=true;
						}
						else if (args.Length > (i+1) )
						{
							language = args[i+1];
							i++;
						}
					}
				}
				}
				// The constructor performs the whole run, and the form is never passed to
				// Application.Run, so no message loop keeps it open.
				new DB2VSHelpReg(xmlInputFileName,register,language,enableVerbose);
			}
			catch(Exception e)
			{
				// Exit code 1 marks a failure before the form was built.
				System.Console.WriteLine(e.Message);
				System.Environment.Exit(1);
			}
		}
	}

}
