/*
 * Keeps one wfte1file profile and mirrors it in the controls: display copies the profile into
 * them, and collect copies them back while checking the key. Load and import replace the profile
 * from a file on the chosen card and then display it. Save and export collect first and ask for
 * the card only afterwards, so a refused key ends the click before any dialog opens. The chosen
 * drive is kept in a field and offered again by the next choice. Export converts the profile to
 * the WT-1 form and writes it as WLANSET1.TXT in the root of the card.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace wt1c
{
	/// <summary>
	/// Edits a WFT-E1 profile and moves it to and from the CF card, as NAME.nif or as the WT-1
	/// profile WLANSET1.TXT.
	/// </summary>
	public class wt1config : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox wirelessbox;
		private System.Windows.Forms.Label modelabel;
		private System.Windows.Forms.ComboBox mode;
		private System.Windows.Forms.Label channellabel;
		private System.Windows.Forms.NumericUpDown channel;
		private System.Windows.Forms.Label essidlabel;
		private System.Windows.Forms.TextBox essid;
		private System.Windows.Forms.Label authlabel;
		private System.Windows.Forms.ComboBox auth;
		private System.Windows.Forms.Label encryptionlabel;
		private System.Windows.Forms.ComboBox encryption;
		private System.Windows.Forms.Label keylabel;
		private System.Windows.Forms.TextBox key;
		private System.Windows.Forms.GroupBox networkbox;
		private System.Windows.Forms.CheckBox dhcp;
		private System.Windows.Forms.Label addresslabel;
		private System.Windows.Forms.TextBox address;
		private System.Windows.Forms.Label masklabel;
		private System.Windows.Forms.TextBox mask;
		private System.Windows.Forms.CheckBox gatewayuse;
		private System.Windows.Forms.TextBox gateway;
		private System.Windows.Forms.CheckBox dnsuse;
		private System.Windows.Forms.TextBox dns;
		private System.Windows.Forms.GroupBox ftpbox;
		private System.Windows.Forms.Label serverlabel;
		private System.Windows.Forms.TextBox server;
		private System.Windows.Forms.Label portlabel;
		private System.Windows.Forms.NumericUpDown port;
		private System.Windows.Forms.Label pathlabel;
		private System.Windows.Forms.TextBox path;
		private System.Windows.Forms.Label userlabel;
		private System.Windows.Forms.TextBox user;
		private System.Windows.Forms.Label passwordlabel;
		private System.Windows.Forms.TextBox password;
		private System.Windows.Forms.CheckBox passive;
		private System.Windows.Forms.CheckBox overwrite;
		private System.Windows.Forms.CheckBox proxyuse;
		private System.Windows.Forms.TextBox proxy;
		private System.Windows.Forms.Label proxyportlabel;
		private System.Windows.Forms.NumericUpDown proxyport;
		private System.Windows.Forms.GroupBox profilebox;
		private System.Windows.Forms.Label namelabel;
		private System.Windows.Forms.TextBox profilename;
		private System.Windows.Forms.Button loadbutton;
		private System.Windows.Forms.Button savebutton;
		private System.Windows.Forms.Button importbutton;
		private System.Windows.Forms.Button exportbutton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The profile on show; the fields are copied into it only when it is saved or exported.
		/// </summary>
		private wfte1file profile = new wfte1file();
		/// <summary>
		/// Card drive last chosen, offered again by the next driveselect.
		/// </summary>
		private string drive = null;

		public wt1config()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This runs after InitializeComponent, so the controls show the values of a fresh
			// wfte1file. The Minimum and Maximum of channel, port and proxyport are already set by
			// then, and a NumericUpDown throws ArgumentOutOfRangeException when given a Value
			// outside its range.
			this.display();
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
			this.wirelessbox = new System.Windows.Forms.GroupBox();
			this.modelabel = new System.Windows.Forms.Label();
			this.mode = new System.Windows.Forms.ComboBox();
			this.channellabel = new System.Windows.Forms.Label();
			this.channel = new System.Windows.Forms.NumericUpDown();
			this.essidlabel = new System.Windows.Forms.Label();
			this.essid = new System.Windows.Forms.TextBox();
			this.authlabel = new System.Windows.Forms.Label();
			this.auth = new System.Windows.Forms.ComboBox();
			this.encryptionlabel = new System.Windows.Forms.Label();
			this.encryption = new System.Windows.Forms.ComboBox();
			this.keylabel = new System.Windows.Forms.Label();
			this.key = new System.Windows.Forms.TextBox();
			this.networkbox = new System.Windows.Forms.GroupBox();
			this.dhcp = new System.Windows.Forms.CheckBox();
			this.addresslabel = new System.Windows.Forms.Label();
			this.address = new System.Windows.Forms.TextBox();
			this.masklabel = new System.Windows.Forms.Label();
			this.mask = new System.Windows.Forms.TextBox();
			this.gatewayuse = new System.Windows.Forms.CheckBox();
			this.gateway = new System.Windows.Forms.TextBox();
			this.dnsuse = new System.Windows.Forms.CheckBox();
			this.dns = new System.Windows.Forms.TextBox();
			this.ftpbox = new System.Windows.Forms.GroupBox();
			this.serverlabel = new System.Windows.Forms.Label();
			this.server = new System.Windows.Forms.TextBox();
			this.portlabel = new System.Windows.Forms.Label();
			this.port = new System.Windows.Forms.NumericUpDown();
			this.pathlabel = new System.Windows.Forms.Label();
			this.path = new System.Windows.Forms.TextBox();
			this.userlabel = new System.Windows.Forms.Label();
			this.user = new System.Windows.Forms.TextBox();
			this.passwordlabel = new System.Windows.Forms.Label();
			this.password = new System.Windows.Forms.TextBox();
			this.passive = new System.Windows.Forms.CheckBox();
			this.overwrite = new System.Windows.Forms.CheckBox();
			this.proxyuse = new System.Windows.Forms.CheckBox();
			this.proxy = new System.Windows.Forms.TextBox();
			this.proxyportlabel = new System.Windows.Forms.Label();
			this.proxyport = new System.Windows.Forms.NumericUpDown();
			this.profilebox = new System.Windows.Forms.GroupBox();
			this.namelabel = new System.Windows.Forms.Label();
			this.profilename = new System.Windows.Forms.TextBox();
			this.loadbutton = new System.Windows.Forms.Button();
			this.savebutton = new System.Windows.Forms.Button();
			this.importbutton = new System.Windows.Forms.Button();
			this.exportbutton = new System.Windows.Forms.Button();
			this.wirelessbox.SuspendLayout();
			this.networkbox.SuspendLayout();
			this.ftpbox.SuspendLayout();
			this.profilebox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.channel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.port)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.proxyport)).BeginInit();
			this.SuspendLayout();
			// 
			// wirelessbox
			// 
			this.wirelessbox.Controls.Add(this.modelabel);
			this.wirelessbox.Controls.Add(this.mode);
			this.wirelessbox.Controls.Add(this.channellabel);
			this.wirelessbox.Controls.Add(this.channel);
			this.wirelessbox.Controls.Add(this.essidlabel);
			this.wirelessbox.Controls.Add(this.essid);
			this.wirelessbox.Controls.Add(this.authlabel);
			this.wirelessbox.Controls.Add(this.auth);
			this.wirelessbox.Controls.Add(this.encryptionlabel);
			this.wirelessbox.Controls.Add(this.encryption);
			this.wirelessbox.Controls.Add(this.keylabel);
			this.wirelessbox.Controls.Add(this.key);
			this.wirelessbox.Location = new System.Drawing.Point(8, 8);
			this.wirelessbox.Name = "wirelessbox";
			this.wirelessbox.Size = new System.Drawing.Size(256, 168);
			this.wirelessbox.TabIndex = 0;
			this.wirelessbox.TabStop = false;
			this.wirelessbox.Text = "Wireless";
			// 
			// modelabel
			// 
			this.modelabel.Location = new System.Drawing.Point(8, 20);
			this.modelabel.Name = "modelabel";
			this.modelabel.Size = new System.Drawing.Size(96, 16);
			this.modelabel.TabIndex = 0;
			this.modelabel.Text = "Mode:";
			// 
			// mode
			// 
			this.mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mode.Items.AddRange(new object[] {
				"Ad Hoc",
				"Infrastructure"});
			this.mode.Location = new System.Drawing.Point(104, 16);
			this.mode.Name = "mode";
			this.mode.Size = new System.Drawing.Size(144, 21);
			this.mode.TabIndex = 1;
			// 
			// channellabel
			// 
			this.channellabel.Location = new System.Drawing.Point(8, 44);
			this.channellabel.Name = "channellabel";
			this.channellabel.Size = new System.Drawing.Size(96, 16);
			this.channellabel.TabIndex = 2;
			this.channellabel.Text = "Channel:";
			// 
			// channel
			// 
			this.channel.Location = new System.Drawing.Point(104, 40);
			this.channel.Maximum = new decimal(new int[] {14, 0, 0, 0});
			this.channel.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.channel.Name = "channel";
			this.channel.Size = new System.Drawing.Size(56, 20);
			this.channel.TabIndex = 3;
			this.channel.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// essidlabel
			// 
			this.essidlabel.Location = new System.Drawing.Point(8, 68);
			this.essidlabel.Name = "essidlabel";
			this.essidlabel.Size = new System.Drawing.Size(96, 16);
			this.essidlabel.TabIndex = 4;
			this.essidlabel.Text = "ESSID:";
			// 
			// essid
			// 
			this.essid.Location = new System.Drawing.Point(104, 64);
			this.essid.Name = "essid";
			this.essid.Size = new System.Drawing.Size(144, 20);
			this.essid.TabIndex = 5;
			this.essid.Text = "";
			// 
			// authlabel
			// 
			this.authlabel.Location = new System.Drawing.Point(8, 92);
			this.authlabel.Name = "authlabel";
			this.authlabel.Size = new System.Drawing.Size(96, 16);
			this.authlabel.TabIndex = 6;
			this.authlabel.Text = "Authentication:";
			// 
			// auth
			// 
			this.auth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.auth.Items.AddRange(new object[] {
				"Open System",
				"Shared Key",
				"WPA-PSK"});
			this.auth.Location = new System.Drawing.Point(104, 88);
			this.auth.Name = "auth";
			this.auth.Size = new System.Drawing.Size(144, 21);
			this.auth.TabIndex = 7;
			// 
			// encryptionlabel
			// 
			this.encryptionlabel.Location = new System.Drawing.Point(8, 116);
			this.encryptionlabel.Name = "encryptionlabel";
			this.encryptionlabel.Size = new System.Drawing.Size(96, 16);
			this.encryptionlabel.TabIndex = 8;
			this.encryptionlabel.Text = "Encryption:";
			// 
			// encryption
			// 
			this.encryption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.encryption.Items.AddRange(new object[] {
				"None",
				"WEP",
				"TKIP"});
			this.encryption.Location = new System.Drawing.Point(104, 112);
			this.encryption.Name = "encryption";
			this.encryption.Size = new System.Drawing.Size(144, 21);
			this.encryption.TabIndex = 9;
			// 
			// keylabel
			// 
			this.keylabel.Location = new System.Drawing.Point(8, 140);
			this.keylabel.Name = "keylabel";
			this.keylabel.Size = new System.Drawing.Size(96, 16);
			this.keylabel.TabIndex = 10;
			this.keylabel.Text = "Key:";
			// 
			// key
			// 
			this.key.Location = new System.Drawing.Point(104, 136);
			this.key.Name = "key";
			this.key.Size = new System.Drawing.Size(144, 20);
			this.key.TabIndex = 11;
			this.key.Text = "";
			// 
			// networkbox
			// 
			this.networkbox.Controls.Add(this.dhcp);
			this.networkbox.Controls.Add(this.addresslabel);
			this.networkbox.Controls.Add(this.address);
			this.networkbox.Controls.Add(this.masklabel);
			this.networkbox.Controls.Add(this.mask);
			this.networkbox.Controls.Add(this.gatewayuse);
			this.networkbox.Controls.Add(this.gateway);
			this.networkbox.Controls.Add(this.dnsuse);
			this.networkbox.Controls.Add(this.dns);
			this.networkbox.Location = new System.Drawing.Point(8, 176);
			this.networkbox.Name = "networkbox";
			this.networkbox.Size = new System.Drawing.Size(256, 144);
			this.networkbox.TabIndex = 1;
			this.networkbox.TabStop = false;
			this.networkbox.Text = "TCP/IP";
			// 
			// dhcp
			// 
			this.dhcp.Location = new System.Drawing.Point(8, 12);
			this.dhcp.Name = "dhcp";
			this.dhcp.Size = new System.Drawing.Size(240, 24);
			this.dhcp.TabIndex = 0;
			this.dhcp.Text = "Obtain an address by DHCP";
			// 
			// addresslabel
			// 
			this.addresslabel.Location = new System.Drawing.Point(8, 44);
			this.addresslabel.Name = "addresslabel";
			this.addresslabel.Size = new System.Drawing.Size(96, 16);
			this.addresslabel.TabIndex = 1;
			this.addresslabel.Text = "IP Address:";
			// 
			// address
			// 
			this.address.Location = new System.Drawing.Point(104, 40);
			this.address.Name = "address";
			this.address.Size = new System.Drawing.Size(144, 20);
			this.address.TabIndex = 2;
			this.address.Text = "";
			// 
			// masklabel
			// 
			this.masklabel.Location = new System.Drawing.Point(8, 68);
			this.masklabel.Name = "masklabel";
			this.masklabel.Size = new System.Drawing.Size(96, 16);
			this.masklabel.TabIndex = 3;
			this.masklabel.Text = "Subnet Mask:";
			// 
			// mask
			// 
			this.mask.Location = new System.Drawing.Point(104, 64);
			this.mask.Name = "mask";
			this.mask.Size = new System.Drawing.Size(144, 20);
			this.mask.TabIndex = 4;
			this.mask.Text = "";
			// 
			// gatewayuse
			// 
			this.gatewayuse.Location = new System.Drawing.Point(8, 86);
			this.gatewayuse.Name = "gatewayuse";
			this.gatewayuse.Size = new System.Drawing.Size(96, 24);
			this.gatewayuse.TabIndex = 5;
			this.gatewayuse.Text = "Gateway:";
			// 
			// gateway
			// 
			this.gateway.Location = new System.Drawing.Point(104, 88);
			this.gateway.Name = "gateway";
			this.gateway.Size = new System.Drawing.Size(144, 20);
			this.gateway.TabIndex = 6;
			this.gateway.Text = "";
			// 
			// dnsuse
			// 
			this.dnsuse.Location = new System.Drawing.Point(8, 110);
			this.dnsuse.Name = "dnsuse";
			this.dnsuse.Size = new System.Drawing.Size(96, 24);
			this.dnsuse.TabIndex = 7;
			this.dnsuse.Text = "DNS Server:";
			// 
			// dns
			// 
			this.dns.Location = new System.Drawing.Point(104, 112);
			this.dns.Name = "dns";
			this.dns.Size = new System.Drawing.Size(144, 20);
			this.dns.TabIndex = 8;
			this.dns.Text = "";
			// 
			// ftpbox
			// 
			this.ftpbox.Controls.Add(this.serverlabel);
			this.ftpbox.Controls.Add(this.server);
			this.ftpbox.Controls.Add(this.portlabel);
			this.ftpbox.Controls.Add(this.port);
			this.ftpbox.Controls.Add(this.pathlabel);
			this.ftpbox.Controls.Add(this.path);
			this.ftpbox.Controls.Add(this.userlabel);
			this.ftpbox.Controls.Add(this.user);
			this.ftpbox.Controls.Add(this.passwordlabel);
			this.ftpbox.Controls.Add(this.password);
			this.ftpbox.Controls.Add(this.passive);
			this.ftpbox.Controls.Add(this.overwrite);
			this.ftpbox.Controls.Add(this.proxyuse);
			this.ftpbox.Controls.Add(this.proxy);
			this.ftpbox.Controls.Add(this.proxyportlabel);
			this.ftpbox.Controls.Add(this.proxyport);
			this.ftpbox.Location = new System.Drawing.Point(272, 8);
			this.ftpbox.Name = "ftpbox";
			this.ftpbox.Size = new System.Drawing.Size(264, 216);
			this.ftpbox.TabIndex = 2;
			this.ftpbox.TabStop = false;
			this.ftpbox.Text = "FTP";
			// 
			// serverlabel
			// 
			this.serverlabel.Location = new System.Drawing.Point(8, 20);
			this.serverlabel.Name = "serverlabel";
			this.serverlabel.Size = new System.Drawing.Size(88, 16);
			this.serverlabel.TabIndex = 0;
			this.serverlabel.Text = "Server:";
			// 
			// server
			// 
			this.server.Location = new System.Drawing.Point(96, 16);
			this.server.Name = "server";
			this.server.Size = new System.Drawing.Size(160, 20);
			this.server.TabIndex = 1;
			this.server.Text = "";
			// 
			// portlabel
			// 
			this.portlabel.Location = new System.Drawing.Point(8, 44);
			this.portlabel.Name = "portlabel";
			this.portlabel.Size = new System.Drawing.Size(88, 16);
			this.portlabel.TabIndex = 2;
			this.portlabel.Text = "Port:";
			// 
			// port
			// 
			this.port.Location = new System.Drawing.Point(96, 40);
			this.port.Maximum = new decimal(new int[] {65535, 0, 0, 0});
			this.port.Minimum = new decimal(new int[] {0, 0, 0, 0});
			this.port.Name = "port";
			this.port.Size = new System.Drawing.Size(64, 20);
			this.port.TabIndex = 3;
			this.port.Value = new decimal(new int[] {0, 0, 0, 0});
			// 
			// pathlabel
			// 
			this.pathlabel.Location = new System.Drawing.Point(8, 68);
			this.pathlabel.Name = "pathlabel";
			this.pathlabel.Size = new System.Drawing.Size(88, 16);
			this.pathlabel.TabIndex = 4;
			this.pathlabel.Text = "Path:";
			// 
			// path
			// 
			this.path.Location = new System.Drawing.Point(96, 64);
			this.path.Name = "path";
			this.path.Size = new System.Drawing.Size(160, 20);
			this.path.TabIndex = 5;
			this.path.Text = "";
			// 
			// userlabel
			// 
			this.userlabel.Location = new System.Drawing.Point(8, 92);
			this.userlabel.Name = "userlabel";
			this.userlabel.Size = new System.Drawing.Size(88, 16);
			this.userlabel.TabIndex = 6;
			this.userlabel.Text = "User:";
			// 
			// user
			// 
			this.user.Location = new System.Drawing.Point(96, 88);
			this.user.Name = "user";
			this.user.Size = new System.Drawing.Size(160, 20);
			this.user.TabIndex = 7;
			this.user.Text = "";
			// 
			// passwordlabel
			// 
			this.passwordlabel.Location = new System.Drawing.Point(8, 116);
			this.passwordlabel.Name = "passwordlabel";
			this.passwordlabel.Size = new System.Drawing.Size(88, 16);
			this.passwordlabel.TabIndex = 8;
			this.passwordlabel.Text = "Password:";
			// 
			// password
			// 
			this.password.Location = new System.Drawing.Point(96, 112);
			this.password.Name = "password";
			this.password.Size = new System.Drawing.Size(160, 20);
			this.password.TabIndex = 9;
			this.password.PasswordChar = '*';
			this.password.Text = "";
			// 
			// passive
			// 
			this.passive.Location = new System.Drawing.Point(8, 134);
			this.passive.Name = "passive";
			this.passive.Size = new System.Drawing.Size(120, 24);
			this.passive.TabIndex = 10;
			this.passive.Text = "Passive mode";
			// 
			// overwrite
			// 
			this.overwrite.Location = new System.Drawing.Point(136, 134);
			this.overwrite.Name = "overwrite";
			this.overwrite.Size = new System.Drawing.Size(120, 24);
			this.overwrite.TabIndex = 11;
			this.overwrite.Text = "Overwrite files";
			// 
			// proxyuse
			// 
			this.proxyuse.Location = new System.Drawing.Point(8, 158);
			this.proxyuse.Name = "proxyuse";
			this.proxyuse.Size = new System.Drawing.Size(88, 24);
			this.proxyuse.TabIndex = 12;
			this.proxyuse.Text = "Proxy:";
			// 
			// proxy
			// 
			this.proxy.Location = new System.Drawing.Point(96, 160);
			this.proxy.Name = "proxy";
			this.proxy.Size = new System.Drawing.Size(160, 20);
			this.proxy.TabIndex = 13;
			this.proxy.Text = "";
			// 
			// proxyportlabel
			// 
			this.proxyportlabel.Location = new System.Drawing.Point(8, 188);
			this.proxyportlabel.Name = "proxyportlabel";
			this.proxyportlabel.Size = new System.Drawing.Size(88, 16);
			this.proxyportlabel.TabIndex = 14;
			this.proxyportlabel.Text = "Proxy Port:";
			// 
			// proxyport
			// 
			this.proxyport.Location = new System.Drawing.Point(96, 184);
			this.proxyport.Maximum = new decimal(new int[] {65535, 0, 0, 0});
			this.proxyport.Minimum = new decimal(new int[] {0, 0, 0, 0});
			this.proxyport.Name = "proxyport";
			this.proxyport.Size = new System.Drawing.Size(64, 20);
			this.proxyport.TabIndex = 15;
			this.proxyport.Value = new decimal(new int[] {0, 0, 0, 0});
			// 
			// profilebox
			// 
			this.profilebox.Controls.Add(this.namelabel);
			this.profilebox.Controls.Add(this.profilename);
			this.profilebox.Controls.Add(this.loadbutton);
			this.profilebox.Controls.Add(this.savebutton);
			this.profilebox.Controls.Add(this.importbutton);
			this.profilebox.Controls.Add(this.exportbutton);
			this.profilebox.Location = new System.Drawing.Point(272, 224);
			this.profilebox.Name = "profilebox";
			this.profilebox.Size = new System.Drawing.Size(264, 96);
			this.profilebox.TabIndex = 3;
			this.profilebox.TabStop = false;
			this.profilebox.Text = "Profile";
			// 
			// namelabel
			// 
			this.namelabel.Location = new System.Drawing.Point(8, 20);
			this.namelabel.Name = "namelabel";
			this.namelabel.Size = new System.Drawing.Size(88, 16);
			this.namelabel.TabIndex = 0;
			this.namelabel.Text = "Name:";
			// 
			// profilename
			// 
			this.profilename.Location = new System.Drawing.Point(96, 16);
			this.profilename.Name = "profilename";
			this.profilename.Size = new System.Drawing.Size(160, 20);
			this.profilename.TabIndex = 1;
			this.profilename.Text = "";
			// 
			// loadbutton
			// 
			this.loadbutton.Location = new System.Drawing.Point(8, 40);
			this.loadbutton.Name = "loadbutton";
			this.loadbutton.Size = new System.Drawing.Size(120, 23);
			this.loadbutton.TabIndex = 2;
			this.loadbutton.Text = "&Load from Card...";
			this.loadbutton.Click += new System.EventHandler(this.loadbutton_Click);
			// 
			// savebutton
			// 
			this.savebutton.Location = new System.Drawing.Point(136, 40);
			this.savebutton.Name = "savebutton";
			this.savebutton.Size = new System.Drawing.Size(120, 23);
			this.savebutton.TabIndex = 3;
			this.savebutton.Text = "&Save to Card...";
			this.savebutton.Click += new System.EventHandler(this.savebutton_Click);
			// 
			// importbutton
			// 
			this.importbutton.Location = new System.Drawing.Point(8, 64);
			this.importbutton.Name = "importbutton";
			this.importbutton.Size = new System.Drawing.Size(120, 23);
			this.importbutton.TabIndex = 4;
			this.importbutton.Text = "&Import WT-1...";
			this.importbutton.Click += new System.EventHandler(this.importbutton_Click);
			// 
			// exportbutton
			// 
			this.exportbutton.Location = new System.Drawing.Point(136, 64);
			this.exportbutton.Name = "exportbutton";
			this.exportbutton.Size = new System.Drawing.Size(120, 23);
			this.exportbutton.TabIndex = 5;
			this.exportbutton.Text = "&Export WT-1...";
			this.exportbutton.Click += new System.EventHandler(this.exportbutton_Click);
			// 
			// wt1config
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 328);
			this.Controls.Add(this.wirelessbox);
			this.Controls.Add(this.networkbox);
			this.Controls.Add(this.ftpbox);
			this.Controls.Add(this.profilebox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "wt1config";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure WT-1/WFT-E1";
			this.wirelessbox.ResumeLayout(false);
			this.networkbox.ResumeLayout(false);
			this.ftpbox.ResumeLayout(false);
			this.profilebox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.channel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.port)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.proxyport)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Fills the fields from the profile. The enum values line up with the list items: mode
		/// starts at 1, authentication and encryption at 0.
		/// </summary>
		private void display()
		{
			this.profilename.Text = this.profile.name;
			// Mode 1 selects index 0, "Ad Hoc", and mode 2 selects "Infrastructure". The result
			// must fall within the two items, or the SelectedIndex setter throws.
			this.mode.SelectedIndex = (int)this.profile.WvLanMode - 1;
			// The profile's channel must lie between 1 and 14, the range set on this control.
			this.channel.Value = this.profile.WvLanChannel;
			this.essid.Text = this.profile.WvLanEssId;
			// Both of these are used directly as indexes: an authentication of 2 selects
			// "WPA-PSK", and an encryption of 2 selects "TKIP".
			this.auth.SelectedIndex = (int)this.profile.WvLanAuthType;
			this.encryption.SelectedIndex = (int)this.profile.WvLanEncryptionMode;
			// Only one of the two keys is set at a time; save writes the ASCII one when there is one.
			if (this.profile.WvLanWepKeyCodeAscii.Length != 0){
				this.key.Text = this.profile.WvLanWepKeyCodeAscii;
			}else{
				this.key.Text = this.profile.WvLanWepKeyCodeHex;
			}
			this.dhcp.Checked = this.profile.IsDhcpOn;
			this.address.Text = this.profile.LocalIpAddress;
			this.mask.Text = this.profile.SubnetMask;
			this.gatewayuse.Checked = this.profile.IsGatewayUse;
			this.gateway.Text = this.profile.GatewayIpAddress;
			this.dnsuse.Checked = this.profile.IsDnsUse;
			this.dns.Text = this.profile.DnsIpAddress;
			this.server.Text = this.profile.FtpServerName;
			// Both this port and the proxy port must lie between 0 and 65535.
			this.port.Value = this.profile.FtpPortNumber;
			this.path.Text = this.profile.FtpServerPath;
			this.user.Text = this.profile.FtpUserName;
			this.password.Text = this.profile.FtpPassword;
			this.passive.Checked = this.profile.FtpIsPassiveModeOn;
			this.overwrite.Checked = this.profile.FtpOverwrite;
			this.proxyuse.Checked = this.profile.FtpIsProxyUse;
			this.proxy.Text = this.profile.FtpProxyIpAddress;
			this.proxyport.Value = this.profile.FtpProxyPortNumber;
		}

		/// <summary>
		/// Copies the fields into the profile.
		/// </summary>
		/// <returns>false, after saying so, when the key does not suit the encryption</returns>
		private bool collect()
		{
			this.profile.name = this.profilename.Text;
			// This reverses the mapping in display: index 1 ("Infrastructure") becomes mode 2.
			this.profile.WvLanMode = (wfte1file.WLanMode)(this.mode.SelectedIndex + 1);
			this.profile.WvLanChannel = (int)this.channel.Value;
			this.profile.WvLanEssId = this.essid.Text;
			this.profile.WvLanAuthType = (wfte1file.WLanAuth)this.auth.SelectedIndex;
			// setKey judges the key by the encryption mode, so the mode goes in first.
			this.profile.WvLanEncryptionMode = (wfte1file.EncryptionMode)this.encryption.SelectedIndex;
			// Clearing both keys keeps a key from an earlier profile out of the file. Any text in
			// the key box is ignored.
			if (this.profile.WvLanEncryptionMode == wfte1file.EncryptionMode.None){
				this.profile.WvLanWepKeyCodeHex = "";
				this.profile.WvLanWepKeyCodeAscii = "";
			}else if (!this.profile.setKey(this.key.Text)){
				MessageBox.Show("The key does not suit the encryption. WEP takes 5 or 13 characters, or 10 or 26 hex digits; TKIP takes 8 to 63 characters, or 64 hex digits.", "Key Refused");
				return false;
			}
			this.profile.IsDhcpOn = this.dhcp.Checked;
			this.profile.LocalIpAddress = this.address.Text;
			this.profile.SubnetMask = this.mask.Text;
			this.profile.IsGatewayUse = this.gatewayuse.Checked;
			this.profile.GatewayIpAddress = this.gateway.Text;
			this.profile.IsDnsUse = this.dnsuse.Checked;
			this.profile.DnsIpAddress = this.dns.Text;
			this.profile.FtpServerName = this.server.Text;
			this.profile.FtpPortNumber = (int)this.port.Value;
			this.profile.FtpServerPath = this.path.Text;
			this.profile.FtpUserName = this.user.Text;
			this.profile.FtpPassword = this.password.Text;
			this.profile.FtpIsPassiveModeOn = this.passive.Checked;
			this.profile.FtpOverwrite = this.overwrite.Checked;
			this.profile.FtpIsProxyUse = this.proxyuse.Checked;
			this.profile.FtpProxyIpAddress = this.proxy.Text;
			this.profile.FtpProxyPortNumber = (int)this.proxyport.Value;
			return true;
		}

		/// <summary>
		/// Asks for the card; false when none was chosen. Paths on the card are the drive followed
		/// by the file name, as with "E:\".
		/// </summary>
		private bool choosedrive()
		{
			// The previous drive is passed back in as the starting choice. A cancelled choice
			// stores null here, so the next call starts from null.
			this.drive = driveselect.go(this.drive);
			return this.drive != null;
		}

		private void loadbutton_Click(object sender, System.EventArgs e)
		{
			if (!this.choosedrive()) return;
			this.profile = new wfte1file();
			// The file name comes from the name box. For example, "home" on drive "E:\" reads
			// "E:\home.nif". Because the profile is a new object, nothing from the profile on show
			// is carried into it.
			this.profile.load(this.profilename.Text, this.drive + this.profilename.Text + ".nif");
			this.display();
		}

		private void savebutton_Click(object sender, System.EventArgs e)
		{
			// The || stops at the first false: if collect refuses the key, the card dialog never
			// opens.
			if (!this.collect() || !this.choosedrive()) return;
			// The file name is profile.name, which collect has just set from the name box.
			if (!this.profile.save(this.drive + this.profile.name + ".nif")) MessageBox.Show("The profile could not be written to the card.", "Save Failed");
		}

		private void importbutton_Click(object sender, System.EventArgs e)
		{
			if (!this.choosedrive()) return;
			// The name box plays no part here, since the WT-1 profile always has the same file
			// name. The converted profile replaces the one held, and display then shows it.
			this.profile = wfte1file.convertWT1Profile(this.drive + "WLANSET1.TXT");
			this.display();
		}

		private void exportbutton_Click(object sender, System.EventArgs e)
		{
			if (!this.collect() || !this.choosedrive()) return;
			// Only the converted copy is written. The form keeps its WFT-E1 profile for later
			// edits and saves.
			if (!this.profile.ConvertToWT1().save(this.drive + "WLANSET1.TXT")) MessageBox.Show("The profile could not be written to the card.", "Save Failed");
		}
	}
}
