/*
 * A settings dialog that loads key=value lines from setup.cfg in the working directory into its
 * controls, then rewrites that file when OK is confirmed. The constructor and okay_Click share one
 * format: a setting is written only when it differs from the form's default, and missing keys
 * leave the designer defaults in place. The MouseHover handlers replace the text of the help label
 * with an explanation of the field under the pointer.
 */
namespace ftps_tray
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ftps;

	/// <summary>
	/// Summary description for serverconfig.
	/// </summary>
	public class serverconfig : System.Windows.Forms.Form
	{
		private ftp_server server;
		private System.Windows.Forms.Label rootlabel;
		private System.Windows.Forms.TextBox root;
		private System.Windows.Forms.CheckBox runatstartup;
		private System.Windows.Forms.Button okay;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.GroupBox helpbox;
		private System.Windows.Forms.GroupBox optionbox;
		private System.Windows.Forms.GroupBox overwrite_box;
		private System.Windows.Forms.Label thresh_label;
		private System.Windows.Forms.Label bytelabel;
		private System.Windows.Forms.CheckBox fullfile;
		private System.Windows.Forms.TextBox threshold;
		private System.Windows.Forms.Label help;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public serverconfig(ftp_server srv)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			server=srv;
			
			// Any failure while reading, such as a missing setup.cfg, is swallowed, and the
			// controls keep their designer defaults.
			try
			{
				System.IO.StreamReader fcfg=new System.IO.StreamReader("setup.cfg");
				string line;
				while((line=fcfg.ReadLine())!=null)
				{
					// Keys are matched by prefix, so for autostart only the exact value 0 unchecks
					// the box; any other autostart line leaves it checked.
					if(line.StartsWith("root="))
						root.Text=line.Substring(5);
					else if(line.StartsWith("autostart=0"))
						runatstartup.Checked=false;
					else if(line.StartsWith("equivthresh="))
					{
						// 12 is the length of "equivthresh=", so "equivthresh=4096" yields "4096".
						// A value of "0" keeps whole-file comparison and leaves the box disabled.
						string thresh=line.Substring(12);
						if(thresh!="0")
						{
							threshold.Text=thresh;
							threshold.Enabled=true;
							// Unchecking here also fires fullfile_CheckedChanged, which enables
							// the threshold box again.
							fullfile.Checked=false;
						}
					}
				}
				fcfg.Close();
			}catch(Exception){}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(serverconfig));
			this.rootlabel = new System.Windows.Forms.Label();
			this.root = new System.Windows.Forms.TextBox();
			this.runatstartup = new System.Windows.Forms.CheckBox();
			this.okay = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.helpbox = new System.Windows.Forms.GroupBox();
			this.optionbox = new System.Windows.Forms.GroupBox();
			this.overwrite_box = new System.Windows.Forms.GroupBox();
			this.thresh_label = new System.Windows.Forms.Label();
			this.threshold = new System.Windows.Forms.TextBox();
			this.bytelabel = new System.Windows.Forms.Label();
			this.fullfile = new System.Windows.Forms.CheckBox();
			this.help = new System.Windows.Forms.Label();
			this.helpbox.SuspendLayout();
			this.optionbox.SuspendLayout();
			this.overwrite_box.SuspendLayout();
			this.SuspendLayout();
			// 
			// rootlabel
			// 
			this.rootlabel.Location = new System.Drawing.Point(8, 16);
			this.rootlabel.Name = "rootlabel";
			this.rootlabel.Size = new System.Drawing.Size(72, 23);
			this.rootlabel.TabIndex = 0;
			this.rootlabel.Text = "Root Folder:";
			this.rootlabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// root
			// 
			this.root.Location = new System.Drawing.Point(80, 16);
			this.root.Name = "root";
			this.root.Size = new System.Drawing.Size(192, 20);
			this.root.TabIndex = 1;
			this.root.Text = "";
			this.root.MouseHover += new System.EventHandler(this.root_MouseHover);
			// 
			// runatstartup
			// 
			this.runatstartup.Checked = true;
			this.runatstartup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.runatstartup.Location = new System.Drawing.Point(80, 40);
			this.runatstartup.Name = "runatstartup";
			this.runatstartup.Size = new System.Drawing.Size(152, 24);
			this.runatstartup.TabIndex = 2;
			this.runatstartup.Text = "Start server automatically";
			this.runatstartup.MouseHover += new System.EventHandler(this.runatstartup_MouseHover);
			// 
			// okay
			// 
			this.okay.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.okay.Location = new System.Drawing.Point(128, 314);
			this.okay.Name = "okay";
			this.okay.TabIndex = 3;
			this.okay.Text = "&OK";
			this.okay.Click += new System.EventHandler(this.okay_Click);
			// 
			// cancel
			// 
			this.cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cancel.Location = new System.Drawing.Point(208, 314);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 4;
			this.cancel.Text = "&Cancel";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// helpbox
			// 
			this.helpbox.Controls.Add(this.help);
			this.helpbox.Location = new System.Drawing.Point(0, 144);
			this.helpbox.Name = "helpbox";
			this.helpbox.Size = new System.Drawing.Size(288, 168);
			this.helpbox.TabIndex = 5;
			this.helpbox.TabStop = false;
			this.helpbox.Text = "Help";
			// 
			// optionbox
			// 
			this.optionbox.Controls.Add(this.root);
			this.optionbox.Controls.Add(this.runatstartup);
			this.optionbox.Controls.Add(this.rootlabel);
			this.optionbox.Location = new System.Drawing.Point(0, 0);
			this.optionbox.Name = "optionbox";
			this.optionbox.Size = new System.Drawing.Size(288, 72);
			this.optionbox.TabIndex = 6;
			this.optionbox.TabStop = false;
			this.optionbox.Text = "Options";
			// 
			// overwrite_box
			// 
			this.overwrite_box.Controls.Add(this.fullfile);
			this.overwrite_box.Controls.Add(this.bytelabel);
			this.overwrite_box.Controls.Add(this.threshold);
			this.overwrite_box.Controls.Add(this.thresh_label);
			this.overwrite_box.Location = new System.Drawing.Point(0, 72);
			this.overwrite_box.Name = "overwrite_box";
			this.overwrite_box.Size = new System.Drawing.Size(288, 72);
			this.overwrite_box.TabIndex = 7;
			this.overwrite_box.TabStop = false;
			this.overwrite_box.Text = "Overwrite Protection";
			// 
			// thresh_label
			// 
			this.thresh_label.Location = new System.Drawing.Point(8, 16);
			this.thresh_label.Name = "thresh_label";
			this.thresh_label.Size = new System.Drawing.Size(128, 23);
			this.thresh_label.TabIndex = 0;
			this.thresh_label.Text = "Equivalence Threshold:";
			this.thresh_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.thresh_label.MouseHover += new System.EventHandler(this.threshold_MouseHover);
			// 
			// threshold
			// 
			this.threshold.Enabled = false;
			this.threshold.Location = new System.Drawing.Point(128, 16);
			this.threshold.Name = "threshold";
			this.threshold.Size = new System.Drawing.Size(112, 20);
			this.threshold.TabIndex = 1;
			this.threshold.Text = "0";
			this.threshold.MouseHover += new System.EventHandler(this.threshold_MouseHover);
			// 
			// bytelabel
			// 
			this.bytelabel.Location = new System.Drawing.Point(240, 16);
			this.bytelabel.Name = "bytelabel";
			this.bytelabel.Size = new System.Drawing.Size(40, 23);
			this.bytelabel.TabIndex = 2;
			this.bytelabel.Text = "Bytes";
			this.bytelabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bytelabel.MouseHover += new System.EventHandler(this.threshold_MouseHover);
			// 
			// fullfile
			// 
			this.fullfile.Checked = true;
			this.fullfile.CheckState = System.Windows.Forms.CheckState.Checked;
			this.fullfile.Location = new System.Drawing.Point(128, 40);
			this.fullfile.Name = "fullfile";
			this.fullfile.TabIndex = 3;
			this.fullfile.Text = "Entire File";
			this.fullfile.MouseHover += new System.EventHandler(this.fullfile_MouseHover);
			this.fullfile.CheckedChanged += new System.EventHandler(this.fullfile_CheckedChanged);
			// 
			// help
			// 
			this.help.Location = new System.Drawing.Point(8, 16);
			this.help.Name = "help";
			this.help.Size = new System.Drawing.Size(272, 144);
			this.help.TabIndex = 0;
			this.help.Text = "Suspend your mouse over a field for a detailed description.";
			// 
			// serverconfig
			// 
			this.AcceptButton = this.okay;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(292, 342);
			this.ControlBox = false;
			this.Controls.Add(this.overwrite_box);
			this.Controls.Add(this.optionbox);
			this.Controls.Add(this.helpbox);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.okay);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "serverconfig";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure Server";
			this.helpbox.ResumeLayout(false);
			this.optionbox.ResumeLayout(false);
			this.overwrite_box.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void okay_Click(object sender, System.EventArgs e)
		{
			if(!fullfile.Checked)
			{
				try
				{
					// The parsed value is discarded, because only the check matters. For example,
					// "4k" or a number beyond the range of long is rejected, and the dialog stays
					// open.
					long.Parse(threshold.Text);
				}catch(Exception)
				{
					MessageBox.Show("This field requires an integer value.","Invalid Equivalence Threshold Value");
					return;
				}
			}
			DialogResult result=MessageBox.Show("These changes will NOT take effect until the server is reopened.  Exit and restart the server at your earliest convenience.","Configuration Changes",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
			// Choosing Cancel on the warning returns to the form without writing anything.
			if(result!=DialogResult.Cancel)
			{
				try
				{
					// The file is truncated and rebuilt from the controls alone, so any other
					// lines it held are lost. A root of "/", the Entire File option and autostart
					// are defaults and are omitted, which mirrors how the constructor reads them
					// back.
					System.IO.StreamWriter config=new System.IO.StreamWriter("setup.cfg",false);
					if(root.Text!="/")
						config.WriteLine("root="+root.Text);
					if(!fullfile.Checked)
						config.WriteLine("equivthresh="+threshold.Text);
					if(!runatstartup.Checked)
						config.WriteLine("autostart=0");
					config.Close();
				}catch(Exception exc)
				{
					// The form still closes after a write error, so the edits are discarded.
					MessageBox.Show("Error: "+exc.Message,"Unable to write settings to setup.cfg file");
				}
				Close();
			}
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void fullfile_CheckedChanged(object sender, System.EventArgs e)
		{
			// The byte threshold can be edited only while whole-file comparison is off.
			if(fullfile.Checked)
				threshold.Enabled=false;
			else
				threshold.Enabled=true;
		}

		private void root_MouseHover(object sender, System.EventArgs e)
		{
			string text="The root folder is the directory in which all of the home directories are relative ";
			text+="to.  This parameter controls the location where files will be stored that are transmited ";
			text+="from remote clients.  If left blank, the path that the program is run from will be used as ";
			text+="the root folder.";
			help.Text=text;
		}

		private void runatstartup_MouseHover(object sender, System.EventArgs e)
		{
			string text="Controls whether the server starts to accept clients immediately on being run.  If ";
			text+="left unchecked, the user will have to manually start the server every time that the program ";
			text+="is started.";
			help.Text=text;
		}

		/// <summary>
		/// This handler is shared by the threshold label, its text box and the Bytes label.
		/// </summary>
		private void threshold_MouseHover(object sender, System.EventArgs e)
		{
			string text="When users enable overwrite protection, the server will automatically check to see if ";
			text+="any of the prior uploads of the same name were the same file.  This process requires that the ";
			text+="server open these files one by one and compare the contents until a difference is found.  This ";
			text+="parameter specifies how many bytes at the begining of the file will be checked before the file ";
			text+="is accepted.";
			help.Text=text;
		}

		private void fullfile_MouseHover(object sender, System.EventArgs e)
		{
			string text="When users enable overwrite protection, the server will automatically check to see if ";
			text+="any of the prior uploads of the same name were the same file.  This process requires that the ";
			text+="server open these files one by one and compare the contents until a difference is found.  If ";
			text+="this option is checked, the entire contents of the file will be compared to verify that they ";
			text+="are indeed the same file.  It is recomended that this option be left enabled unless there is ";
			text+="a shortage of resources, as use of another threshold could result in files being overwriten.";
			help.Text=text;
		}
	}
}
