using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ftps_tray;

namespace tests
{
	/// <summary>
	/// The tray's menu, used through its own handlers. The tray moves the working folder to its
	/// own (tests/bin); what a test makes there is removed after it.
	/// </summary>
	public class tray_tests : IDisposable
	{
		static string dir = Path.GetDirectoryName(typeof(trayholder).Assembly.Location);
		trayholder tray;

		public void Dispose()
		{
			close();
			foreach (string name in new string[] { "setup.cfg", "hosts.cfg", "tuser.usr" })
				File.Delete(Path.Combine(dir, name));
		}

		void start(string cfg, params string[] args)
		{
			close();
			if (cfg == null)
				File.Delete(Path.Combine(dir, "setup.cfg"));
			else
				File.WriteAllText(Path.Combine(dir, "setup.cfg"), cfg);
			ui.run(delegate() { tray = new trayholder(args); });
		}

		void close()
		{
			if (tray != null)
				ui.run(delegate() { ui.get<ftps.ftp_server>(tray, "ftpservice").hardkill(); icon().Dispose(); tray.Dispose(); });
			tray = null;
		}

		void menu(string handler)
		{
			ui.run(delegate() { ui.call(tray, handler, null, EventArgs.Empty); });
		}

		NotifyIcon icon()
		{
			return ui.get<NotifyIcon>(tray, "ftps_trayicon");
		}

		/// <summary>
		/// Waits up to 3 s for port 21 to accept (or refuse) and says which it does.
		/// </summary>
		static bool listening(bool expected)
		{
			bool up = false;
			for (int i = 0; i < 30; i++)
			{
				try { new TcpClient("127.0.0.1", 21).Close(); up = true; }
				catch (SocketException) { up = false; }
				if (up == expected)
					break;
				Thread.Sleep(100);
			}
			return up;
		}

		/// <summary>
		/// A client logged in as tuser (made here if missing, home the root).
		/// </summary>
		static TcpClient login()
		{
			if (!File.Exists(Path.Combine(dir, "tuser.usr")))
				new ftps.ftpuser("tuser", "pw", "", "", false, false, false);
			TcpClient client = new TcpClient("127.0.0.1", 21);
			client.ReceiveTimeout = 5000;
			StreamReader reader = new StreamReader(client.GetStream());
			StreamWriter writer = new StreamWriter(client.GetStream());
			writer.AutoFlush = true;
			writer.NewLine = "\r\n";
			reply(reader);
			writer.WriteLine("USER tuser");
			reply(reader);
			writer.WriteLine("PASS pw");
			Assert.StartsWith("230", reply(reader));
			return client;
		}

		static string reply(StreamReader reader)
		{
			string line;
			while ((line = reader.ReadLine()) != null && !(line.Length > 3 && line[3] == ' '))
				;
			return line;
		}

