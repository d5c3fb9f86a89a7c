/*
 * Shows a modal dialog that lists the logical drives so the user can pick the card reader's drive,
 * and returns the chosen root string. go stores any preselected value in driveletter and shows the
 * form. The Load handler fills the list and selects the matching entry, or else the last drive. Ok
 * copies the selection back into driveletter before closing, and go returns that field after
 * disposing the form.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace wt1c
{
	/// <summary>
	/// Summary description for driveselect.
	/// </summary>
	public class driveselect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label instructions;
		private System.Windows.Forms.ComboBox volume;
		private System.Windows.Forms.Button okay;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the preselected drive on entry and the chosen one after Ok.
		/// </summary>
		protected string driveletter = null;
		public driveselect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.instructions = new System.Windows.Forms.Label();
			this.volume = new System.Windows.Forms.ComboBox();
			this.okay = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// instructions
			// 
			this.instructions.Location = new System.Drawing.Point(8, 8);
			this.instructions.Name = "instructions";
			this.instructions.Size = new System.Drawing.Size(120, 40);
			this.instructions.TabIndex = 0;
			this.instructions.Text = "Please select the drive letter that is assigned to your CF card reader.";
			// 
			// volume
			// 
			this.volume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.volume.Location = new System.Drawing.Point(136, 16);
			this.volume.Name = "volume";
			this.volume.Size = new System.Drawing.Size(64, 21);
			this.volume.TabIndex = 1;
			// 
			// okay
			// 
			this.okay.Location = new System.Drawing.Point(72, 56);
			this.okay.Name = "okay";
			this.okay.TabIndex = 2;
			this.okay.Text = "&Ok";
			this.okay.Click += new System.EventHandler(this.okay_Click);
			// 
			// driveselect
			// 
			this.AcceptButton = this.okay;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(218, 86);
			this.ControlBox = false;
			this.Controls.Add(this.okay);
			this.Controls.Add(this.volume);
			this.Controls.Add(this.instructions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "driveselect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select CF Reader Volume";
			this.Load += new System.EventHandler(this.driveselect_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void driveselect_Load(object sender, System.EventArgs e)
		{
			string[] drives = Directory.GetLogicalDrives();
			this.volume.BeginUpdate();
			foreach (string now in drives){
				this.volume.Items.Add(now);
			}
			// Defaults to the last drive. With no drives this is -1, so nothing is selected and Ok
			// yields null.
			this.volume.SelectedIndex = volume.Items.Count - 1;
			if (this.driveletter!=null){
				for (int i = 0; i<volume.Items.Count; ++i){
					// An exact, case-sensitive string match, so a preselect must be written as
					// GetLogicalDrives returns it, e.g. "E:\".
					if ((string)this.volume.Items[i]==this.driveletter){
						this.volume.SelectedIndex = i;
						break;
					}
				}
			}
			this.volume.EndUpdate();
		}

		private void okay_Click(object sender, System.EventArgs e)
		{
			this.driveletter = (string)volume.SelectedItem;
			this.Close();
		}

		public static string go(){
			return driveselect.go(null);
		}
		public static string go(string preselect){
			driveselect chooser = new driveselect();
			chooser.driveletter = preselect;
			chooser.ShowDialog();
			chooser.Dispose();
			return chooser.driveletter;
		}
	}
}
