/*
 * Shared frame for the user-editing wizard pages: a borderless, topmost 600x400 form with a header
 * image, a help sidebar, and Next and Cancel buttons. Subclasses add their controls to the
 * protected border panel, fill the sidebar through sethelplabel, and attach their own Next
 * handler, since none is wired here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


namespace ftps_setup
{
	public class user_template : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button nextbutton;
		protected System.Windows.Forms.Button cancelbutton;
		private System.Windows.Forms.Label helplabel;
		private System.Windows.Forms.PictureBox header;
		private System.Windows.Forms.Panel sidebar;
		protected System.Windows.Forms.Panel border;
		public bool canceled = false;

		private System.ComponentModel.Container components = null;

		public user_template()
		{
			InitializeComponent();
			// clear all help labels by default

			sethelplabel("");
		}

		protected void sethelplabel(string template)
		{
			this.helplabel.Text=template;
		}

		protected override void Dispose( bool disposing  )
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

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(user_template));
			this.nextbutton = new System.Windows.Forms.Button();
			this.cancelbutton = new System.Windows.Forms.Button();
			this.helplabel = new System.Windows.Forms.Label();
			this.header = new System.Windows.Forms.PictureBox();
			this.sidebar = new System.Windows.Forms.Panel();
			this.border = new System.Windows.Forms.Panel();
			this.sidebar.SuspendLayout();
			this.border.SuspendLayout();
			this.SuspendLayout();
			//
			// nextbutton
			//
			this.nextbutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.nextbutton.Location = new System.Drawing.Point(480, 368);
			this.nextbutton.Name = "nextbutton";
			this.nextbutton.Size = new System.Drawing.Size(104, 23);
			this.nextbutton.TabIndex = 1;
			this.nextbutton.Text = "Next &>>";
			//
			// cancelbutton
			//
			this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelbutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelbutton.Location = new System.Drawing.Point(400, 368);
			this.cancelbutton.Name = "cancelbutton";
			this.cancelbutton.TabIndex = 2;
			this.cancelbutton.Text = "&Cancel";
			this.cancelbutton.Click += new System.EventHandler(this.cancelbutton_Click);
			//
			// helplabel
			//
			this.helplabel.BackColor = System.Drawing.SystemColors.Highlight;
			this.helplabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helplabel.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.helplabel.Location = new System.Drawing.Point(8, 48);
			this.helplabel.Name = "helplabel";
			this.helplabel.Size = new System.Drawing.Size(208, 344);
			this.helplabel.TabIndex = 3;
			this.helplabel.Text = "User accounts";
			//
			// header
			//
			this.header.Image = ((System.Drawing.Image)(resources.GetObject("header.Image")));
			this.header.Location = new System.Drawing.Point(0, 8);
			this.header.Name = "header";
			this.header.Size = new System.Drawing.Size(600, 32);
			this.header.TabIndex = 4;
			this.header.TabStop = false;
			//
			// sidebar
			//
			this.sidebar.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.sidebar.Controls.Add(this.helplabel);
			this.sidebar.Location = new System.Drawing.Point(8, 0);
			this.sidebar.Name = "sidebar";
			this.sidebar.Size = new System.Drawing.Size(225, 400);
			this.sidebar.TabIndex = 5;
			//
			// border
			//
			this.border.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.border.Controls.Add(this.header);
			this.border.Controls.Add(this.sidebar);
			this.border.Controls.Add(this.cancelbutton);
			this.border.Controls.Add(this.nextbutton);
			this.border.Location = new System.Drawing.Point(0, 0);
			this.border.Name = "border";
			this.border.Size = new System.Drawing.Size(600, 400);
			this.border.TabIndex = 6;
			//
			// user_template
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.border);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "user_template";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit Users";
			this.TopMost = true;
			this.sidebar.ResumeLayout(false);
			this.border.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cancelbutton_Click(object sender, System.EventArgs e)
		{
			// Only sets the flag; the form closes through the button's Cancel DialogResult when it
			// is shown modally.
			canceled=true;
		}
	}
}
