using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;
using wt1c;
using ftps_tray;

namespace tests
{
	/// <summary>
	/// Transmitter profiles through wt1config (its own folder stands in for the CF card), virtual
	/// addresses through the tray's adapter editor, and the rules under them.
	/// </summary>
	public class wt1c_tests : IDisposable
	{
		string home = Directory.GetCurrentDirectory();
		string dir = Path.Combine(Path.GetTempPath(), "wt1c_" + Guid.NewGuid().ToString("N"));

		public wt1c_tests()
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
		/// Every field of the window with a value other than its default (gateway use has no place
		/// in NAME.nif, so it stays off here).
		/// </summary>
		static object[] profile = {
			"mode", 1, "channel", 11m, "essid", "studio-net", "auth", 1, "encryption", 1,
			"key", "0123456789abcdef0123456789", "dhcp", false, "address", "192.168.64.20",
			"mask", "255.255.255.0", "gateway", "192.168.64.1", "dnsuse", true, "dns", "192.168.64.2",
			"server", "ftp.studio.lan", "port", 2121m, "path", "/cam/%host%", "user", "cam",
			"password", "secret", "passive", true, "overwrite", false, "proxyuse", true,
			"proxy", "10.1.2.3", "proxyport", 8021m, "profilename", "studio" };

		static void set(Form f, object[] values)
		{
			for (int i = 0; i < values.Length; i += 2)
			{
				Control c = ui.get<Control>(f, (string)values[i]);
				if (c is CheckBox) ((CheckBox)c).Checked = (bool)values[i + 1];
				else if (c is ComboBox) ((ComboBox)c).SelectedIndex = (int)values[i + 1];
				else if (c is NumericUpDown) ((NumericUpDown)c).Value = (decimal)values[i + 1];
				else c.Text = (string)values[i + 1];
			}
		}

