using System;
using System.IO;

namespace ftps
{
	/// <summary>
	/// One user account, kept in NAME.usr in the working folder as key=value lines, like setup.cfg.
	/// </summary>
	public class ftpuser
	{
		public string username;
		// the password given when the account was opened; realpassword is the stored one
		public string password;
		public string realpassword = "";
		public string home = "";
		public string prefix = "";
		public bool createpath;
		public bool overwrite;
		public bool log;

		/// <summary>
		/// Loads NAME.usr; a missing file throws, which the server takes as an unknown user.
		/// </summary>
		public ftpuser(string name, string pass)
		{
			username=name;
			password=pass;
			StreamReader usrfile=new StreamReader(name+".usr");
			string line;
			while((line=usrfile.ReadLine())!=null)
			{
				int split=line.IndexOf("=");
				if(split==-1)
					continue;
				string key=line.Substring(0,split);
				string val=line.Substring(split+1);
				if(key=="password")
					realpassword=val;
				else if(key=="home")
					home=val;
				else if(key=="prefix")
					prefix=val;
				else if(key=="createpath")
					createpath=(val=="1");
				else if(key=="overwrite")
					overwrite=(val=="1");
				else if(key=="log")
					log=(val=="1");
			}
			usrfile.Close();
		}

		/// <summary>
		/// Stores the account in NAME.usr at once, replacing any account of that name.
		/// </summary>
		public ftpuser(string name, string pass, string homedir, string pref, bool createpath_en, bool overwrite_en, bool log_en)
		{
			username=name;
			password=realpassword=pass;
			home=homedir;
			prefix=pref;
			createpath=createpath_en;
			overwrite=overwrite_en;
			log=log_en;
			StreamWriter usrfile=new StreamWriter(name+".usr",false);
			usrfile.WriteLine("password="+password);
			usrfile.WriteLine("home="+home);
			usrfile.WriteLine("prefix="+prefix);
			usrfile.WriteLine("createpath="+(createpath ? "1" : "0"));
			usrfile.WriteLine("overwrite="+(overwrite ? "1" : "0"));
			usrfile.WriteLine("log="+(log ? "1" : "0"));
			usrfile.Close();
		}
	}
}
