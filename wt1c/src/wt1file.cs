using System;
using System.IO;
using System.Text;
using System.Reflection;

namespace wt1c
{
	/// <summary>
	/// A WT-1 transmitter profile (WLANSET1.TXT on the card): plain text, one Field=value line
	/// for each public field below but name and oldname.
	/// </summary>
	public class wt1file
	{
		/// <summary>
		/// Profile name; load sets both to the name it is given, they are not kept in the file.
		/// </summary>
		public string name = "nprofile";
		public string oldname = null;
		/// <summary>
		/// True for ad hoc, false for infrastructure.
		/// </summary>
		public bool   WvLanMode = true;
		public int    WvLanChannel = 1;
		/// <summary>
		/// 0 open, 1 shared key, 2 WPA-PSK, as wfte1file.WLanAuth.
		/// </summary>
		public int    WvLanAuthType = 0;
		public string WvLanEssId = "WFT-E1";
		public bool   WvLanIsWepOn = false;
		public bool   WvLanIsWpaOn = false;
		public string WvLanWepKeyCodeHex = "";
		public string WvLanWepKeyCodeAscii = "";

		public bool   IsDhcpOn = true;

		public string LocalIpAddress = "";
		public string SubnetMask = "";
		public bool   IsGatewayUse = false;
		public string GatewayIpAddress = "";

		public bool   IsDnsUse = false;
		public string DnsIpAddress = "";

		public string FtpServerName = "";
		public string FtpServerPath = "";
		public string FtpUserName = "";
		public string FtpPassword = "";
		public bool   FtpIsProxyUse = false;
		public string FtpProxyIpAddress = "";
		public int    FtpProxyPortNumber = 21;
		public bool   FtpIsPassiveModeOn = false;
		public int    FtpPortNumber = 21;

		public wt1file()
		{
		}

		/// <summary>
		/// Reads a profile; lines whose field is unknown are skipped. A missing file or a value
		/// that does not parse stops reading with earlier fields set, as wfte1file.load does.
		/// </summary>
		public void load(string profilename, string filename)
		{
			string buf;
			StreamReader sr = null;
			try {
				this.oldname = this.name = profilename;
				sr = new StreamReader(filename, Encoding.ASCII);
				while ((buf = sr.ReadLine()) != null){
					int split = buf.IndexOf('=');
					if (split <= 0) continue;
					FieldInfo field = this.GetType().GetField(buf.Substring(0, split));
					if (field == null || field.Name == "name" || field.Name == "oldname") continue;
					field.SetValue(this, Convert.ChangeType(buf.Substring(split + 1), field.FieldType));
				}
				sr.Close();
			}catch {
				if (sr != null) sr.Close();
			}
		}

		/// <summary>
		/// Writes every field, in the order declared, to filename.
		/// </summary>
		/// <returns>false when the file could not be written</returns>
		public bool save(string filename)
		{
			StreamWriter sw = null;
			try {
				sw = new StreamWriter(filename, false, Encoding.ASCII);
				foreach (FieldInfo field in this.GetType().GetFields()){
					if (field.Name == "name" || field.Name == "oldname") continue;
					sw.WriteLine(field.Name + "=" + field.GetValue(this));
				}
				sw.Close();
			}catch {
				if (sw != null) sw.Close();
				return false;
			}
			return true;
		}
	}
}
