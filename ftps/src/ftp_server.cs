using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ftps
{
	/// <summary>
	/// The FTP server that takes pictures from camera transmitters: port 21 on every IPv4
	/// address, one thread a client. setup.cfg is read when it is made, so changes apply once
	/// it is made anew.
	/// </summary>
	public class ftp_server
	{
		// the program folder (the working folder when the server was made), the root of the homes
		// and the bytes compared by the overwrite protection (0: the whole file)
		internal string progdir;
		internal string root;
		internal long equivthresh;
		internal ArrayList sessions=new ArrayList();
		private TcpListener listener;
		private Thread listenthread;

		/// <summary>
		/// Reads root= and equivthresh= from setup.cfg; a missing file leaves the program folder
		/// as root and whole-file comparison.
		/// </summary>
		public ftp_server()
		{
			progdir=Directory.GetCurrentDirectory();
			root=progdir;
			try
			{
				foreach(string line in File.ReadAllLines("setup.cfg"))
				{
					// blank or "/" is the program folder; a relative root is below it
					if(line.StartsWith("root=")&&line!="root="&&line!="root=/")
						root=Path.Combine(progdir,line.Substring(5));
					else if(line.StartsWith("equivthresh="))
						equivthresh=long.Parse(line.Substring(12));
				}
			}
			catch(Exception){}
		}

		/// <summary>
		/// Makes a server and starts it.
		/// </summary>
		public static ftp_server spawn()
		{
			ftp_server server=new ftp_server();
			server.start_parallel();
			return server;
		}

		/// <summary>
		/// Starts listening on a background thread and returns.
		/// </summary>
		public void start_parallel()
		{
			listener=new TcpListener(IPAddress.Any,21);
			listener.Start();
			listenthread=new Thread(new ParameterizedThreadStart(listen));
			listenthread.IsBackground=true;
			listenthread.Start(listener);
		}

		private void listen(object from)
		{
			try
			{
				while(true)
				{
					TcpClient client=((TcpListener)from).AcceptTcpClient();
					try
					{
						lock(sessions)
							sessions.Add(new ftp_session(this,client));
					}
					catch(Exception)
					{
						// a client already gone (reset) before its session is set up
						client.Close();
					}
				}
			}
			catch(Exception)
			{
				// Stop ends the wait for the next client
			}
		}

		/// <summary>
		/// Stops listening, waits for the listening thread and ends every session.
		/// </summary>
		public void kill()
		{
			if(listener!=null)
			{
				listener.Stop();
				listenthread.Join();
			}
			killclient();
		}

		/// <summary>
		/// Stops listening and ends every session at once, for exit; harmless when never started
		/// or already killed.
		/// </summary>
		public void hardkill()
		{
			if(listener!=null)
				listener.Stop();
			killclient();
		}

		/// <summary>
		/// Drops every connected client and keeps listening.
		/// </summary>
		public void killclient()
		{
			lock(sessions)
			{
				foreach(ftp_session session in sessions)
					session.close();
				sessions.Clear();
			}
		}

		/// <summary>
		/// A snapshot of the clients connected now.
		/// </summary>
		public ftp_server_info getinfo()
		{
			ftp_server_info info=new ftp_server_info();
			lock(sessions)
			{
				foreach(ftp_session session in sessions)
				{
					ftp_session_info item=new ftp_session_info();
					item.remotehost=session.remotehost;
					item.username=session.username;
					info.clientlist.Add(item);
				}
			}
			return info;
		}
	}

	/// <summary>
	/// What getinfo returns: clientlist holds an ftp_session_info for each connected client.
	/// </summary>
	public class ftp_server_info
	{
		public ArrayList clientlist=new ArrayList();
	}

	/// <summary>
	/// A connected client: remotehost is "address:port", username is empty until login.
	/// </summary>
	public class ftp_session_info
	{
		public string remotehost;
		public string username="";
	}

	/// <summary>
	/// One client's control connection, served on its own thread. Paths the client sees start
	/// at "/", which is the user's home.
	/// </summary>
	internal class ftp_session : ftp_session_info
	{
		private ftp_server server;
		private TcpClient client;
		private StreamReader reader;
		private StreamWriter writer;
		private string address;
		// the name given with USER, NAME or NAME/PREFIX
		private string login="";
		// null until PASS succeeds
		private ftpuser user;
		private string prefix;
		private string home;
		// the current folder below home, '/' separated, "" for home itself
		private string cwd="";
		private TcpListener pasv;
		private IPEndPoint port;
		private TcpClient data;
		// NAME.log in the program folder while the user's log is on
		private string logfile;

		public ftp_session(ftp_server srv, TcpClient cl)
		{
			server=srv;
			client=cl;
			remotehost=client.Client.RemoteEndPoint.ToString();
			address=((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
			reader=new StreamReader(client.GetStream());
			writer=new StreamWriter(client.GetStream());
			writer.NewLine="\r\n";
			writer.AutoFlush=true;
			Thread thread=new Thread(new ThreadStart(run));
			thread.IsBackground=true;
			thread.Start();
		}

		private void run()
		{
			try
			{
				reply("220 FTP server ready.");
				string line;
				while((line=reader.ReadLine())!=null)
				{
					log(line);
					int split=line.IndexOf(' ');
					string cmd=(split==-1 ? line : line.Substring(0,split)).ToUpper();
					string arg=(split==-1 ? "" : line.Substring(split+1));
					bool more=true;
					try
					{
						more=command(cmd,arg);
					}
					catch(Exception)
					{
						// a file or folder that can't be made, written or read
						reply("550 Requested action not taken.");
					}
					if(!more)
						break;
				}
			}
			catch(Exception){}
			close();
			lock(server.sessions)
				server.sessions.Remove(this);
		}

		/// <summary>
		/// Ends the control connection and any data connection, which ends the session's thread.
		/// </summary>
		internal void close()
		{
			client.Close();
			if(pasv!=null)
				pasv.Stop();
			if(data!=null)
				data.Close();
		}

		private void reply(string text)
		{
			writer.WriteLine(text);
			log(text);
		}

		private void log(string text)
		{
			if(logfile==null)
				return;
			lock(server)
				File.AppendAllText(logfile,DateTime.Now.ToString()+" "+remotehost+" "+text+Environment.NewLine);
		}

		/// <summary>
		/// Answers one command; false ends the session.
		/// </summary>
		private bool command(string cmd, string arg)
		{
			switch(cmd)
			{
				case "USER":
					login=arg;
					user=null;
					logfile=null;
					reply("331 Password required for "+arg+".");
					return true;
				case "PASS":
					pass(arg);
					return true;
				case "SYST":
					reply("215 UNIX Type: L8");
					return true;
				case "NOOP":
					reply("200 NOOP command successful.");
					return true;
				case "QUIT":
					reply("221 Goodbye.");
					return false;
				case "TYPE": case "PWD": case "CWD": case "CDUP": case "MKD":
				case "PASV": case "PORT": case "STOR": case "LIST":
					break;
				default:
					reply("502 Command not implemented.");
					return true;
			}
			if(user==null)
			{
				reply("530 Please login with USER and PASS.");
				return true;
			}
			string dir;
			switch(cmd)
			{
				case "TYPE":
					reply("200 Type set to "+arg+".");
					break;
				case "PWD":
					reply("257 \"/"+cwd+"\" is the current directory.");
					break;
				case "CWD": case "CDUP":
					dir=resolve(cmd=="CDUP" ? ".." : arg);
					if(dir!=null&&user.createpath)
						Directory.CreateDirectory(real(dir));
					if(dir==null||!Directory.Exists(real(dir)))
						reply("550 "+arg+": No such directory.");
					else
					{
						cwd=dir;
						reply("250 CWD command successful.");
					}
					break;
				case "MKD":
					dir=resolve(arg);
					// without createpath only the last level is made
					if(dir==null||dir==""||(!user.createpath&&!Directory.Exists(Path.GetDirectoryName(real(dir)))))
						reply("550 "+arg+": Can't create directory.");
					else
					{
						Directory.CreateDirectory(real(dir));
						reply("257 \"/"+dir+"\" directory created.");
					}
					break;
				case "PASV":
					if(pasv!=null)
						pasv.Stop();
					IPAddress local=((IPEndPoint)client.Client.LocalEndPoint).Address;
					pasv=new TcpListener(local,0);
					pasv.Start();
					int p=((IPEndPoint)pasv.LocalEndpoint).Port;
					reply("227 Entering Passive Mode ("+local.ToString().Replace('.',',')+","+(p/256)+","+(p%256)+").");
					break;
				case "PORT":
					string[] n=arg.Split(',');
					port=new IPEndPoint(IPAddress.Parse(n[0]+"."+n[1]+"."+n[2]+"."+n[3]),int.Parse(n[4])*256+int.Parse(n[5]));
					reply("200 PORT command successful.");
					break;
				case "LIST":
					dir=resolve(arg.StartsWith("-") ? "" : arg);
					if(dir==null||!Directory.Exists(real(dir)))
					{
						reply("550 "+arg+": No such directory.");
						break;
					}
					if(!open())
						break;
					StreamWriter list=new StreamWriter(data.GetStream());
					foreach(FileSystemInfo entry in new DirectoryInfo(real(dir)).GetFileSystemInfos())
					{
						bool isdir=(entry is DirectoryInfo);
						list.Write((isdir ? "drwxr-xr-x" : "-rw-r--r--")+" 1 ftp ftp "+(isdir ? 0 : ((FileInfo)entry).Length)+" "+
							entry.LastWriteTime.ToString("MMM dd HH:mm",CultureInfo.InvariantCulture)+" "+entry.Name+"\r\n");
					}
					list.Close();
					data.Close();
					reply("226 Transfer complete.");
					break;
				case "STOR":
					string file=resolve(arg);
					if(file==null||file=="")
					{
						reply("550 "+arg+": Permission denied.");
						break;
					}
					if(!open())
						break;
					MemoryStream upload=new MemoryStream();
					try
					{
						byte[] buffer=new byte[65536];
						int got;
						while((got=data.GetStream().Read(buffer,0,buffer.Length))>0)
							upload.Write(buffer,0,got);
					}
					catch(Exception)
					{
						// a broken transfer writes nothing, so its retransmission is not taken for a changed file
						data.Close();
						reply("426 Connection closed; transfer aborted.");
						break;
					}
					data.Close();
					store(real(file),upload.ToArray());
					reply("226 Transfer complete.");
					break;
			}
			return true;
		}

		/// <summary>
		/// Logs the user in: NAME/PREFIX overrides the stored prefix unless it is forced ('*').
		/// </summary>
		private void pass(string password)
		{
			string name=login;
			string over=null;
			int slash=login.IndexOf('/');
			if(slash!=-1)
			{
				name=login.Substring(0,slash);
				over=login.Substring(slash+1);
			}
			ftpuser account;
			try
			{
				account=new ftpuser(name,password);
			}
			catch(Exception)
			{
				account=null;
			}
			if(account==null||account.password!=account.realpassword)
			{
				reply("530 Login incorrect.");
				return;
			}
			prefix=account.prefix;
			if(prefix.StartsWith("*"))
				prefix=prefix.Substring(1);
			else if(over!=null)
				prefix=over;
			username=name;
			prefix=expand(prefix);
			// Combine keeps an absolute home as it is; an empty home is the root
			home=Path.Combine(server.root,expand(account.home));
			if(account.createpath)
				Directory.CreateDirectory(home);
			cwd="";
			user=account;
			if(account.log)
				logfile=Path.Combine(server.progdir,name+".log");
			reply("230 User "+name+" logged in.");
		}

		/// <summary>
		/// Replaces the variables that buildpath offers.
		/// </summary>
		private string expand(string text)
		{
			DateTime now=DateTime.Now;
			return text.Replace("%user%",username).Replace("%ipaddress%",address).Replace("%host%",hostname()).Replace("%prefix%",prefix)
				.Replace("%date%",now.ToLongDateString().Replace("/","-")).Replace("%daten%",now.ToShortDateString().Replace("/","-"))
				.Replace("%datern%",now.Year+"-"+now.Month+"-"+now.Day).Replace("%datetree%",now.Year+"/"+now.Month+"/"+now.Day)
				.Replace("%datetreelong%",now.ToString("yyyy/MMM/dd"));
		}

		/// <summary>
		/// The name that hosts.cfg (name=address lines) gives the client's address, else the address.
		/// </summary>
		private string hostname()
		{
			try
			{
				foreach(string line in File.ReadAllLines(Path.Combine(server.progdir,"hosts.cfg")))
				{
					int split=line.LastIndexOf('=');
					if(split!=-1&&line.Substring(split+1)==address)
						return line.Substring(0,split);
				}
			}
			catch(Exception){}
			return address;
		}

		/// <summary>
		/// The path below home that a client's path names, '/' separated; null when it climbs
		/// above home.
		/// </summary>
		private string resolve(string path)
		{
			ArrayList parts=new ArrayList();
			if(!path.StartsWith("/"))
				path=cwd+"/"+path;
			foreach(string part in path.Split('/','\\'))
			{
				if(part=="..")
				{
					if(parts.Count==0)
						return null;
					parts.RemoveAt(parts.Count-1);
				}
				else if(part!=""&&part!=".")
					parts.Add(part);
			}
			return String.Join("/",(string[])parts.ToArray(typeof(string)));
		}

		private string real(string path)
		{
			return Path.Combine(home,path);
		}

		/// <summary>
		/// Opens the data connection that PASV or PORT set up; 425 when it can't.
		/// </summary>
		private bool open()
		{
			reply("150 Opening data connection.");
			try
			{
				if(pasv!=null)
				{
					data=pasv.AcceptTcpClient();
					pasv.Stop();
					pasv=null;
					return true;
				}
				if(port!=null)
				{
					data=new TcpClient();
					data.Connect(port);
					port=null;
					return true;
				}
			}
			catch(Exception){}
			reply("425 Can't open data connection.");
			return false;
		}

		/// <summary>
		/// Writes an upload: the prefix replaces "DSC_"; under overwrite protection a file of that
		/// name is replaced only by a retransmission of it or of a renamed copy, else the upload
		/// takes the next free name (DSC_0001_1.JPG, DSC_0001_2.JPG...).
		/// </summary>
		private void store(string path, byte[] bytes)
		{
			string dir=Path.GetDirectoryName(path);
			string name=Path.GetFileName(path);
			if(prefix!=""&&name.StartsWith("DSC_"))
				name=prefix+name.Substring(4);
			path=Path.Combine(dir,name);
			if(!user.overwrite)
			{
				string free=path;
				for(int n=1;File.Exists(free)&&!same(free,bytes);n++)
					free=Path.Combine(dir,Path.GetFileNameWithoutExtension(name)+"_"+n+Path.GetExtension(name));
				path=free;
			}
			File.WriteAllBytes(path,bytes);
		}

		/// <summary>
		/// True when the file and the upload agree over the first equivthresh bytes (0: the whole
		/// file, lengths too).
		/// </summary>
		private bool same(string file, byte[] bytes)
		{
			long limit=(server.equivthresh>0 ? server.equivthresh : long.MaxValue);
			FileStream old=File.OpenRead(file);
			byte[] head=new byte[Math.Min(limit,old.Length)];
			old.Read(head,0,head.Length);
			old.Close();
			if(head.Length!=Math.Min(limit,bytes.Length))
				return false;
			for(int i=0;i<head.Length;i++)
				if(head[i]!=bytes[i])
					return false;
			return true;
		}
	}
}
