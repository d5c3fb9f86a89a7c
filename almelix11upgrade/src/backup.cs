using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace almelix11upgrade
{
	public class backup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
        private System.ComponentModel.Container components = null;

        public backup()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please Wait - Backing up settings...";
            // 
            // backup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(194, 38);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "backup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ALMELIX 1.0 -> 1.1 Upgrader";
            this.Shown += new System.EventHandler(this.backup_Shown);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new backup());
		}

        private void backup_Shown(object sender, System.EventArgs e)
        {
            // The work runs once the window is shown, and each step is painted before it starts.
            Application.DoEvents();
            // Only when almelix.exe or ftps.dll is missing from the starting folder does it fall back
            // to the fixed install folders, tried in order; if none of them exists, it stops.
            if( ! System.IO.File.Exists("almelix.exe") || ! System.IO.File.Exists("ftps.dll") )
                if( System.IO.Directory.Exists(@"C:\Program Files\ALMELIX 1.0RC2") )
                {
                    // Every later relative path (almelix_settings, almelix_install, the globbed files)
                    // resolves against this folder, so the backup and the unpacked installer land
                    // inside the install being upgraded.
                    System.IO.Directory.SetCurrentDirectory(@"C:\Program Files\ALMELIX 1.0RC2");
                    if( ! System.IO.File.Exists("almelix.exe") || ! System.IO.File.Exists("ftps.dll") )
                    {
                        MessageBox.Show("Please run this program from your ALMELIX program directory.", "Error");
                        this.Close();
                        return;
                    }
                }
                else if( System.IO.Directory.Exists(@"C:\Program Files\ALMELIX 1.0RC1") )
                {
                    System.IO.Directory.SetCurrentDirectory(@"C:\Program Files\ALMELIX 1.0RC1");
                    if( ! System.IO.File.Exists("almelix.exe") || ! System.IO.File.Exists("ftps.dll") )
                    {
                        MessageBox.Show("Please run this program from your ALMELIX program directory.", "Error");
                        this.Close();
                        return;
                    }
                }
                else if( System.IO.Directory.Exists(@"D:\ALMELIX 1.0RC2") )
                {
                    System.IO.Directory.SetCurrentDirectory(@"D:\ALMELIX 1.0RC2");
                    if( ! System.IO.File.Exists("almelix.exe") || ! System.IO.File.Exists("ftps.dll") )
                    {
                        MessageBox.Show("Please run this program from your ALMELIX program directory.", "Error");
                        this.Close();
                        return;
                    }
                }
                else if( System.IO.Directory.Exists(@"D:\ALMELIX 1.0RC1") )
                {
                    System.IO.Directory.SetCurrentDirectory(@"D:\ALMELIX 1.0RC1");
                    if( ! System.IO.File.Exists("almelix.exe") || ! System.IO.File.Exists("ftps.dll") )
                    {
                        MessageBox.Show("Please run this program from your ALMELIX program directory.", "Error");
                        this.Close();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Please run this program from your ALMELIX program directory.", "Error");
                    this.Close();
                    return;
                }

            try
            {
                System.IO.Directory.CreateDirectory("almelix_settings");
            }
            catch(Exception)
            {
                MessageBox.Show("Could not create almelix_settings directory!", "File Error");
                this.Close();
                return;
            }

            try
            {
                string[] settings = System.IO.Directory.GetFiles(".", "*.usr");
                foreach( string setting in settings )
                {
                    // GetFiles was given ".", so each entry begins with ".\" and the target
                    // becomes "almelix_settings/.\name", which resolves into almelix_settings; overwrite
                    // is on, so a second pass just replaces the earlier copy.
                    System.IO.File.Copy(setting, "almelix_settings/" + setting, true);
                }
                string[] bookmarks = System.IO.Directory.GetFiles(".", "*.cfg");
                foreach( string bm in bookmarks )
                {
                    System.IO.File.Copy(bm, "almelix_settings/" + bm, true);
                }
                string[] config = System.IO.Directory.GetFiles(".", "*.cfg");
                foreach( string cfg in config )
                {
                    System.IO.File.Copy(cfg, "almelix_settings/" + cfg, true);
                }
                string[] config2 = System.IO.Directory.GetFiles(".", "*.cfg");
                foreach( string cfg2 in config2 )
                {
                    System.IO.File.Copy(cfg2, "almelix_settings/" + cfg2, true);
                }

            }
            catch(Exception)
            {
                MessageBox.Show("Could not copy settings files!", "File Error");
                this.Close();
                return;
            }

            string path;
            try
            {
                path = System.IO.Directory.GetCurrentDirectory();
                // With append set to false the file is rewritten each run and holds only the
                // latest install path, one line long.
                System.IO.StreamWriter wr = new System.IO.StreamWriter(@"c:\itpbackup.loc", false);
                wr.WriteLine(path);
                wr.Close();
            }
            catch(Exception)
            {
                MessageBox.Show("Could not save location file to C drive...", "File Error");
                this.Close();
                return;
            }

            label1.Text = "Unpacking installer...";
            Application.DoEvents();
            if( ! System.IO.Directory.Exists("almelix_install") )
                    System.IO.Directory.CreateDirectory("almelix_install");
            // The || chain stops at the first failure, so the remaining resources are never
            // written and almelix_install is left behind for the next run.
            if( ! storeResource("Setup.Exe", "almelix_install/") || 
                ! storeResource("almelix_install.msi", "almelix_install/") ||
                ! storeResource("Setup.Ini", "almelix_install/") )
            {
                MessageBox.Show("Could not unpack install files - Install Aborted!", "Critical Error");
                this.Close();
            }
            else
            {
                label1.Text = "Running ALMELIX 1.1 installer...";
                Application.DoEvents();
                Process MyProcess = System.Diagnostics.Process.Start("almelix_install/Setup.Exe");
                // The installer has to exit before the folder is deleted, since Setup.Exe and the
                // msi are both held in it.
                MyProcess.WaitForExit();
                label1.Text = "Cleaning up...";
                Application.DoEvents();
                System.IO.Directory.Delete("almelix_install", true);
                this.Close();
            }
        }

        /// <summary>
        /// Copies one embedded resource to path+filename, replacing any file already there, and
        /// returns false on any exception instead of throwing, with the file it began closed.
        /// </summary>
        public static bool storeResource(string filename, string path)
        {
            System.IO.FileStream wstr = null;
            try
            {
                // Manifest resource names take the default namespace as a prefix, so "Setup.Exe"
                // is looked up as "almelix11upgrade.Setup.Exe"; a missing resource gives null and
                // makes Read throw, which turns into false.
                System.IO.Stream bytestr = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("almelix11upgrade."+filename);
                byte[] buf = new byte[1*1024];
                wstr = new System.IO.FileStream(path+filename, 
                                                                    System.IO.FileMode.Create,
                                                                    System.IO.FileAccess.Write,
                                                                    System.IO.FileShare.None);
                int byteCount = 0;
            
                // Read returns 0 only at the end of the stream, and only byteCount bytes are
                // written, so a last short block is not padded out to 1024.
                while( (byteCount = bytestr.Read(buf, 0, 1024)) != 0 )
                {
                    wstr.Write(buf, 0, byteCount);
                }
                wstr.Close();
                bytestr.Close();
            }
            catch(Exception)
            {
                if( wstr != null )
                    wstr.Close();
                return false;
            } 
        
            return true;
        }
    }
}
