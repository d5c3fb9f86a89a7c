using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ftps;
using ftps_setup;

namespace tests
{
	/// <summary>
	/// The setup program from its opening picture, each test in a program folder of its own.
	/// </summary>
	public class setup_tests : IDisposable
	{
		string home = Directory.GetCurrentDirectory();
		string dir = Path.Combine(Path.GetTempPath(), "setup_tests_" + Guid.NewGuid().ToString("N"));

		public setup_tests()
		{
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(home);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Clicks the opening picture at x, y as a user would; a disabled picture takes no click.
		/// </summary>
		static void picture(openingscreen o, int x, int y)
		{
			PictureBox box = ui.get<PictureBox>(o, "pictureBox1");
			Assert.True(box.Enabled, "the picture is disabled");
			ui.call(o, "pictureBox1_MouseUp", box, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		/// <summary>
		/// Starts the setup program, clicks its picture at x, y and answers the windows with steps.
		/// </summary>
		static void opening(int x, int y, params Action<Form>[] steps)
		{
			ui.run(delegate()
			{
				openingscreen o = new openingscreen();
				o.Show();
				picture(o, x, y);
				o.Close();
			}, steps);
		}

		/// <summary>
		/// Clicks a check box or radio button; a disabled one can't be clicked.
		/// </summary>
		static void press(Form f, string name)
		{
			Control c = ui.get<Control>(f, name);
			Assert.True(c.Enabled, name + " is disabled");
			ui.call(c, "OnClick", EventArgs.Empty);
		}

		static void type(Form f, string name, string text)
		{
			TextBox box = ui.get<TextBox>(f, name);
			Assert.True(box.Enabled, name + " is disabled");
			box.Text = text;
		}

		static void pick(Form f, string name, object item)
		{
			ListBox box = ui.get<ListBox>(f, name);
			Assert.True(box.Enabled, name + " is disabled");
			Assert.True(box.Items.Contains(item), item + " is not listed");
			box.SelectedItem = item;
		}

		/// <summary>
		/// Clicks each button in turn.
		/// </summary>
		static Action<Form> click(params string[] buttons)
		{
			return delegate(Form f)
			{
				foreach (string button in buttons)
					ui.click(f, button);
			};
		}

		/// <summary>
		/// Edit Users: picks the action, Next; the start page stays open after Modify and Remove
		/// and is left with Cancel.
		/// </summary>
		static Action<Form> start(string action)
		{
			return delegate(Form f)
			{
				press(f, action);
				ui.click(f, "nextbutton");
				if (action != "createuser")
					ui.click(f, "cancelbutton");
			};
		}

		/// <summary>
		/// Creates NAME (password pw_NAME) through the wizard; pages answers copyuser and what follows.
		/// </summary>
		static void create(string name, params Action<Form>[] pages)
		{
			Action<Form>[] steps = new Action<Form>[pages.Length + 2];
			steps[0] = start("createuser");
			steps[1] = delegate(Form f)
			{
				type(f, "username", name);
				type(f, "password", "pw_" + name);
				ui.click(f, "nextbutton");
			};
			pages.CopyTo(steps, 2);
			opening(410, 52, steps);
			Assert.Equal(new string[] { "User Added: The user " + name + " has been succesfully added to the server!" }, ui.boxes);
		}

		static void same(ftpuser user, string password, string home, string prefix, bool createpath, bool overwrite, bool log)
		{
			Assert.Equal(new object[] { password, home, prefix, createpath, overwrite, log },
				new object[] { user.realpassword, user.home, user.prefix, user.createpath, user.overwrite, user.log });
		}

		/// <summary>
		/// A new user with new parameters: every home choice (static, root, built with Add, Back and Clear) and
		/// every prefix choice (disabled, manual, forced, dynamic), then the options page.
		/// </summary>
		[Fact]
		public void create_new_parameters()
		{
			Action<Form> copy = click("nextbutton");
			Action<Form> defaults = click("nextbutton");

			create("ann", copy,
				delegate(Form f) { type(f, "homedir", "cams/%user%/"); ui.click(f, "nextbutton"); },
				defaults,
				delegate(Form f) { press(f, "overwrite"); press(f, "createpath"); press(f, "log"); ui.click(f, "nextbutton"); });
			same(new ftpuser("ann", ""), "pw_ann", "cams/%user%/", "", false, true, true);

			create("ben", copy,
				delegate(Form f) { press(f, "root"); ui.click(f, "nextbutton"); },
				delegate(Form f) { press(f, "manual"); type(f, "specify", "IMG_"); ui.click(f, "nextbutton"); },
				defaults);
			same(new ftpuser("ben", ""), "pw_ben", "", "IMG_", true, false, false);

			create("cal", copy, defaults,
				delegate(Form f) { press(f, "manual"); type(f, "specify", "CAM_"); press(f, "force"); ui.click(f, "nextbutton"); },
				defaults);
			same(new ftpuser("cal", ""), "pw_cal", "%user%/", "*CAM_", true, false, false);

			create("dan", copy,
				delegate(Form f) { press(f, "dynamic"); ui.click(f, "nextbutton"); },
				delegate(Form f)
				{
					type(f, "static_string", "junk");
					ui.click(f, "add");
					ui.click(f, "clear");
					type(f, "static_string", "pics");
					ui.click(f, "add");
					press(f, "user");
					ui.click(f, "add");
					press(f, "date");
					press(f, "treedate");
					ui.click(f, "add");
					ui.click(f, "back");
					ui.click(f, "nextbutton");
				},
				delegate(Form f) { press(f, "auto"); press(f, "force"); ui.click(f, "nextbutton"); },
				delegate(Form f)
				{
					press(f, "host");
					ui.click(f, "add");
					press(f, "staticbutton");
					type(f, "static_string", "_");
					ui.click(f, "add");
					ui.click(f, "nextbutton");
				},
				defaults);
			same(new ftpuser("dan", ""), "pw_dan", "pics/%user%/", "*%host%_", true, false, false);
		}

		/// <summary>
		/// A new user by copying: the list names alice as the user knows her, and bob gets her settings.
		/// </summary>
		[Fact]
		public void create_by_copying()
		{
			new ftpuser("alice", "pw", "cams/%user%/", "*CAM_", false, true, true);
			create("bob", delegate(Form f) { press(f, "copyparams"); pick(f, "existingusers", "alice"); ui.click(f, "nextbutton"); });
			same(new ftpuser("bob", ""), "pw_bob", "cams/%user%/", "*CAM_", false, true, true);
		}

		/// <summary>
		/// Modify: rename, new password, home and prefix through the '?' builders, options; the edit page
		/// and the start page still take clicks after the builders and the picker have gone. A save
		/// while NAME.usr is in use and a rename onto a taken name are refused and the page stays.
		/// </summary>
		[Fact]
		public void modify_user()
		{
			new ftpuser("alice", "pw", "old/", "*CAM_", true, false, false);
			new ftpuser("bob", "pw_bob", "", "", false, false, false);
			opening(410, 52, start("editusers"),
				delegate(Form f) { pick(f, "userlist", "alice"); ui.click(f, "nextbutton"); },
				delegate(Form f)
				{
					FileStream inuse = File.Open("alice.usr", FileMode.Open, FileAccess.Read, FileShare.None);
					ui.click(f, "nextbutton");
					inuse.Close();
					type(f, "username", "bob");
					ui.click(f, "nextbutton");
					Assert.True(f.Visible, "the page closed");
					type(f, "username", "carol");
					type(f, "password", "newpw");
					ui.click(f, "homehelp");
					ui.click(f, "prefixhelp");
					press(f, "overwrite");
					press(f, "log");
					ui.click(f, "nextbutton");
				},
				delegate(Form f) { press(f, "user"); ui.click(f, "add"); ui.click(f, "nextbutton"); },
				delegate(Form f) { press(f, "ipaddress"); ui.click(f, "add"); ui.click(f, "nextbutton"); });
			Assert.Equal(3, ui.boxes.Count);
			Assert.StartsWith("Unable to write alice.usr file: Error: ", ui.boxes[0]);
			Assert.StartsWith("Unable to rename alice.usr to bob.usr: Error: ", ui.boxes[1]);
			Assert.Equal("Success: The user carol has successfully been modified!", ui.boxes[2]);
			Assert.False(File.Exists("alice.usr"));
			same(new ftpuser("carol", ""), "newpw", "old/%user%/", "*CAM_%ipaddress%", true, true, true);
			same(new ftpuser("bob", ""), "pw_bob", "", "", false, false, false);
		}

		/// <summary>
		/// Remove: No keeps the user, Yes deletes NAME.usr and no other.
		/// </summary>
		[Fact]
		public void remove_user()
		{
			new ftpuser("alice", "pw", "", "", true, false, false);
			new ftpuser("bob", "pw", "", "", true, false, false);
			opening(410, 52, start("removeuser"),
				delegate(Form f)
				{
					pick(f, "userlist", "alice");
					ui.replies.Enqueue(DialogResult.No);
					ui.click(f, "nextbutton");
					Assert.True(File.Exists("alice.usr"));
					ui.click(f, "nextbutton");
				});
			Assert.Equal(2, ui.boxes.Count);
			Assert.Equal("Warning: This action will perminantly remove alice from this server, do you wish to continue?", ui.boxes[0]);
			Assert.False(File.Exists("alice.usr"));
			Assert.True(File.Exists("bob.usr"));
		}

		/// <summary>
		/// Create and Modify refusals: a name with '/', a taken name, Modify's Next with no user picked.
		/// </summary>
		[Fact]
		public void refusals()
		{
			new ftpuser("alice", "pw", "", "", true, false, false);
			opening(410, 52, start("createuser"),
				delegate(Form f)
				{
					type(f, "username", "a/b");
					ui.click(f, "nextbutton");
					type(f, "username", "alice");
					ui.click(f, "nextbutton");
					ui.click(f, "cancelbutton");
				});
			Assert.Equal(new string[] {
				"Error in Username: The username contains invalid characters.  You may not use the slash characters ('/' & '\\') or any newline characters",
				"Error in Username: The username alice already exists on this system." }, ui.boxes);

			opening(410, 52, start("editusers"), click("nextbutton", "cancelbutton"));
			Assert.Equal(new string[] { "No user selected: You must select a user whose settings you wish to modify!" }, ui.boxes);
			Assert.Equal(new string[] { Path.Combine(".", "alice.usr") }, Directory.GetFiles(".", "*"));
			same(new ftpuser("alice", ""), "pw", "", "", true, false, false);
		}

		/// <summary>
		/// Hosts: add, replace and remove entries; Save writes hosts.cfg, Cancel leaves it.
		/// </summary>
		[Fact]
		public void hosts_editor()
		{
			File.WriteAllLines("hosts.cfg", new string[] { "cam1=10.0.0.1", "cam2=10.0.0.2" });
			opening(440, 107, delegate(Form f)
			{
				ListBox existing = ui.get<ListBox>(f, "existing");
				existing.SelectedIndex = 0;
				type(f, "hostname", "cam3");
				type(f, "ipa", "10.0.0.3");
				ui.click(f, "add");
				existing.SelectedIndex = 1;
				type(f, "hostname", "gate");
				type(f, "ipa", "10.0.0.9");
				ui.click(f, "replace");
				existing.SelectedIndex = 2;
				ui.click(f, "remove");
				ui.click(f, "done");
			});
			string[] saved = { "gate=10.0.0.9", "cam3=10.0.0.3" };
			Assert.Equal(saved, File.ReadAllLines("hosts.cfg"));

			opening(440, 107, delegate(Form f)
			{
				ui.get<ListBox>(f, "existing").SelectedIndex = 1;
				ui.click(f, "remove");
				ui.click(f, "cancel");
			});
			Assert.Equal(saved, File.ReadAllLines("hosts.cfg"));
		}

		/// <summary>
		/// Server settings: root, autostart and threshold into setup.cfg, a non-integer threshold refused; while
		/// setup.cfg is in use Apply says so and the window keeps them; the window shows them again.
		/// </summary>
		[Fact]
		public void server_settings()
		{
			FileStream inuse = File.Open("setup.cfg", FileMode.Create, FileAccess.Write, FileShare.None);
			opening(460, 170, delegate(Form f)
			{
				type(f, "root", "/srv/pics");
				press(f, "autostart");
				press(f, "first");
				type(f, "threshold", "12x");
				Assert.Equal("0", ui.get<TextBox>(f, "threshold").Text);
				type(f, "threshold", "4096");
				ui.click(f, "apply");
				Assert.True(f.Visible, "the window closed");
				inuse.Close();
				ui.click(f, "apply");
			});
			Assert.Equal(2, ui.boxes.Count);
			Assert.Equal("Invalid Threshold: The threshold value must be a valid integer input!", ui.boxes[0]);
			Assert.StartsWith("Unable to write settings to setup.cfg file: Error: ", ui.boxes[1]);
			Assert.Equal(new string[] { "root=/srv/pics", "autostart=0", "equivthresh=4096" }, File.ReadAllLines("setup.cfg"));

			opening(460, 170, delegate(Form f)
			{
				Assert.Equal("/srv/pics", ui.get<TextBox>(f, "root").Text);
				Assert.False(ui.get<CheckBox>(f, "autostart").Checked);
				Assert.Equal("4096", ui.get<TextBox>(f, "threshold").Text);
				ui.click(f, "cancel");
			});
			Assert.Empty(ui.boxes);
		}

		/// <summary>
		/// After a window was used, the picture's bottom-right corner ends the program, and only it.
		/// </summary>
		[Fact]
		public void exit_from_corner()
		{
			ui.run(delegate()
			{
				openingscreen o = new openingscreen();
				o.Show();
				picture(o, 440, 107);
				picture(o, 549, 399);
				Assert.True(o.Visible);
				picture(o, 550, 380);
				Assert.True(o.IsDisposed);
				// Application.Exit leaves a quit message that would end the next test's first dialog.
				Application.DoEvents();
			}, click("cancel"));
		}
	}
}