		static T open<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T)
					return (T)form;
			throw new Exception(typeof(T).Name + " not open");
		}

		/// <summary>
		/// Start and Exit: setup.cfg and the switches (the last word) decide autostart and the adapter
		/// menu; Exit kills the server.
		/// </summary>
		[Fact]
		public void start_and_exit()
		{
			start("autostart=0\n");
			Assert.Equal("Server Waiting for Manual Start...", icon().Text);
			Assert.False(listening(false));
			Assert.True(ui.get<MenuItem>(tray, "adapterConfigMenu").Visible);
			start(null, "/autostart=0", "/virtuals=0");
			Assert.Equal("Server Waiting for Manual Start...", icon().Text);
			Assert.False(ui.get<MenuItem>(tray, "adapterConfigMenu").Visible);
			start("autostart=0\nvirtuals=0\n", "/autostart");
			Assert.Equal("Server Running", icon().Text);
			Assert.False(ui.get<MenuItem>(tray, "adapterConfigMenu").Visible);
			Assert.True(listening(true));
			menu("menu_exit_Click");
			Assert.False(listening(false));
		}

		/// <summary>
		/// Drop All ends the clients and keeps listening; Stop refuses, Start accepts,
		/// each setting its icon.
		/// </summary>
		[Fact]
		public void drop_stop_start()
		{
			start(null);
			TcpClient client = login();
			menu("menu_dropall_Click");
			Assert.Equal(0, client.GetStream().Read(new byte[64], 0, 64));
			Assert.True(listening(true));
			// cleared first, so only the handler's icon from ftps_tray.iconlist can fill it again
			ui.run(delegate() { icon().Icon = null; });
			menu("menu_stop_Click");
			Assert.False(listening(false));
			Assert.NotNull(icon().Icon);
			Assert.Equal("Service Currently Suspended!", icon().Text);
			ui.run(delegate() { icon().Icon = null; });
			menu("menu_start_Click");
			Assert.True(listening(true));
			Assert.NotNull(icon().Icon);
			Assert.Equal("Service Running", icon().Text);
		}

		/// <summary>
		/// Status lists the clients and follows a new one; Edit Hosts lists hosts.cfg and
		/// saves a picked client's address alone, on Create and on Replace.
		/// </summary>
		[Fact]
		public void status_and_hosts()
		{
			start(null);
			TcpClient first = login();
			TcpClient second = null;
			ui.run(delegate()
			{
				ui.call(tray, "currentlyonlinemenu_Click", null, EventArgs.Empty);
				admin status = open<admin>();
				ListView clients = ui.get<ListView>(status, "clients");
				Assert.Equal(1, clients.Items.Count);
				Assert.StartsWith("127.0.0.1:", clients.Items[0].Text);
				Assert.Equal("tuser", clients.Items[0].SubItems[1].Text);
				second = login();
				for (DateTime end = DateTime.Now.AddSeconds(3); clients.Items.Count < 2 && DateTime.Now < end; )
					Application.DoEvents();
				Assert.Equal(2, clients.Items.Count);
				status.Close();

				// a line without '=' is passed over, the entries after it kept
				File.WriteAllText("hosts.cfg", "note\ncam0=10.0.0.1\n");
				ui.call(tray, "edithosts_menuitem_Click", null, EventArgs.Empty);
				hostlist hosts = open<hostlist>();
				Assert.Empty(ui.boxes);
				Assert.Equal(2, ui.get<ListView>(hosts, "assignedhosts").Columns.Count);
				ui.get<TextBox>(hosts, "hostname").Text = "cam1";
				ui.get<ComboBox>(hosts, "connectedclient").SelectedIndex = 0;
				ui.click(hosts, "create_button");
				Assert.Equal(new string[] { "cam0=10.0.0.1", "cam1=127.0.0.1" }, File.ReadAllLines("hosts.cfg"));
				ui.get<ListView>(hosts, "assignedhosts").Items[1].Selected = true;
				ui.get<TextBox>(hosts, "hostname").Text = "cam2";
				ui.get<ComboBox>(hosts, "connectedclient").SelectedIndex = 1;
				ui.click(hosts, "replacebutton");
				hosts.Close();
			});
			Assert.Equal(new string[] { "cam0=10.0.0.1", "cam2=127.0.0.1" }, File.ReadAllLines(Path.Combine(dir, "hosts.cfg")));
		}

		/// <summary>
		/// Edit Users opens the user wizard; Configuration refuses a non-integer
		/// threshold, then writes setup.cfg; About closes on OK.
		/// </summary>
		[Fact]
		public void users_configuration_about()
		{
			start("autostart=0\n");
			ui.run(delegate() { ui.call(tray, "menu_edituser_Click", null, EventArgs.Empty); },
				delegate(Form f) { Assert.IsType<ftps_setup.edituser_start>(f); ui.click(f, "cancelbutton"); });
			ui.run(delegate() { ui.call(tray, "configmenu_Click", null, EventArgs.Empty); },
				delegate(Form f)
				{
					ui.get<TextBox>(f, "root").Text = "pictures";
					ui.get<CheckBox>(f, "fullfile").Checked = false;
					ui.get<TextBox>(f, "threshold").Text = "4k";
					ui.click(f, "okay");
					ui.get<TextBox>(f, "threshold").Text = "4096";
					ui.click(f, "okay");
				});
			Assert.Equal("Invalid Equivalence Threshold Value: This field requires an integer value.", ui.boxes[0]);
			Assert.Equal(new string[] { "root=pictures", "equivthresh=4096", "autostart=0" }, File.ReadAllLines(Path.Combine(dir, "setup.cfg")));
			ui.run(delegate() { ui.call(tray, "menu_about_Click", null, EventArgs.Empty); },
				delegate(Form f) { Assert.IsType<about>(f); ui.click(f, "okay"); });
		}
	}
}
