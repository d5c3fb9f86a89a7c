/*
 * A fixed-size about dialog. InitializeComponent builds a bold title, a description and a flat OK
 * button. That button is both AcceptButton and CancelButton with DialogResult OK, so Enter, Escape
 * or a click each close a ShowDialog call with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ftps_tray
{
	/// <summary>
	/// Plain about box, closed by its OK button.
	/// </summary>
	public class about : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label title;
		private System.Windows.Forms.Label description;
		private System.Windows.Forms.Button okay;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public about()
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
			// components is never assigned in InitializeComponent and so stays null here, which
			// leaves only the base class to release the controls.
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
			this.title = new System.Windows.Forms.Label();
			this.description = new System.Windows.Forms.Label();
			this.okay = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// title
			// 
			this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.title.Location = new System.Drawing.Point(8, 8);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(264, 23);
			this.title.TabIndex = 0;
			this.title.Text = "ALMELIX FTP Server";
			this.title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// description
			// 
			this.description.Location = new System.Drawing.Point(8, 32);
			this.description.Name = "description";
			this.description.Size = new System.Drawing.Size(264, 40);
			this.description.TabIndex = 1;
			this.description.Text = "Receives pictures from camera wireless transmitters.";
			// 
			// okay
			// 
			this.okay.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okay.Location = new System.Drawing.Point(200, 80);
			this.okay.Name = "okay";
			this.okay.TabIndex = 2;
			this.okay.Text = "&OK";
			// 
			// about
			// 
			this.AcceptButton = this.okay;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okay;
			this.ClientSize = new System.Drawing.Size(282, 112);
			this.Controls.Add(this.okay);
			this.Controls.Add(this.description);
			this.Controls.Add(this.title);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "about";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
