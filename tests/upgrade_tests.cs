using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using almelix11upgrade;

namespace tests
{
	/// <summary>
	/// The upgrader run from a program folder of its own.
	/// </summary>
	public class upgrade_tests : IDisposable
	{
		string home = Directory.GetCurrentDirectory();
		string dir = Path.Combine(Path.GetTempPath(), "upgrade_tests_" + Guid.NewGuid().ToString("N"));

		public upgrade_tests()
		{
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
			foreach (string name in new string[] { "almelix.exe", "ftps.dll", "alice.usr", "setup.cfg", "hosts.cfg" })
				File.WriteAllText(name, name);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(home);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Settings copied, location file written, the installer unpacked, run and removed.
		/// </summary>
		[Fact]
		public void backup_and_install()
		{
			ui.run(delegate() { new backup().Show(); });
			Assert.Empty(ui.boxes);
			foreach (string name in new string[] { "alice.usr", "setup.cfg", "hosts.cfg" })
				Assert.Equal(name, File.ReadAllText(Path.Combine("almelix_settings", name)));
			Assert.Equal(Directory.GetCurrentDirectory(), File.ReadAllText(@"c:\itpbackup.loc").Trim());
			Assert.False(Directory.Exists("almelix_install"));
		}

		[Fact]
		public void settings_folder_refused()
		{
			File.WriteAllText("almelix_settings", "");
			ui.run(delegate() { backup form = new backup(); form.Show(); form.Close(); });
			Assert.Equal(new string[] { "File Error: Could not create almelix_settings directory!" }, ui.boxes);
			Assert.False(Directory.Exists("almelix_install"));
		}

		/// <summary>
		/// Started from a folder without the program files, with no install folder to fall back on.
		/// </summary>
		[Fact]
		public void folder_without_the_program_refused()
		{
			File.Delete("ftps.dll");
			ui.run(delegate() { new backup().Show(); });
			Assert.Equal(new string[] { "Error: Please run this program from your ALMELIX program directory." }, ui.boxes);
			Assert.False(Directory.Exists("almelix_settings"));
		}
	}
}
