/*
 * Keeps a table of host names and addresses in hosts.cfg, in the current directory, one
 * "name=address" line per entry, and lets the user create, replace or delete entries. On load the
 * form fills the list view from that file, and fills the address box with the addresses of the
 * server's connected clients. Selecting a row copies it into the edit fields and enables Replace
 * and Delete. Each button changes the list view first and then calls savelist, which rewrites the
 * whole file from the list view, so after every edit the file matches the rows on screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace ftps_tray
{
	/// <summary>
	/// Summary description for hostlist.
	/// </summary>
	public class hostlist : System.Windows.Forms.Form
	{
        /// <summary>
        /// Server state passed in by the caller; it is read only once, in hostlist_Load, to offer
        /// the currently connected clients as addresses.
        /// </summary>
        private ftps.ftp_server_info server;
        private System.Windows.Forms.ListView assignedhosts;
        private System.Windows.Forms.GroupBox createhost;
        private System.Windows.Forms.ComboBox connectedclient;
        private System.Windows.Forms.Label ipa_label;
        private System.Windows.Forms.Label hostlabel;
        private System.Windows.Forms.TextBox hostname;
        private System.Windows.Forms.Button create_button;
        private System.Windows.Forms.Button replacebutton;
        private System.Windows.Forms.Button delete_button;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public hostlist(ftps.ftp_server_info srvinfo)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            server = srvinfo;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(hostlist));
			this.assignedhosts = new System.Windows.Forms.ListView();
			this.createhost = new System.Windows.Forms.GroupBox();
			this.connectedclient = new System.Windows.Forms.ComboBox();
			this.ipa_label = new System.Windows.Forms.Label();
			this.hostlabel = new System.Windows.Forms.Label();
			this.hostname = new System.Windows.Forms.TextBox();
			this.create_button = new System.Windows.Forms.Button();
			this.replacebutton = new System.Windows.Forms.Button();
			this.delete_button = new System.Windows.Forms.Button();
			this.createhost.SuspendLayout();
			this.SuspendLayout();
			// 
			// assignedhosts
			// 
			this.assignedhosts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.assignedhosts.FullRowSelect = true;
			this.assignedhosts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.assignedhosts.HideSelection = false;
			this.assignedhosts.Location = new System.Drawing.Point(8, 8);
			this.assignedhosts.MultiSelect = false;
			this.assignedhosts.Name = "assignedhosts";
			this.assignedhosts.Size = new System.Drawing.Size(280, 280);
			this.assignedhosts.TabIndex = 5;
			this.assignedhosts.View = System.Windows.Forms.View.Details;
			this.assignedhosts.SelectedIndexChanged += new System.EventHandler(this.assignedhosts_SelectedIndexChanged);
			// 
			// createhost
			// 
			this.createhost.Controls.Add(this.delete_button);
			this.createhost.Controls.Add(this.replacebutton);
			this.createhost.Controls.Add(this.create_button);
			this.createhost.Controls.Add(this.hostname);
			this.createhost.Controls.Add(this.hostlabel);
			this.createhost.Controls.Add(this.ipa_label);
			this.createhost.Controls.Add(this.connectedclient);
			this.createhost.Location = new System.Drawing.Point(8, 288);
			this.createhost.Name = "createhost";
			this.createhost.Size = new System.Drawing.Size(280, 104);
			this.createhost.TabIndex = 1;
			this.createhost.TabStop = false;
			this.createhost.Text = "Create Host";
			// 
			// connectedclient
			// 
			this.connectedclient.Location = new System.Drawing.Point(72, 40);
			this.connectedclient.Name = "connectedclient";
			this.connectedclient.Size = new System.Drawing.Size(200, 21);
			this.connectedclient.TabIndex = 1;
			// 
			// ipa_label
			// 
			this.ipa_label.Location = new System.Drawing.Point(8, 40);
			this.ipa_label.Name = "ipa_label";
			this.ipa_label.Size = new System.Drawing.Size(64, 23);
			this.ipa_label.TabIndex = 1;
			this.ipa_label.Text = "IP Address:";
			this.ipa_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// hostlabel
			// 
			this.hostlabel.Location = new System.Drawing.Point(8, 16);
			this.hostlabel.Name = "hostlabel";
			this.hostlabel.Size = new System.Drawing.Size(64, 23);
			this.hostlabel.TabIndex = 2;
			this.hostlabel.Text = "Host Name:";
			this.hostlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// hostname
			// 
			this.hostname.Location = new System.Drawing.Point(72, 16);
			this.hostname.Name = "hostname";
			this.hostname.Size = new System.Drawing.Size(200, 20);
			this.hostname.TabIndex = 0;
			this.hostname.Text = "";
			// 
			// create_button
			// 
			this.create_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.create_button.Location = new System.Drawing.Point(8, 72);
			this.create_button.Name = "create_button";
			this.create_button.TabIndex = 2;
			this.create_button.Text = "&Create";
			this.create_button.Click += new System.EventHandler(this.create_button_Click);
			// 
			// replacebutton
			// 
			this.replacebutton.Enabled = false;
			this.replacebutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.replacebutton.Location = new System.Drawing.Point(104, 72);
			this.replacebutton.Name = "replacebutton";
			this.replacebutton.TabIndex = 3;
			this.replacebutton.Text = "&Replace";
			this.replacebutton.Click += new System.EventHandler(this.replacebutton_Click);
			// 
			// delete_button
			// 
			this.delete_button.Enabled = false;
			this.delete_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.delete_button.Location = new System.Drawing.Point(192, 72);
			this.delete_button.Name = "delete_button";
			this.delete_button.TabIndex = 4;
			this.delete_button.Text = "&Delete";
			this.delete_button.Click += new System.EventHandler(this.delete_button_Click);
			// 
			// hostlist
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 396);
			this.Controls.Add(this.createhost);
			this.Controls.Add(this.assignedhosts);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "hostlist";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure Local Hosts";
			this.Load += new System.EventHandler(this.hostlist_Load);
			this.createhost.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        private void hostlist_Load(object sender, System.EventArgs e)
        {
            assignedhosts.BeginUpdate();
            // The columns are added before the file is read, so the list has headers whether or
            // not the file could be read.
            assignedhosts.Columns.Add("Host Name", 140, HorizontalAlignment.Left);
            assignedhosts.Columns.Add("IP Address", 140, HorizontalAlignment.Left);
            // Declared outside the try so the catch can close a reader that was opened before a
            // later read failed.
            StreamReader cfgFile = null;
            try
            {
                // force creation of the file if possible
                if (!File.Exists("hosts.cfg"))
                    File.Create("hosts.cfg").Close();
                
                cfgFile = new StreamReader("hosts.cfg", Encoding.ASCII);
                
                string line;
                while ((line = cfgFile.ReadLine()) != null) 
                {
                    // Each line is "host=address", split at the first '='; a line without '='
                    // names no host and is skipped, as the server skips it.
                    if (line.IndexOf("=") == -1)
                        continue;
                    string host = line.Substring(0, line.IndexOf("="));
                    string ipad = line.Substring(line.IndexOf("=")+1);
                    ListViewItem item = new ListViewItem(host);
                    item.SubItems.Add(ipad);
                    assignedhosts.Items.Add(item);
                }
                cfgFile.Close();
            }
            catch (Exception)
            {
                // Rows read before the failure stay in the list; the catch does not rethrow, so
                // EndUpdate and the client list below still run.
                if (cfgFile != null)
                    cfgFile.Close();
                MessageBox.Show("Check permissions in the ALMELIX program directory.","Could not open Hosts file!");
            }
            assignedhosts.EndUpdate();
            foreach (ftps.ftp_session_info session in server.clientlist)
            {
                connectedclient.Items.Add(session.remotehost.Substring(0, session.remotehost.IndexOf(":")) + " [" + session.username + "]");
            }
        }

        private void assignedhosts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // MultiSelect is off, so there is at most one selected row; zero means the selection
            // was cleared, and then Replace and Delete, which use SelectedItems[0], are disabled.
            if (assignedhosts.SelectedItems.Count == 0)
            {
                hostname.Text = "";
                connectedclient.Text = "";
                replacebutton.Enabled = false;
                delete_button.Enabled = false;
            }
            else
            {
                hostname.Text = assignedhosts.SelectedItems[0].Text;
                // Sets the combo box's text rather than selecting an item, because a stored
                // address need not match any connected client's "address [user]" entry.
                connectedclient.Text = assignedhosts.SelectedItems[0].SubItems[1].Text;
                replacebutton.Enabled = true;
                delete_button.Enabled = true;
            }
        }

        private void create_button_Click(object sender, System.EventArgs e)
        {
            // No check is made for an empty or duplicate host name; the name is written exactly
            // as typed, and of a picked client's "address [user]" only the address is kept.
            assignedhosts.Items.Add(hostname.Text).SubItems.Add(connectedclient.Text.Split(' ')[0]);
            savelist();
        }

        private void replacebutton_Click(object sender, System.EventArgs e)
        {
            // Only reachable while a row is selected, since Replace is enabled only then.
            assignedhosts.SelectedItems[0].Text = hostname.Text;
            assignedhosts.SelectedItems[0].SubItems[1].Text = connectedclient.Text.Split(' ')[0];
            savelist();
        }

        private void delete_button_Click(object sender, System.EventArgs e)
        {
            // Delete is enabled only while a row is selected, so SelectedItems[0] exists here.
            assignedhosts.Items.Remove(assignedhosts.SelectedItems[0]);
            savelist();
        }

        private void savelist()
        {
            // false means the file is overwritten rather than appended, so rows removed from the
            // list view disappear from the file.
            StreamWriter writer = new StreamWriter("hosts.cfg",false);
            
            foreach (ListViewItem item in assignedhosts.Items)
            {
                // SubItems[1] exists for every row, because both loading and Create add exactly
                // one subitem.
                writer.WriteLine(item.Text + "=" + item.SubItems[1].Text);
            }
            writer.Close();
        }
	}
}