		/// <summary>
		/// "field=value" for each field named in values, as the window shows it.
		/// </summary>
		static List<string> shown(Form f, object[] values)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < values.Length; i += 2)
			{
				Control c = ui.get<Control>(f, (string)values[i]);
				object v = c.Text;
				if (c is CheckBox) v = ((CheckBox)c).Checked;
				else if (c is ComboBox) v = ((ComboBox)c).SelectedIndex;
				else if (c is NumericUpDown) v = ((NumericUpDown)c).Value;
				list.Add(values[i] + "=" + v);
			}
			return list;
		}

		static List<string> expected(object[] values)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < values.Length; i += 2)
				list.Add(values[i] + "=" + values[i + 1]);
			return list;
		}

		/// <summary>
		/// Replaces the values of the named fields.
		/// </summary>
		static void change(object[] values, params object[] changes)
		{
			for (int i = 0; i < changes.Length; i += 2)
				values[Array.IndexOf(values, changes[i]) + 1] = changes[i + 1];
		}

		static wt1config open()
		{
			wt1config f = null;
			ui.run(delegate() { f = new wt1config(); f.Show(); });
			return f;
		}

		/// <summary>
		/// The driveselect step: this test's folder is chosen as the card.
		/// </summary>
		void card(Form f)
		{
			ComboBox volume = ui.get<ComboBox>(f, "volume");
			volume.SelectedIndex = volume.Items.Add(dir + "/");
			ui.click(f, "okay");
		}

		[Fact]
		public void profile_saved_to_card_loads_back()
		{
			wt1config f = open(), g = open();
			// A card file held open elsewhere can't be written, and the window says so.
			using (File.Open(Path.Combine(dir, "studio.nif"), FileMode.Create, FileAccess.Write, FileShare.None))
				ui.run(delegate() { set(f, profile); ui.click(f, "savebutton"); }, card);
			Assert.StartsWith("Save Failed: ", Assert.Single(ui.boxes));
			ui.run(delegate() { ui.click(f, "savebutton"); }, card);
			Assert.Equal(884, new FileInfo(Path.Combine(dir, "studio.nif")).Length);
			ui.run(delegate() { ui.get<TextBox>(g, "profilename").Text = "studio"; ui.click(g, "loadbutton"); }, card);
			Assert.Equal(expected(profile), shown(g, profile));
			// A file cut short loads what it holds; the fields past the cut keep their defaults.
			using (FileStream cut = File.OpenWrite(Path.Combine(dir, "studio.nif")))
				cut.SetLength(24 + 20 * 20);
			ui.run(delegate() { ui.click(g, "loadbutton"); }, card);
			object[] kept = { "user", "cam", "path", "", "port", 21m, "essid", "WFT-E1" };
			Assert.Equal(expected(kept), shown(g, kept));
			ui.run(delegate() { f.Close(); g.Close(); });
		}

		[Fact]
		public void wt1_profile_exported_and_imported()
		{
			object[] wt1 = (object[])profile.Clone();
			change(wt1, "mode", 0, "auth", 2, "encryption", 2, "key", "a long passphrase", "overwrite", true);
			wt1config f = open(), g = open();
			ui.run(delegate() { set(f, wt1); ui.get<CheckBox>(f, "gatewayuse").Checked = true; ui.click(f, "exportbutton"); }, card);
			Assert.Contains("WvLanIsWpaOn=True", File.ReadAllLines(Path.Combine(dir, "WLANSET1.TXT")));
			ui.run(delegate() { ui.click(g, "importbutton"); }, card);
			// convertWT1Profile names the profile after the file.
			change(wt1, "profilename", "WLANSET1");
			Assert.Equal(expected(wt1), shown(g, wt1));
			Assert.True(ui.get<CheckBox>(g, "gatewayuse").Checked);
			ui.run(delegate() { f.Close(); g.Close(); });
		}

		[Fact]
		public void key_of_wrong_length_refused()
		{
			wt1config f = open();
			ui.run(delegate()
			{
				ui.get<ComboBox>(f, "encryption").SelectedIndex = 1;
				ui.get<TextBox>(f, "key").Text = "abcdef";
				ui.click(f, "savebutton");
			});
			Assert.StartsWith("Key Refused: ", Assert.Single(ui.boxes));
			Assert.Empty(Directory.GetFiles(dir));
			ui.run(delegate() { f.Close(); });
		}

		[Fact]
		public void wt1file_is_field_value_lines()
		{
			File.WriteAllLines("WLANSET1.TXT", new string[] { "WvLanMode=False", "WvLanAuthType=2", "Unknown=1", "FtpPortNumber=2121", "FtpServerName=ftp.studio.lan" });
			wt1file w = new wt1file();
			w.load("card", "WLANSET1.TXT");
			Assert.Equal(new object[] { "card", "card", false, 2, 2121, "ftp.studio.lan", 1 },
				new object[] { w.name, w.oldname, w.WvLanMode, w.WvLanAuthType, w.FtpPortNumber, w.FtpServerName, w.WvLanChannel });
			w.save("copy.txt");
			string[] lines = File.ReadAllLines("copy.txt");
			Assert.Equal(24, lines.Length);
			Assert.Contains("WvLanMode=False", lines);
			Assert.Contains("FtpServerName=ftp.studio.lan", lines);
			Assert.DoesNotContain(lines, l => l.StartsWith("name=") || l.StartsWith("Unknown="));
		}

		/// <summary>
		/// The proxy's host name is read only when the stored address is all zero, so an address
		/// whose first three bytes are zero stays an address.
		/// </summary>
		[Fact]
		public void proxy_name_read_only_for_zero_address()
		{
			foreach (string proxy in new string[] { "0.0.0.5", "proxy.studio.lan" })
			{
				wfte1file p = new wfte1file();
				p.FtpProxyIpAddress = proxy;
				p.save();
				Assert.Equal(proxy, new wfte1file("nprofile").FtpProxyIpAddress);
			}
		}

		/// <summary>
		/// A commit binds the object's address; one whose add fails leaves it unbound.
		/// </summary>
		[Fact]
		public void address_commit_binds_or_leaves_unbound()
		{
			network_adapter adapter = iphelper.getAdapters()[0];
			virtualAddress v = new virtualAddress("cam", IPAddress.Parse("192.168.70.10"), IPAddress.Parse("255.255.255.0"), adapter, false);
			v.commit();
			Assert.True(v.valid);
			v.Adapter = null;
			v.commit();
			Assert.False(v.valid);
		}

		static string[] lines(string file)
		{
			string[] all = File.ReadAllLines(file);
			Array.Sort(all);
			return all;
		}

		static List<string> captions()
		{
			return ui.boxes.ConvertAll(delegate(string b) { return b.Substring(0, b.IndexOf(": ")); });
		}

		[Fact]
		public void address_profiles_created_edited_and_removed()
		{
			ArrayList virtuals = new ArrayList();
			string adapter = "Adapter=" + iphelper.getAdapters()[0].Name;
			ui.run(delegate() { new virtualAddressEditor(ref virtuals).ShowDialog(); }, delegate(Form f)
			{
				// a second editor closes itself and leaves this one the open one
				new virtualAddressEditor(ref virtuals).Show();
				Assert.Same(f, ui.get<Form>(f, "openDialog"));
				ui.get<TextBox>(f, "profileName").Text = "cam1";
				ui.click(f, "saveButton");
				ui.get<TextBox>(f, "profileName").Text = "cam2";
				ui.click(f, "saveButton");
				Assert.Equal(new string[] { "Address=192.168.64.10", "Subnet=255.255.255.0", adapter }, File.ReadAllLines("cam1.vir"));
				Assert.Equal(new string[] { "Address=192.168.65.10", "Subnet=255.255.255.0", adapter }, File.ReadAllLines("cam2.vir"));
				Assert.Equal(new string[] { "64", "65" }, lines("subnets.cfg"));
				// Edit cam1: it moves to the end of the list.
				ui.get<ListBox>(f, "addresses").SelectedIndex = 0;
				ui.get<TextBox>(f, "address").Text = "192.168.64.20";
				ui.click(f, "saveButton");
				Assert.Equal("Address=192.168.64.20", File.ReadAllLines("cam1.vir")[0]);
				Assert.Equal(new string[] { "64", "65" }, lines("subnets.cfg"));
				// cam2 edited onto cam1's address fails and stays as it was.
				ui.get<ListBox>(f, "addresses").SelectedIndex = 0;
				ui.get<TextBox>(f, "address").Text = "192.168.64.20";
				ui.click(f, "saveButton");
				Assert.Equal("Address=192.168.65.10", File.ReadAllLines("cam2.vir")[0]);
				Assert.True(((virtualAddress)virtuals[0]).valid);
				ui.get<ListBox>(f, "addresses").SelectedIndex = 0;
				ui.click(f, "RemoveButton");
				Assert.False(File.Exists("cam2.vir"));
				Assert.DoesNotContain("65", lines("subnets.cfg"));
				f.Close();
			});
			Assert.Equal(new string[] { "New Profile Configured!", "New Profile Configured!", "New Profile Configured!", "Error", "Remove Profile?" }, captions());
			// What the tray loads at its start.
			foreach (virtualAddress v in virtuals)
				v.release();
			virtualAddress loaded = Assert.Single(virtualAddress.configureAddresses());
			Assert.True(loaded.valid);
			Assert.Equal("192.168.64.20", loaded.Address.ToString());
			loaded.release();
		}

		[Fact]
		public void address_profile_refusals()
		{
			ArrayList virtuals = new ArrayList();
			ui.run(delegate() { new virtualAddressEditor(ref virtuals).ShowDialog(); }, delegate(Form f)
			{
				TextBox name = ui.get<TextBox>(f, "profileName"), address = ui.get<TextBox>(f, "address"), subnet = ui.get<TextBox>(f, "subnet");
				name.Text = "cam1";
				ui.click(f, "saveButton");
				name.Text = "cam1";
				ui.click(f, "saveButton");
				name.Text = "cam2";
				address.Text = "192.168.64.x";
				ui.click(f, "saveButton");
				address.Text = "192.168.64.10";
				subnet.Text = "255.255.255.zero";
				ui.click(f, "saveButton");
				// 192.168.64.10 is cam1's, already bound.
				subnet.Text = "255.255.255.0";
				ui.click(f, "saveButton");
				ui.get<ComboBox>(f, "adapterList").SelectedIndex = -1;
				ui.click(f, "saveButton");
				f.Close();
			});
			Assert.Equal(new string[] { "New Profile Configured!", "Duplicate Name", "IP Address Malformed", "Subnet Mask Malformed", "Error", "No Adapter Selected" }, captions());
			Assert.Contains("unable to generate", ui.boxes[4]);
			Assert.Equal(new string[] { Path.Combine(".", "cam1.vir") }, Directory.GetFiles(".", "*.vir"));
			foreach (virtualAddress v in virtuals)
				v.release();
		}
	}
}
