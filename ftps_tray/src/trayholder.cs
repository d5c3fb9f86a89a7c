/*
 * Runs the program as a hidden, minimized form whose tray icon menu controls the FTP server object
 * it owns. The constructor first moves the current directory to the executable's folder so
 * relative files such as setup.cfg and hosts.cfg resolve there. It then reads the autostart and
 * virtuals flags from setup.cfg and lets command-line switches override them. Next it optionally
 * brings up virtual addresses, and then either spawns a running server or creates an idle one.
 * Start and Stop use the running flag to decide whether to act, and swap menu enabling and icon;
 * the other items open editors that receive the server, its info or the address list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace ftps_tray
{
	/// <summary>
	/// Summary description for trayholder.
	/// </summary>
	public class trayholder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NotifyIcon ftps_trayicon;
		private System.Windows.Forms.ContextMenu traymenu;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menu_exit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menu_start;
		private System.Windows.Forms.MenuItem menu_stop;
		private System.Windows.Forms.MenuItem menu_dropall;
        /// <summary>
        /// Assigned once in the constructor and used by every server-related menu handler.
        /// </summary>
        private ftps.ftp_server ftpservice;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menu_edituser;
        private System.Windows.Forms.MenuItem edithosts_menuitem;
        private System.Windows.Forms.FolderBrowserDialog rootdialog;
        private System.Windows.Forms.MenuItem currentlyonlinemenu;
        private System.Windows.Forms.MenuItem configmenu;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menu_about;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem config_wt1;
        /// <summary>
        /// Start and Stop check this so that a repeated click neither starts a running server nor
        /// kills a stopped one.
        /// </summary>
        private bool running;
        private System.Windows.Forms.MenuItem adapterConfigMenu;
        /// <summary>
        /// Filled by configureAddresses when virtuals are on, then passed by reference to the
        /// adapter editor.
        /// </summary>
        private System.Collections.ArrayList virtualIPs = new ArrayList();

		public trayholder(string[] args)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// redirect the CurrentDir to the exe target dir
			try
			{
				// If this fails, the current directory stays unchanged and relative config paths
				// resolve against it.
				string winDir  = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				Directory.SetCurrentDirectory(winDir);
			}
			catch
			{}

			// defaults if no setup file exist
			bool autostart = true;
			// Both flags default to on; setup.cfg can only turn them off.
			bool virtuals  = true;

			// try to read the config file
			try
			{
				StreamReader cfgFile = new StreamReader("setup.cfg");
				string line;
				while ((line = cfgFile.ReadLine()) != null) 
				{
					// Lines must match exactly: "autostart = 0" or "autostart=1" has no effect. A
					// missing file throws, the catch ignores it, and the defaults remain.
					if (line == "autostart=0")
						autostart = false;
					if (line == "virtuals=0")
						virtuals = false;
				}
				cfgFile.Close();
			}
			catch
			{
				// dont care
			}

			// check if there is a startup parameter
			if (args.Length > 0)
			{
				// Arguments are applied after the file, so they win, and later arguments override
				// earlier ones. For example, setup.cfg "autostart=0" plus "/autostart" gives
				// autostart true. Virtuals can only be switched off here.
				foreach (string attribute in args)
				{
					if ((attribute == "/autostart") || (attribute == "/autostart=1"))
						autostart	 = true;
					if (attribute == "/autostart=0")
						autostart = false;
					if (attribute == "/virtuals=0")
						virtuals = false;
				}
			}

			// disable if necessary
			if (!virtuals)
				this.adapterConfigMenu.Visible = false;

			// bring up the virtual ip adresses
			if (virtuals)
			{
				this.virtualIPs.AddRange(wt1c.virtualAddress.configureAddresses());
			}

			// Autostart if necessary
			if (autostart)
			{
				// spawn yields a server that is already running, so the menu keeps the designer
				// state: Start disabled, Stop enabled.
				ftpservice = ftps.ftp_server.spawn();
				this.running = true;
				this.ftps_trayicon.Text = "Server Running";
			}
			else
			{
				ftpservice = new ftps.ftp_server();
				this.running = false;
				this.ftps_trayicon.Text = "Server Waiting for Manual Start...";
				// The designer disables Start and enables Stop; an idle server needs the opposite.
				this.menu_start.Enabled = true;
				this.menu_stop.Enabled  = false;
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(trayholder));
			this.ftps_trayicon = new System.Windows.Forms.NotifyIcon(this.components);
			this.traymenu = new System.Windows.Forms.ContextMenu();
			this.menu_start = new System.Windows.Forms.MenuItem();
			this.menu_stop = new System.Windows.Forms.MenuItem();
			this.menu_dropall = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menu_edituser = new System.Windows.Forms.MenuItem();
			this.edithosts_menuitem = new System.Windows.Forms.MenuItem();
			this.configmenu = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.config_wt1 = new System.Windows.Forms.MenuItem();
			this.adapterConfigMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.currentlyonlinemenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menu_about = new System.Windows.Forms.MenuItem();
			this.menu_exit = new System.Windows.Forms.MenuItem();
			this.rootdialog = new System.Windows.Forms.FolderBrowserDialog();
			// 
			// ftps_trayicon
			// 
			this.ftps_trayicon.ContextMenu = this.traymenu;
			this.ftps_trayicon.Icon = ((System.Drawing.Icon)(resources.GetObject("ftps_trayicon.Icon")));
			this.ftps_trayicon.Text = "Loading server...";
			this.ftps_trayicon.Visible = true;
			// 
			// traymenu
			// 
			this.traymenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menu_start,
																					 this.menu_stop,
																					 this.menu_dropall,
																					 this.menuItem1,
																					 this.menu_edituser,
																					 this.edithosts_menuitem,
																					 this.configmenu,
																					 this.menuItem5,
																					 this.config_wt1,
																					 this.adapterConfigMenu,
																					 this.menuItem2,
																					 this.currentlyonlinemenu,
																					 this.menuItem4,
																					 this.menu_about,
																					 this.menu_exit});
			// 
			// menu_start
			// 
			this.menu_start.Enabled = false;
			this.menu_start.Index = 0;
			this.menu_start.Text = "&Start Server";
			this.menu_start.Click += new System.EventHandler(this.menu_start_Click);
			// 
			// menu_stop
			// 
			this.menu_stop.Index = 1;
			this.menu_stop.Text = "S&top Server";
			this.menu_stop.Click += new System.EventHandler(this.menu_stop_Click);
			// 
			// menu_dropall
			// 
			this.menu_dropall.Index = 2;
			this.menu_dropall.Text = "&Drop All Clients";
			this.menu_dropall.Click += new System.EventHandler(this.menu_dropall_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// menu_edituser
			// 
			this.menu_edituser.Index = 4;
			this.menu_edituser.Text = "&Edit Users...";
			this.menu_edituser.Click += new System.EventHandler(this.menu_edituser_Click);
			// 
			// edithosts_menuitem
			// 
			this.edithosts_menuitem.Index = 5;
			this.edithosts_menuitem.Text = "Edit &Hosts...";
			this.edithosts_menuitem.Click += new System.EventHandler(this.edithosts_menuitem_Click);
			// 
			// configmenu
			// 
			this.configmenu.Index = 6;
			this.configmenu.Text = "&Configuration...";
			this.configmenu.Click += new System.EventHandler(this.configmenu_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 7;
			this.menuItem5.Text = "-";
			// 
			// config_wt1
			// 
			this.config_wt1.Index = 8;
			this.config_wt1.Text = "Configure &WT-1/WFT-E1...";
			this.config_wt1.Click += new System.EventHandler(this.config_wt1_Click);
			// 
			// adapterConfigMenu
			// 
			this.adapterConfigMenu.Index = 9;
			this.adapterConfigMenu.Text = "Configure Ada&pter...";
			this.adapterConfigMenu.Click += new System.EventHandler(this.adapterConfigMenu_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 10;
			this.menuItem2.Text = "-";
			// 
			// currentlyonlinemenu
			// 
			this.currentlyonlinemenu.Index = 11;
			this.currentlyonlinemenu.Text = "St&atus...";
			this.currentlyonlinemenu.Click += new System.EventHandler(this.currentlyonlinemenu_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 12;
			this.menuItem4.Text = "-";
			// 
			// menu_about
			// 
			this.menu_about.Index = 13;
			this.menu_about.Text = "About...";
			this.menu_about.Click += new System.EventHandler(this.menu_about_Click);
			// 
			// menu_exit
			// 
			this.menu_exit.Index = 14;
			this.menu_exit.Text = "E&xit";
			this.menu_exit.Click += new System.EventHandler(this.menu_exit_Click);
			// 
			// rootdialog
			// 
			this.rootdialog.Description = "Root Directory";
			// 
			// trayholder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 272);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "trayholder";
			this.ShowInTaskbar = false;
			this.Text = "FTPServer";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.trayholder_Closing);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			try
			{
				Application.Run(new trayholder(args));
			}
			catch (Exception e)
			{
				if (e.InnerException == null)
					MessageBox.Show("Exception - " + e.Source + "(" + e.TargetSite.Name + ")[" + e.GetType().ToString() + "]->" + e.Message);
				else
				{
					string buffer;
					buffer = "Exception - " + e.Source + "(" + e.TargetSite.Name + ")[" + e.GetType().ToString() + "]->" + e.Message;
					// Appends each exception in the inner chain on its own line, outermost first.
					for (Exception ie = e.InnerException; ie != null; ie=ie.InnerException)
						buffer = buffer + "\nInner-Exception [" + ie.GetType().ToString() + "]->" + ie.Message;
					MessageBox.Show(buffer);
				}
				// The outer exception's stack trace goes in a second box.
				MessageBox.Show(e.StackTrace);
			}
		}

		private void menu_exit_Click(object sender, System.EventArgs e)
		{
			ftps_trayicon.Text = "Disabling service...";
			// The server is hard-killed before Application.Exit; the Closing handler below also
			// calls hardkill, so it can run twice on exit. Mono's NotifyIcon does not join the
			// components container, and left to its finalizer it hangs or crashes the exit, so the
			// icon is disposed here.
			ftpservice.hardkill();
			ftps_trayicon.Dispose();
			Application.Exit();
		}

		private void menu_start_Click(object sender, System.EventArgs e)
		{
			// Only the server call depends on the flag; the menu, text and icon are updated on
			// every click.
			if(!running)
			{
				ftpservice.start_parallel();
			}
			menu_start.Enabled = false;
			menu_stop.Enabled  = true;
			ftps_trayicon.Text = "Service Running";
			// Icons are loaded by name from the "ftps_tray.iconlist" resource on each click.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("ftps_tray.iconlist", this.GetType().Assembly);
			this.ftps_trayicon.Icon = ((System.Drawing.Icon)(resources.GetObject("starticon")));
			running = true;
		}

		private void menu_stop_Click(object sender, System.EventArgs e)
		{
			if(running)
			{
				ftpservice.kill();
			}
			menu_stop.Enabled  = false;
			menu_start.Enabled = true;
			ftps_trayicon.Text = "Service Currently Suspended!";
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("ftps_tray.iconlist", this.GetType().Assembly);
			this.ftps_trayicon.Icon = ((System.Drawing.Icon)(resources.GetObject("stopicon")));
			running = false;
		}

		private void menu_dropall_Click(object sender, System.EventArgs e)
		{
			// Leaves the server running and only drops the sessions, so the menu state is not
			// changed.
			ftpservice.killclient();
		}

        private void menu_edituser_Click(object sender, System.EventArgs e)
        {
            ftps_setup.edituser_start configer = new ftps_setup.edituser_start();
            configer.ShowDialog();
        }

        private void edithosts_menuitem_Click(object sender, System.EventArgs e)
        {
            // Modeless, so several host editors can be open; each gets the info returned at the
            // moment of the click.
            hostlist adminer = new hostlist(ftpservice.getinfo());
            adminer.Show();
        }

        private void currentlyonlinemenu_Click(object sender, System.EventArgs e)
        {
            // Unlike hostlist, the status window receives the server object itself.
            admin adminer = new admin(ftpservice);
            adminer.Show();
        }

        private void configmenu_Click(object sender, System.EventArgs e)
        {
            serverconfig config = new serverconfig(ftpservice);
            config.ShowDialog();
        }

        private void menu_about_Click(object sender, System.EventArgs e)
        {
            about help = new about();
            help.ShowDialog();
        }

        private void trayholder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Also runs on the Exit path, after menu_exit_Click's own hardkill.
            ftpservice.hardkill();
        }

        private void config_wt1_Click(object sender, System.EventArgs e)
        {
            wt1c.wt1config configer = new wt1c.wt1config();
            configer.Show();
        }

        private void adapterConfigMenu_Click(object sender, System.EventArgs e)
        {
            // Passed by reference, so the editor gets access to this form's list field.
            virtualAddressEditor config = new virtualAddressEditor(ref this.virtualIPs);
            config.ShowDialog();
        }
    }
}
