using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ftps_tray
{
	/// <summary>
	/// Lists the clients connected to the live server, refreshed while the window is open.
	/// </summary>
	public class admin : System.Windows.Forms.Form
	{
		private ftps.ftp_server server;
		private System.Windows.Forms.ListView clients;
		private System.Windows.Forms.ColumnHeader addresscolumn;
		private System.Windows.Forms.ColumnHeader usercolumn;
		private System.Windows.Forms.Timer refreshtimer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public admin(ftps.ftp_server srv)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			server = srv;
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
			this.components = new System.ComponentModel.Container();
			this.clients = new System.Windows.Forms.ListView();
			this.addresscolumn = new System.Windows.Forms.ColumnHeader();
			this.usercolumn = new System.Windows.Forms.ColumnHeader();
			this.refreshtimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// clients
			// 
			this.clients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.clients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.addresscolumn,
																					  this.usercolumn});
			this.clients.FullRowSelect = true;
			this.clients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.clients.Location = new System.Drawing.Point(8, 8);
			this.clients.MultiSelect = false;
			this.clients.Name = "clients";
			this.clients.Size = new System.Drawing.Size(280, 280);
			this.clients.TabIndex = 0;
			this.clients.View = System.Windows.Forms.View.Details;
			// 
			// addresscolumn
			// 
			this.addresscolumn.Text = "IP Address";
			this.addresscolumn.Width = 140;
			// 
			// usercolumn
			// 
			this.usercolumn.Text = "User";
			this.usercolumn.Width = 138;
			// 
			// refreshtimer
			// 
			this.refreshtimer.Interval = 1000;
			this.refreshtimer.Tick += new System.EventHandler(this.refreshtimer_Tick);
			// 
			// admin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 296);
			this.Controls.Add(this.clients);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "admin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Server Status";
			this.Load += new System.EventHandler(this.admin_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void admin_Load(object sender, System.EventArgs e)
		{
			listclients();
			refreshtimer.Enabled = true;
		}

		private void refreshtimer_Tick(object sender, System.EventArgs e)
		{
			listclients();
		}

		/// <summary>
		/// Fills the list anew from a snapshot of the server's clients, one row each with its
		/// "address:port" and login name.
		/// </summary>
		private void listclients()
		{
			clients.BeginUpdate();
			clients.Items.Clear();
			foreach (ftps.ftp_session_info session in server.getinfo().clientlist)
			{
				ListViewItem item = new ListViewItem(session.remotehost);
				item.SubItems.Add(session.username);
				clients.Items.Add(item);
			}
			clients.EndUpdate();
		}
	}
}
