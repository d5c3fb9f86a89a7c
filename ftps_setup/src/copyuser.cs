/*
 * Wizard page that lets the administrator either create a user from scratch or base it on an
 * existing user. The constructor lists the bare names of the .usr files in the current directory,
 * and disables the copy option when there are none. Checking the copy option enables that list. On
 * Next, a chosen name becomes an ftpuser, built with an empty second argument, and the form hides
 * itself. getuser then hands that object back, or null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


using ftps;


namespace ftps_setup
{
	/// <summary>
	/// Summary description for copyuser.
	/// </summary>
	public class copyuser : ftps_setup.user_template
	{
		private System.Windows.Forms.RadioButton newparams;
		private System.Windows.Forms.RadioButton copyparams;
		private System.Windows.Forms.Label newparams_label;
		private System.Windows.Forms.Label copyparams_label;
		private System.Windows.Forms.ListBox existingusers;

		// place to store the pointer to the user to copy from
		private ftpuser olduser;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public copyuser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string helpstring = "To aid in adding additional users, this wizard allows administrators to copy ";
			helpstring += "the parameters from another user.  This allows one to carefully setup a single user ";
			helpstring += "and then add additional users with only a few clicks.  If you wish to create a completely ";
			helpstring += "new user, leave the 'Enter New Parameters' item checked.  Otherwise, click on the ";
			helpstring += "'Copy Parameters from an Existing User' item and select a user to copy parameters from.";

			sethelplabel(helpstring);

			// The search uses the process's current working directory, so the list depends on
			// where the program was started.
			string[] usrfiles = Directory.GetFiles(".","*.usr");
			
			// With no files, only "Enter New Parameters" remains selectable, and the list below
			// stays empty.
			if (usrfiles.Length == 0)
			{
				// no user files to copy from
				copyparams.Enabled = false;
			}

			
			int index = 0;
			while(index < usrfiles.Length) 
			{
				// Strips the directory and the ".usr" extension, so "./alice.usr" lists as
				// "alice". IndexOf finds the first ".usr", so a name holding that text earlier
				// would be cut short.
				existingusers.Items.Add(usrfiles[index].Substring( usrfiles[index].LastIndexOf(Path.DirectorySeparatorChar)+1,
							usrfiles[index].IndexOf(".usr") - usrfiles[index].LastIndexOf(Path.DirectorySeparatorChar) -1 ) );
				index++;
			}
			
			// Null means there is no user to copy from. It changes only when Next is clicked with
			// copy checked and an item selected.
			olduser = null;
			

		}

		/// <summary>
		/// Read this after Next has hidden the form. It returns null unless a copy source was
		/// chosen.
		/// </summary>
		public ftps.ftpuser getuser()
		{
			return olduser;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.existingusers = new System.Windows.Forms.ListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.copyparams = new System.Windows.Forms.RadioButton();
			this.newparams = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.newparams_label = new System.Windows.Forms.Label();
			this.copyparams_label = new System.Windows.Forms.Label();
			this.border.SuspendLayout();
			this.panel1.SuspendLayout();
			// 
			// nextbutton
			// 
			this.nextbutton.Name = "nextbutton";
			this.nextbutton.Click += new System.EventHandler(this.nextbutton_Click);
			// 
			// cancelbutton
			// 
			this.cancelbutton.Name = "cancelbutton";
			// 
			// border
			// 
			this.border.Controls.Add(this.label1);
			this.border.Controls.Add(this.panel1);
			this.border.Controls.Add(this.existingusers);
			this.border.Name = "border";
			this.border.Controls.SetChildIndex(this.existingusers, 0);
			this.border.Controls.SetChildIndex(this.panel1, 0);
			this.border.Controls.SetChildIndex(this.label1, 0);
			this.border.Controls.SetChildIndex(this.nextbutton, 0);	
			this.border.Controls.SetChildIndex(this.cancelbutton, 0);
			// 
			// existingusers
			// 
			this.existingusers.Enabled = false;
			this.existingusers.Location = new System.Drawing.Point(272, 224);
			this.existingusers.Name = "existingusers";
			this.existingusers.Size = new System.Drawing.Size(304, 134);
			this.existingusers.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.copyparams_label);
			this.panel1.Controls.Add(this.newparams_label);
			this.panel1.Controls.Add(this.newparams);
			this.panel1.Controls.Add(this.copyparams);
			this.panel1.Location = new System.Drawing.Point(272, 56);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(304, 144);
			this.panel1.TabIndex = 8;
			// 
			// copyparams
			// 
			this.copyparams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.copyparams.Location = new System.Drawing.Point(24, 64);
			this.copyparams.Name = "copyparams";
			this.copyparams.Size = new System.Drawing.Size(240, 24);
			this.copyparams.TabIndex = 0;
			this.copyparams.Text = "Copy Parameters from an Existing User";
			this.copyparams.CheckedChanged += new System.EventHandler(this.copyparams_CheckedChanged);
			// 
			// newparams
			// 
			this.newparams.Checked = true;
			this.newparams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.newparams.Location = new System.Drawing.Point(24, 8);
			this.newparams.Name = "newparams";
			this.newparams.Size = new System.Drawing.Size(184, 24);
			this.newparams.TabIndex = 1;
			this.newparams.TabStop = true;
			this.newparams.Text = "Enter New Parameters";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(272, 200);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 23);
			this.label1.TabIndex = 9;
			this.label1.Text = "Select user to copy from:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// newparams_label
			// 
			this.newparams_label.Location = new System.Drawing.Point(48, 32);
			this.newparams_label.Name = "newparams_label";
			this.newparams_label.Size = new System.Drawing.Size(232, 32);
			this.newparams_label.TabIndex = 2;
			this.newparams_label.Text = "Enter a new set of parameters and create the new user from scratch.";
			// 
			// copyparams_label
			// 
			this.copyparams_label.Location = new System.Drawing.Point(48, 88);
			this.copyparams_label.Name = "copyparams_label";
			this.copyparams_label.Size = new System.Drawing.Size(248, 48);
			this.copyparams_label.TabIndex = 3;
			this.copyparams_label.Text = "Create the new user by copying the parameters from another user.  This allows the" +
				" administrator to create a single user and then use it as a template for others." +
				"";
			// 
			// copyuser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "copyuser";
			this.border.ResumeLayout(false);
			this.panel1.ResumeLayout(false);

		}
		#endregion

		private void copyparams_CheckedChanged(object sender, System.EventArgs e)
		{
			// The list starts disabled in InitializeComponent. The radio buttons share panel1, so
			// checking newparams unchecks copyparams, fires this handler and disables the list
			// again.
			if (copyparams.Checked)
			{
				existingusers.Enabled = true;
			}
			else
			{
				existingusers.Enabled = false;
			}
			
		}

		private void nextbutton_Click(object sender, System.EventArgs e)
		{
			// Copy checked with nothing selected leaves olduser unchanged: still null unless an
			// earlier click set it.
			if (copyparams.Checked && existingusers.SelectedItem != null)
			{
				olduser = new ftpuser(existingusers.SelectedItem.ToString(),"");
			}

            // Hide rather than Close keeps the form and olduser alive for getuser.
            Hide();

        }
	}
}
