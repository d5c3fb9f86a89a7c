// Stand-in for Setup.Exe, the new version's installer, which can't be had here. The upgrader
// embeds it with almelix_install.msi and Setup.Ini, unpacks the three into almelix_install/ and
// runs it; it only says that it ran and exits 0.
using System;

namespace setup_stub
{
	public class setup
	{
		static int Main()
		{
			Console.WriteLine("Setup.Exe (stand-in for the new version's installer) ran.");
			return 0;
		}
	}
}
