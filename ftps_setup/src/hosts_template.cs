/*
 * Lets the user edit the hostname list kept in hosts.cfg. The constructor reads the file into the
 * hostnames and ipaddresses lists and into the existing list box. Selecting an item copies its
 * pair into the text boxes, and Add, Replace and Remove change only the in-memory copy. Save
 * rewrites the whole file from the lists and hides the form, while Cancel hides it without
 * writing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ftps_setup
{
	
	/// <summary>
	/// Edits the host list in hosts.cfg, one "name=address" line per entry. The hostnames and
	/// ipaddresses lists stay parallel, and list box item i+1 matches list index i because item 0
	/// is the "Add New Host..." entry.
	/// </summary>
	public class hosts_template : System.Windows.Forms.Form {
		private System.Collections.ArrayList hostnames;
		private System.Collections.ArrayList ipaddresses;
		
		private System.Windows.Forms.Panel border;
		private System.Windows.Forms.PictureBox banner;
		private System.Windows.Forms.ListBox existing;
		private System.Windows.Forms.Label hostname_label;
		private System.Windows.Forms.TextBox hostname;
		private System.Windows.Forms.TextBox ipa;
		private System.Windows.Forms.Label ipa_label;
		private System.Windows.Forms.Button add;
		private System.Windows.Forms.Button replace;
		private System.Windows.Forms.Button remove;
		private System.Windows.Forms.Label hostname_help;
		private System.Windows.Forms.Label ipa_help;
		private System.Windows.Forms.Button done;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.GroupBox currentbox;
		private System.Windows.Forms.GroupBox existingbox;
		private System.Windows.Forms.Label existing_help;
		private System.Windows.Forms.GroupBox helpbox;
		private System.Windows.Forms.Label help;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public hosts_template() {
			InitializeComponent();

			hostnames = new ArrayList();
			ipaddresses = new ArrayList();
			
			// This placeholder must stay at index 0, since every handler subtracts one from the
			// selected index.
			existing.Items.Add("Add New Host...");
			// A missing hosts.cfg is not an error: the list then holds only the placeholder, and
			// Save creates the file.
			try {
				string line = "";
				using(StreamReader sr = new StreamReader("hosts.cfg")) {
					while((line = sr.ReadLine()) != null) {
						// A line without '=', e.g. a blank one, is skipped, as the server skips it.
						if(line.IndexOf("=")==-1)
							continue;
				
						hostnames.Add(line.Substring(0, line.LastIndexOf("=")));
						existing.Items.Add(line.Substring(0, line.LastIndexOf("=")));
						ipaddresses.Add(line.Substring(line.LastIndexOf("=")+1));
					}
				}
			} catch(FileNotFoundException) {
			} catch(Exception) {
				// A Save would overwrite the hosts that could not be read.
				MessageBox.Show("Check permissions in the ALMELIX program directory.","Could not open Hosts file!");
				done.Enabled = false;
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(hosts_template));
			this.border = new System.Windows.Forms.Panel();
			this.helpbox = new System.Windows.Forms.GroupBox();
			this.help = new System.Windows.Forms.Label();
			this.existingbox = new System.Windows.Forms.GroupBox();
			this.existing_help = new System.Windows.Forms.Label();
			this.existing = new System.Windows.Forms.ListBox();
			this.currentbox = new System.Windows.Forms.GroupBox();
			this.remove = new System.Windows.Forms.Button();
			this.replace = new System.Windows.Forms.Button();
			this.hostname_help = new System.Windows.Forms.Label();
			this.hostname = new System.Windows.Forms.TextBox();
			this.ipa = new System.Windows.Forms.TextBox();
			this.ipa_help = new System.Windows.Forms.Label();
			this.ipa_label = new System.Windows.Forms.Label();
			this.add = new System.Windows.Forms.Button();
			this.hostname_label = new System.Windows.Forms.Label();
			this.cancel = new System.Windows.Forms.Button();
			this.done = new System.Windows.Forms.Button();
			this.banner = new System.Windows.Forms.PictureBox();
			this.border.SuspendLayout();
			this.helpbox.SuspendLayout();
			this.existingbox.SuspendLayout();
			this.currentbox.SuspendLayout();
			this.SuspendLayout();
			// 
			// border
			// 
			this.border.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.border.Controls.Add(this.existingbox);
			this.border.Controls.Add(this.helpbox);
			this.border.Controls.Add(this.currentbox);
			this.border.Controls.Add(this.cancel);
			this.border.Controls.Add(this.done);
			this.border.Controls.Add(this.banner);
			this.border.Location = new System.Drawing.Point(0, 0);
			this.border.Name = "border";
			this.border.Size = new System.Drawing.Size(600, 400);
			this.border.TabIndex = 0;
			// 
			// helpbox
			// 
			this.helpbox.Controls.Add(this.help);
			this.helpbox.Location = new System.Drawing.Point(8, 272);
			this.helpbox.Name = "helpbox";
			this.helpbox.Size = new System.Drawing.Size(256, 112);
			this.helpbox.TabIndex = 16;
			this.helpbox.TabStop = false;
			this.helpbox.Text = "Help";
			// 
			// help
			// 
			this.help.Location = new System.Drawing.Point(16, 16);
			this.help.Name = "help";
			this.help.Size = new System.Drawing.Size(216, 88);
			this.help.TabIndex = 0;
			this.help.Text = "The local hostname list provides the user with the ability to attach plaintext na" +
				"mes to IP Addresses.  This allows easy name assignment even on local subnetworks" +
				".  From this window, you can add, edit or remove entries on that list.";
			// 
			// existingbox
			// 
			this.existingbox.Controls.Add(this.existing);
			this.existingbox.Controls.Add(this.existing_help);
			this.existingbox.Location = new System.Drawing.Point(8, 48);
			this.existingbox.Name = "existingbox";
			this.existingbox.Size = new System.Drawing.Size(256, 224);
			this.existingbox.TabIndex = 15;
			this.existingbox.TabStop = false;
			this.existingbox.Text = "Existing Entries";
			// 
			// existing_help
			// 
			this.existing_help.Location = new System.Drawing.Point(8, 152);
			this.existing_help.Name = "existing_help";
			this.existing_help.Size = new System.Drawing.Size(240, 64);
			this.existing_help.TabIndex = 2;
			this.existing_help.Text = "This list contains all of the current local hostname assignments.  To edit or rem" +
				"ove one, click on it and edit in the right panel.  To create a new entry, click " +
				"on the \'Add New Host...\' item.";
			// 
			// existing
			// 
			this.existing.Location = new System.Drawing.Point(8, 16);
			this.existing.Name = "existing";
			this.existing.Size = new System.Drawing.Size(240, 134);
			this.existing.TabIndex = 1;
			this.existing.SelectedIndexChanged += new System.EventHandler(this.existing_SelectedIndexChanged);
			// 
			// currentbox
			// 
			this.currentbox.Controls.Add(this.remove);
			this.currentbox.Controls.Add(this.replace);
			this.currentbox.Controls.Add(this.hostname_help);
			this.currentbox.Controls.Add(this.hostname);
			this.currentbox.Controls.Add(this.ipa);
			this.currentbox.Controls.Add(this.ipa_help);
			this.currentbox.Controls.Add(this.ipa_label);
			this.currentbox.Controls.Add(this.add);
			this.currentbox.Controls.Add(this.hostname_label);
			this.currentbox.Location = new System.Drawing.Point(272, 48);
			this.currentbox.Name = "currentbox";
			this.currentbox.Size = new System.Drawing.Size(312, 304);
			this.currentbox.TabIndex = 14;
			this.currentbox.TabStop = false;
			this.currentbox.Text = "Current Entry";
			// 
			// remove
			// 
			this.remove.Enabled = false;
			this.remove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.remove.Location = new System.Drawing.Point(200, 272);
			this.remove.Name = "remove";
			this.remove.Size = new System.Drawing.Size(96, 23);
			this.remove.TabIndex = 9;
			this.remove.Text = "&Remove";
			this.remove.Click += new System.EventHandler(this.remove_Click);
			// 
			// replace
			// 
			this.replace.Enabled = false;
			this.replace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.replace.Location = new System.Drawing.Point(104, 272);
			this.replace.Name = "replace";
			this.replace.Size = new System.Drawing.Size(96, 23);
			this.replace.TabIndex = 8;
			this.replace.Text = "R&eplace";
			this.replace.Click += new System.EventHandler(this.replace_Click);
			// 
			// hostname_help
			// 
			this.hostname_help.Location = new System.Drawing.Point(32, 40);
			this.hostname_help.Name = "hostname_help";
			this.hostname_help.Size = new System.Drawing.Size(280, 88);
			this.hostname_help.TabIndex = 10;
			this.hostname_help.Text = "The hostname is the plain-text name that will be assigned to the specified IP Add" +
				"ress.  This parameter is used as a variable for the various renaming systems in " +
				"this program.  When an entry is present, the server will use the given name in " +
				"place of the IP Address.  This improves readability and can make for a cleaner " +
				"look.";
			// 
			// hostname
			// 
			this.hostname.Location = new System.Drawing.Point(80, 16);
			this.hostname.Name = "hostname";
			this.hostname.Size = new System.Drawing.Size(216, 20);
			this.hostname.TabIndex = 4;
			this.hostname.Text = "";
			// 
			// ipa
			// 
			this.ipa.Location = new System.Drawing.Point(80, 160);
			this.ipa.Name = "ipa";
			this.ipa.Size = new System.Drawing.Size(216, 20);
			this.ipa.TabIndex = 6;
			this.ipa.Text = "";
			// 
			// ipa_help
			// 
			this.ipa_help.Location = new System.Drawing.Point(32, 184);
			this.ipa_help.Name = "ipa_help";
			this.ipa_help.Size = new System.Drawing.Size(280, 56);
			this.ipa_help.TabIndex = 11;
			this.ipa_help.Text = "The IP Address is the numeric address of the remote host whose name is being assi" +
				"gned.  When a client logs on, the system will extract this address and use it to" +
				" retrieve the name that was entered above.";
			// 
			// ipa_label
			// 
			this.ipa_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ipa_label.Location = new System.Drawing.Point(8, 160);
			this.ipa_label.Name = "ipa_label";
			this.ipa_label.Size = new System.Drawing.Size(72, 23);
			this.ipa_label.TabIndex = 5;
			this.ipa_label.Text = "IP Address:";
			this.ipa_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// add
			// 
			this.add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.add.Location = new System.Drawing.Point(8, 272);
			this.add.Name = "add";
			this.add.Size = new System.Drawing.Size(96, 23);
			this.add.TabIndex = 7;
			this.add.Text = "&Add Host";
			this.add.Click += new System.EventHandler(this.add_Click);
			// 
			// hostname_label
			// 
			this.hostname_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hostname_label.Location = new System.Drawing.Point(8, 16);
			this.hostname_label.Name = "hostname_label";
			this.hostname_label.Size = new System.Drawing.Size(72, 23);
			this.hostname_label.TabIndex = 3;
			this.hostname_label.Text = "Hostname:";
			this.hostname_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cancel
			// 
			this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancel.Location = new System.Drawing.Point(376, 360);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(75, 24);
			this.cancel.TabIndex = 13;
			this.cancel.Text = "&Cancel";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// done
			// 
			this.done.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.done.Location = new System.Drawing.Point(456, 360);
			this.done.Name = "done";
			this.done.Size = new System.Drawing.Size(128, 24);
			this.done.TabIndex = 12;
			this.done.Text = "S&ave";
			this.done.Click += new System.EventHandler(this.done_Click);
			// 
			// banner
			// 
			this.banner.Image = ((System.Drawing.Image)(resources.GetObject("banner.Image")));
			this.banner.Location = new System.Drawing.Point(0, 8);
			this.banner.Name = "banner";
			this.banner.Size = new System.Drawing.Size(600, 32);
			this.banner.TabIndex = 0;
			this.banner.TabStop = false;
			// 
			// hosts_template
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.border);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "hosts_template";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "hosts_template";
			this.border.ResumeLayout(false);
			this.helpbox.ResumeLayout(false);
			this.existingbox.ResumeLayout(false);
			this.currentbox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void existing_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Index 0 (the placeholder) or -1 (nothing selected) clears the fields and disables
			// Replace and Remove.
			if(existing.SelectedIndex>0) {
				// Selecting list item 2 reads list index 1, which is the second host read from the
				// file or added.
				hostname.Text = (string)hostnames[existing.SelectedIndex-1];
				ipa.Text = (string)ipaddresses[existing.SelectedIndex-1];
				replace.Enabled = remove.Enabled = true;
			} else {
				hostname.Text = ipa.Text = "";
				replace.Enabled = remove.Enabled = false;
			}
		}

		/// <summary>
		/// Appending to all three collections at the end keeps list box item n+1 matched to list
		/// index n. The selection and the text boxes are left as they are.
		/// </summary>
		private void add_Click(object sender, System.EventArgs e) {
			// Duplicate or empty names are accepted as typed.
			hostnames.Add(hostname.Text);
			ipaddresses.Add(ipa.Text);
			
			existing.Items.Add(hostname.Text);
		}

		/// <summary>
		/// Replace is enabled only while an entry below the placeholder is selected, so
		/// SelectedIndex-1 is at least 0 here.
		/// </summary>
		private void replace_Click(object sender, System.EventArgs e) {
			hostnames[existing.SelectedIndex-1] = hostname.Text;
			ipaddresses[existing.SelectedIndex-1] = ipa.Text;
			
			existing.Items[existing.SelectedIndex] = hostname.Text;
		}

		/// <summary>
		/// The lists are trimmed first, while SelectedIndex still points at the entry being
		/// removed, and the list box item goes last.
		/// </summary>
		private void remove_Click(object sender, System.EventArgs e) {
			hostnames.RemoveAt(existing.SelectedIndex-1);
			ipaddresses.RemoveAt(existing.SelectedIndex-1);
			
			existing.Items.RemoveAt(existing.SelectedIndex);
		}

		/// <summary>
		/// Edits made since the form opened stay only in the lists, and hosts.cfg is left
		/// untouched.
		/// </summary>
		private void cancel_Click(object sender, System.EventArgs e) {
			Hide();
		}

		private void done_Click(object sender, System.EventArgs e) {
			try {
				// The file is overwritten from the in-memory lists; on a write error the form stays
				// open with them.
				using(StreamWriter sw = new StreamWriter("hosts.cfg", false)) {
					for(int i=0; i<hostnames.Count; i++) {
						// Pairs are written in list order as name=address, the same form the
						// constructor parses.
						sw.WriteLine((string)hostnames[i]+"="+(string)ipaddresses[i]);
					}
				}
			} catch(Exception exc) {
				MessageBox.Show("Error: " + exc.Message, "Unable to write hosts to hosts.cfg file");
				return;
			}

			Hide();
		}
	}
}
