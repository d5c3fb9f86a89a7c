/*
 * Drives the real ftp_server over TCP with xUnit. Each test gets a fresh temp folder as the
 * working folder, so setup.cfg, NAME.usr, hosts.cfg, logs and homes all land there, and Dispose
 * kills the server, restores the folder and deletes it. Config and users are written before spawn
 * because the server reads setup.cfg when it is made, while accounts and hosts.cfg are read again
 * at each PASS. The nested client speaks the control protocol one line at a time, and put runs a
 * whole STOR in either data mode.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ftps;
using Xunit;

namespace tests
{
	/// <summary>
	/// The FTP server in-process on port 21, talked to over TCP as a transmitter would.
	/// Each test runs in its own temp program folder.
	/// </summary>
	public class ftps_tests : IDisposable
	{
		string olddir = Directory.GetCurrentDirectory();
		/// <summary>
		/// Guid "N" format gives 32 hex digits without dashes, so every test instance gets its own
		/// folder.
		/// </summary>
		string dir = Path.Combine(Path.GetTempPath(), "ftps_tests_" + Guid.NewGuid().ToString("N"));
		ftp_server server;

		public ftps_tests()
		{
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
		}

		public void Dispose()
		{
			// kill also frees port 21 for the next test. It can follow a test's own hardkill
			// because only a null listener is skipped.
			if (server != null)
				server.kill();
			Directory.SetCurrentDirectory(olddir);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A raw control connection; every reply of this server is one line.
		/// </summary>
		class client
		{
			/// <summary>
			/// Connects in the field initializer, so the socket exists before the constructor body
			/// sets its timeout.
			/// </summary>
			public TcpClient tcp = new TcpClient("127.0.0.1", 21);
			StreamReader reader;
			StreamWriter writer;

			public client()
			{
				// A missing reply then fails the test after 5 s instead of hanging it.
				tcp.ReceiveTimeout = 5000;
				reader = new StreamReader(tcp.GetStream());
				writer = new StreamWriter(tcp.GetStream());
				writer.NewLine = "\r\n";
				writer.AutoFlush = true;
				// Reading the 220 greeting here keeps every later read paired with the command
				// that caused it.
				Assert.StartsWith("220", read());
			}

			public string read() { return reader.ReadLine(); }

			/// <summary>
			/// Only one line is read per command; a multi-line reply would leave lines for the next
			/// read.
			/// </summary>
			public string cmd(string line)
			{
				writer.WriteLine(line);
				return read();
			}

			/// <summary>
			/// USER's 331 is read and dropped; only the PASS reply is returned.
			/// </summary>
			public string login(string user, string pass)
			{
				cmd("USER " + user);
				return cmd("PASS " + pass);
			}

			/// <summary>
			/// STOR over PASV or PORT; returns the closing reply.
			/// </summary>
			public string put(string name, string text, bool passive)
			{
				TcpClient data;
				TcpListener active = null;
				if (passive)
				{
					// Splitting "227 ... (127,0,0,1,p1,p2)." on the parentheses leaves the inside
					// as element 1, and the port is p1*256+p2, e.g. 195,80 gives 49920.
					string[] n = cmd("PASV").Split('(', ')')[1].Split(',');
					data = new TcpClient("127.0.0.1", int.Parse(n[4]) * 256 + int.Parse(n[5]));
				}
				else
				{
					// Port 0 lets the OS pick a free port; PORT then sends it as a high and a low
					// byte, e.g. 49920 as 195,80.
					active = new TcpListener(IPAddress.Loopback, 0);
					active.Start();
					int port = ((IPEndPoint)active.LocalEndpoint).Port;
					Assert.StartsWith("200", cmd("PORT 127,0,0,1," + port / 256 + "," + port % 256));
					data = null;
				}
				// The server sends 150 before it connects to the PORT address; that connection
				// waits in the listener's backlog until it is accepted below.
				Assert.StartsWith("150", cmd("STOR " + name));
				if (active != null)
				{
					data = active.AcceptTcpClient();
					active.Stop();
				}
				byte[] bytes = Encoding.ASCII.GetBytes(text);
				data.GetStream().Write(bytes, 0, bytes.Length);
				// Closing ends the server's read loop; only then does it store the file and send
				// the final reply (226, or 550 when the write fails).
				data.Close();
				return read();
			}
		}

		static string file(params string[] path)
		{
			return File.ReadAllText(Path.Combine(path));
		}

		[Fact]
		public void upload_passive_and_active_land_in_home_with_prefix()
		{
			// The relative root "up" ends up below the temp program folder; the server reads only
			// the root= and equivthresh= lines.
			File.WriteAllText("setup.cfg", "root=up\nautostart=0\n");
			new ftpuser("alice", "pw", "pics/%user%/%ipaddress%", "CAM_", true, false, false);
			server = ftp_server.spawn();
			client c = new client();
			Assert.StartsWith("230", c.login("alice", "pw"));
			Assert.StartsWith("226", c.put("DSC_0001.JPG", "one", true));
			Assert.StartsWith("226", c.put("DSC_0002.JPG", "two", false));
			// Only a name starting "DSC_" gets the prefix, so IMG_0003.JPG keeps its name.
			Assert.StartsWith("226", c.put("IMG_0003.JPG", "three", true));
			Assert.StartsWith("221", c.cmd("QUIT"));
			string home = Path.Combine(dir, "up", "pics", "alice", "127.0.0.1");
			Assert.Equal("one", file(home, "CAM_0001.JPG"));
			Assert.Equal("two", file(home, "CAM_0002.JPG"));
			Assert.Equal("three", file(home, "IMG_0003.JPG"));
		}

		[Fact]
		public void login_refusals_and_commands_outside_the_set()
		{
			new ftpuser("alice", "pw", "", "", true, false, false);
			server = ftp_server.spawn();
			client c = new client();
			Assert.StartsWith("530", c.login("alice", "wrong"));
			// There is no nobody.usr, so loading the account throws and the login is refused.
			Assert.StartsWith("530", c.login("nobody", "pw"));
			// Before login PWD is refused while SYST is answered; RETR and DELE are outside the
			// command set both before and after login.
			Assert.StartsWith("530", c.cmd("PWD"));
			Assert.StartsWith("215", c.cmd("SYST"));
			Assert.StartsWith("502", c.cmd("RETR x"));
			Assert.StartsWith("230", c.login("alice", "pw"));
			Assert.StartsWith("502", c.cmd("DELE x"));
		}

		[Fact]
		public void override_login_unless_the_prefix_is_forced()
		{
			new ftpuser("alice", "pw", "a", "CAM_", true, true, false);
			new ftpuser("carl", "pw", "c", "*FX_", true, true, false);
			new ftpuser("dora", "pw", "d", "*", true, true, false);
			server = ftp_server.spawn();
			client c = new client();
			// alice's CAM_ is overridden by XY_, carl's forced *FX_ keeps FX_, and dora's bare "*"
			// forces an empty prefix, so DSC_ stays.
			Assert.StartsWith("230", c.login("alice/XY_", "pw"));
			c.put("DSC_0001.JPG", "1", true);
			Assert.StartsWith("230", c.login("carl/XY_", "pw"));
			c.put("DSC_0001.JPG", "1", true);
			Assert.StartsWith("230", c.login("dora/XY_", "pw"));
			c.put("DSC_0001.JPG", "1", true);
			Assert.True(File.Exists(Path.Combine("a", "XY_0001.JPG")));
			Assert.True(File.Exists(Path.Combine("c", "FX_0001.JPG")));
			Assert.True(File.Exists(Path.Combine("d", "DSC_0001.JPG")));
		}

		[Fact]
		public void protection_overwrites_retransmissions_and_keeps_changed_files()
		{
			new ftpuser("alice", "pw", "", "", true, false, false);
			server = ftp_server.spawn();
			client c = new client();
			c.login("alice", "pw");
			// With equivthresh 0 the whole file is compared. The second aaaa is a retransmission
			// and overwrites, bbbb differs and goes to _1, the next bbbb matches _1 and overwrites
			// it, and aaaab differs in length from both, so it goes to _2.
			c.put("DSC_0001.JPG", "aaaa", true);
			c.put("DSC_0001.JPG", "aaaa", false);
			c.put("DSC_0001.JPG", "bbbb", true);
			c.put("DSC_0001.JPG", "bbbb", true);
			c.put("DSC_0001.JPG", "aaaab", true);
			Assert.Equal(3, Directory.GetFiles(".", "DSC*").Length);
			Assert.Equal("aaaa", file("DSC_0001.JPG"));
			Assert.Equal("bbbb", file("DSC_0001_1.JPG"));
			Assert.Equal("aaaab", file("DSC_0001_2.JPG"));
		}

		[Fact]
		public void threshold_compares_only_the_first_bytes_and_overwrite_on_replaces()
		{
			File.WriteAllText("setup.cfg", "equivthresh=4\n");
			new ftpuser("alice", "pw", "a", "", true, false, false);
			new ftpuser("bob", "pw", "b", "", true, true, false);
			server = ftp_server.spawn();
			client c = new client();
			c.login("alice", "pw");
			// Only 4 bytes are compared: "aaaa-new-longer" matches "aaaa-old" and replaces it,
			// while "aaab-old" differs at the fourth byte and goes to _1.
			c.put("DSC_0001.JPG", "aaaa-old", true);
			c.put("DSC_0001.JPG", "aaaa-new-longer", true);
			c.put("DSC_0001.JPG", "aaab-old", true);
			c.login("bob", "pw");
			// With overwrite on, bob's second upload replaces the first without any comparison.
			c.put("DSC_0001.JPG", "first", true);
			c.put("DSC_0001.JPG", "second", true);
			Assert.Equal("aaaa-new-longer", file("a", "DSC_0001.JPG"));
			Assert.Equal("aaab-old", file("a", "DSC_0001_1.JPG"));
			Assert.Equal("second", file("b", "DSC_0001.JPG"));
			Assert.Single(Directory.GetFiles("b"));
		}

		[Fact]
		public void session_log_kept_only_when_the_users_log_is_on()
		{
			// Only alice has log set, so her session appends to alice.log in the program folder
			// from PASS onward.
			new ftpuser("alice", "pw", "", "", true, false, true);
			new ftpuser("bob", "pw", "", "", true, false, false);
			server = ftp_server.spawn();
			client c = new client();
			c.login("alice", "pw");
			c.cmd("NOOP");
			c.cmd("QUIT");
			client b = new client();
			b.login("bob", "pw");
			b.cmd("QUIT");
			string log = file("alice.log");
			Assert.Contains("230 User alice logged in.", log);
			// lines logged before the server read QUIT; "221" may be logged after the client reads it
			Assert.Contains("200 NOOP command successful.", log);
			Assert.Contains("QUIT", log);
			Assert.False(File.Exists("bob.log"));
		}

		[Fact]
		public void host_and_date_variables_from_hosts_cfg_else_the_address()
		{
			new ftpuser("alice", "pw", "%host%/%datetree%", "%host%_", true, false, false);
			server = ftp_server.spawn();
			client c = new client();
			c.login("alice", "pw");
			c.put("DSC_0001.JPG", "1", true);
			File.WriteAllText("hosts.cfg", "other=10.0.0.9\ncam=127.0.0.1\n");
			c.login("alice", "pw");
			c.put("DSC_0001.JPG", "1", true);
			DateTime now = DateTime.Now;
			// %datetree% gives year/month/day without zero padding, which matches these unpadded
			// numbers.
			string tree = Path.Combine(now.Year.ToString(), now.Month.ToString(), now.Day.ToString());
			Assert.True(File.Exists(Path.Combine("127.0.0.1", tree, "127.0.0.1_0001.JPG")));
			Assert.True(File.Exists(Path.Combine("cam", tree, "cam_0001.JPG")));
		}

		[Fact]
		public void createpath_off_refuses_missing_folders_and_home_cannot_be_left()
		{
			new ftpuser("alice", "pw", "box", "", false, false, false);
			server = ftp_server.spawn();
			client c = new client();
			c.login("alice", "pw");
			// No box folder exists and createpath is off, so the STOR gets 150, then the write
			// fails and the session replies 550.
			Assert.StartsWith("550", c.put("DSC_0001.JPG", "1", true));
			Assert.StartsWith("550", c.cmd("CWD /"));
			Directory.CreateDirectory("box");
			Assert.StartsWith("550", c.cmd("CWD sub"));
			// Without createpath only the last level is made, and box/sub does not exist yet.
			Assert.StartsWith("550", c.cmd("MKD sub/deeper"));
			Assert.StartsWith("257", c.cmd("MKD sub"));
			Assert.StartsWith("250", c.cmd("CWD sub"));
			Assert.StartsWith("257 \"/sub\"", c.cmd("PWD"));
			// From sub, the first ".." leaves home and the second has nothing left to remove, so
			// resolve returns null.
			Assert.StartsWith("550", c.cmd("CWD ../.."));
			Assert.StartsWith("250", c.cmd("CDUP"));
			Assert.StartsWith("550", c.cmd("CDUP"));
			// A path that climbs above home is refused even when it would name home again.
			Assert.StartsWith("550", c.cmd("CWD /../box"));
			Assert.StartsWith("257 \"/\"", c.cmd("PWD"));
			Assert.False(Directory.Exists(Path.Combine("box", "sub", "deeper")));
		}

		[Fact]
		public void clients_seen_by_getinfo_and_dropped_by_killclient()
		{
			new ftpuser("alice", "pw", "", "", true, false, false);
			server = ftp_server.spawn();
			client a = new client();
			client b = new client();
			a.login("alice", "pw");
			string[] seen = new string[2];
			foreach (ftp_session_info session in server.getinfo().clientlist)
				seen[session.username == "alice" ? 0 : 1] = session.remotehost;
			Assert.Equal(a.tcp.Client.LocalEndPoint.ToString(), seen[0]);
			Assert.Equal(b.tcp.Client.LocalEndPoint.ToString(), seen[1]);
			server.killclient();
			Assert.Empty(server.getinfo().clientlist);
			// Null means the server closed the control connection.
			Assert.Null(a.read());
			Assert.Null(b.read());
			// killclient leaves the listener running, so a new client is still served.
			Assert.StartsWith("230", new client().login("alice", "pw"));
		}

		[Fact]
		public void kill_refuses_connections_and_start_parallel_accepts_again()
		{
			// hardkill on a server that was never started only clears the empty session list.
			new ftp_server().hardkill();
			server = ftp_server.spawn();
			client a = new client();
			server.kill();
			Assert.Null(a.read());
			// With the listener stopped, the connection is refused.
			Assert.Throws<SocketException>(delegate() { new TcpClient("127.0.0.1", 21); });
			// start_parallel makes a new listener and a new thread on the same server object.
			server.start_parallel();
			Assert.StartsWith("215", new client().cmd("SYST"));
			server.hardkill();
			server.hardkill();
			Assert.Throws<SocketException>(delegate() { new TcpClient("127.0.0.1", 21); });
		}

		[Fact]
		public void a_client_that_resets_at_once_leaves_the_server_accepting()
		{
			new ftpuser("alice", "pw", "", "", true, false, false);
			server = ftp_server.spawn();
			// a reset that comes before the session is set up is what ended the accept loop
			for (int i = 0; i < 20; i++)
			{
				TcpClient reset = new TcpClient("127.0.0.1", 21);
				// A zero linger time makes Close send a reset. It can arrive before the session
				// reads RemoteEndPoint; listen then closes that client and goes on accepting.
				reset.LingerState = new LingerOption(true, 0);
				reset.Close();
			}
			client c = new client();
			Assert.StartsWith("230", c.login("alice", "pw"));
			Assert.StartsWith("226", c.put("DSC_0001.JPG", "one", true));
			Assert.Equal("one", file("DSC_0001.JPG"));
		}
	}
}
