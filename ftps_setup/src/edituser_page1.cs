/*
 * Edits one existing FTP user profile as a wizard page on the shared user_template frame. The
 * constructor copies the loaded profile into the controls and splits its prefix string into text
 * plus the Enabled and Forced boxes. The Next handler checks the name, renames the profile file
 * when the name changed, rebuilds the prefix string and writes the profile by constructing a new
 * ftps.ftpuser. The two "?" buttons run the buildpath wizard to edit the home path or prefix, and
 * the hover handlers fill the sidebar help text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ftps_setup
{
	/// <summary>
	/// Summary description for edituser_page1.
	/// </summary>
	public class edituser_page1 : user_template
	{
		/// <summary>
		/// This is the profile as loaded. Its username is the old name, used to detect and perform
		/// the rename on save.
		/// </summary>
		private ftps.ftpuser user;
		/// <summary>
		/// Holds the edited name; on save it is compared with user.username to decide whether the
		/// profile file must be renamed before it is rewritten.
		/// </summary>
		private System.Windows.Forms.TextBox username;
		private System.Windows.Forms.Label username_label;
		private System.Windows.Forms.Label password_label;
		private System.Windows.Forms.TextBox password;
		private System.Windows.Forms.Label home_label;
		private System.Windows.Forms.TextBox home;
		private System.Windows.Forms.Label prefix_label;
		/// <summary>
		/// Together with prefix and prefix_forced, this box encodes the single stored prefix
		/// string: Forced adds a leading "*", and Enabled decides whether the text is kept.
		/// </summary>
		private System.Windows.Forms.CheckBox prefix_enable;
		private System.Windows.Forms.CheckBox prefix_forced;
		private System.Windows.Forms.Button homehelp;
		private System.Windows.Forms.Button prefixhelp;
		private System.Windows.Forms.GroupBox settingsbox;
		private System.Windows.Forms.GroupBox loginbox;
		private System.Windows.Forms.CheckBox overwrite;
		private System.Windows.Forms.CheckBox createpath;
		private System.Windows.Forms.CheckBox log;
		private System.Windows.Forms.Label head_label;
		private System.Windows.Forms.TextBox prefix;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Fills every control from usr but never changes usr; edits reach storage only through
		/// nextbutton_Click, which builds a new profile from the controls.
		/// </summary>
		public edituser_page1(ftps.ftpuser usr)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The usr argument must be non-null, and its prefix must be non-null, because Length
			// is read here.
			user=usr;

			username.Text=user.username;
			// On save, whatever the masked box holds is passed as the password, so loading it here
			// writes an untouched password back unchanged.
			password.Text=user.realpassword;
			home.Text=user.home;
			// An empty prefix leaves all prefix controls in their designer defaults: unchecked and
			// disabled.
			if (user.prefix.Length>0)
			{
				// A leading "*" in the stored prefix marks it as forced, and the rest is the
				// prefix text. For example, "*IMG_" loads as Forced, text "IMG_" and Enabled. A
				// bare "*" loads as Forced with empty text, and Enabled stays unchecked.
				if (user.prefix.StartsWith("*"))
				{
					prefix_forced.Checked=true;
					if (user.prefix.Length>1)
					{
						prefix.Text=user.prefix.Substring(1);
						// Setting Checked raises CheckedChanged, which enables the prefix box, its
						// help button and the Forced box. With a bare "*", the Forced box keeps
						// its designer state (disabled) while still showing checked.
						prefix_enable.Checked=true;
					}
					else
						prefix.Text="";
				}
				else
				{
					// A prefix without "*", such as "IMG_", loads as Enabled and not Forced, with
					// the text unchanged.
					prefix_forced.Checked=false;
					prefix.Text=user.prefix;
					if (user.prefix.Length>0)
						prefix_enable.Checked=true;
				}
			}

			// These three flags map directly to check boxes and are passed back as they stand when
			// the profile is written.
			overwrite.Checked=user.overwrite;
			createpath.Checked=user.createpath;
			log.Checked=user.log;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer; the
			// base class then does its own cleanup in either case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.username = new System.Windows.Forms.TextBox();
			this.username_label = new System.Windows.Forms.Label();
			this.password_label = new System.Windows.Forms.Label();
			this.password = new System.Windows.Forms.TextBox();
			this.home_label = new System.Windows.Forms.Label();
			this.home = new System.Windows.Forms.TextBox();
			this.prefix_label = new System.Windows.Forms.Label();
			this.prefix = new System.Windows.Forms.TextBox();
			this.prefix_enable = new System.Windows.Forms.CheckBox();
			this.prefix_forced = new System.Windows.Forms.CheckBox();
			this.homehelp = new System.Windows.Forms.Button();
			this.prefixhelp = new System.Windows.Forms.Button();
			this.settingsbox = new System.Windows.Forms.GroupBox();
			this.log = new System.Windows.Forms.CheckBox();
			this.createpath = new System.Windows.Forms.CheckBox();
			this.overwrite = new System.Windows.Forms.CheckBox();
			this.loginbox = new System.Windows.Forms.GroupBox();
			this.head_label = new System.Windows.Forms.Label();
			this.border.SuspendLayout();
			this.settingsbox.SuspendLayout();
			this.loginbox.SuspendLayout();
			//
			// nextbutton
			//
			this.nextbutton.Name = "nextbutton";
			this.nextbutton.Click += new System.EventHandler(this.nextbutton_Click);
			//
			// cancelbutton
			//
			this.cancelbutton.Name = "cancelbutton";
			//
			// border
			//
			this.border.Controls.Add(this.head_label);
			this.border.Controls.Add(this.loginbox);
			this.border.Controls.Add(this.settingsbox);
			this.border.Name = "border";
			this.border.Controls.SetChildIndex(this.nextbutton, 0);
			this.border.Controls.SetChildIndex(this.cancelbutton, 0);
			this.border.Controls.SetChildIndex(this.settingsbox, 0);
			this.border.Controls.SetChildIndex(this.loginbox, 0);
			this.border.Controls.SetChildIndex(this.head_label, 0);
			//
			// username
			//
			this.username.Location = new System.Drawing.Point(72, 16);
			this.username.Name = "username";
			this.username.Size = new System.Drawing.Size(272, 20);
			this.username.TabIndex = 6;
			this.username.Text = "";
			this.username.MouseHover += new System.EventHandler(this.username_MouseHover);
			this.username.TextChanged += new System.EventHandler(this.username_TextChanged);
			//
			// username_label
			//
			this.username_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.username_label.Location = new System.Drawing.Point(8, 16);
			this.username_label.Name = "username_label";
			this.username_label.Size = new System.Drawing.Size(64, 23);
			this.username_label.TabIndex = 7;
			this.username_label.Text = "Username:";
			this.username_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// password_label
			//
			this.password_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.password_label.Location = new System.Drawing.Point(8, 40);
			this.password_label.Name = "password_label";
			this.password_label.Size = new System.Drawing.Size(64, 23);
			this.password_label.TabIndex = 9;
			this.password_label.Text = "Password:";
			this.password_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// password
			//
			this.password.Location = new System.Drawing.Point(72, 40);
			this.password.Name = "password";
			this.password.PasswordChar = '*';
			this.password.Size = new System.Drawing.Size(272, 20);
			this.password.TabIndex = 8;
			this.password.Text = "";
			this.password.MouseHover += new System.EventHandler(this.password_MouseHover);
			this.password.TextChanged += new System.EventHandler(this.password_TextChanged);
			//
			// home_label
			//
			this.home_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.home_label.Location = new System.Drawing.Point(8, 24);
			this.home_label.Name = "home_label";
			this.home_label.Size = new System.Drawing.Size(48, 23);
			this.home_label.TabIndex = 11;
			this.home_label.Text = "Home:";
			this.home_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// home
			//
			this.home.Location = new System.Drawing.Point(72, 24);
			this.home.Name = "home";
			this.home.Size = new System.Drawing.Size(256, 20);
			this.home.TabIndex = 10;
			this.home.Text = "";
			this.home.MouseHover += new System.EventHandler(this.home_MouseHover);
			//
			// prefix_label
			//
			this.prefix_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.prefix_label.Location = new System.Drawing.Point(8, 48);
			this.prefix_label.Name = "prefix_label";
			this.prefix_label.Size = new System.Drawing.Size(48, 23);
			this.prefix_label.TabIndex = 13;
			this.prefix_label.Text = "Prefix:";
			this.prefix_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// prefix
			//
			this.prefix.Enabled = false;
			this.prefix.Location = new System.Drawing.Point(72, 48);
			this.prefix.Name = "prefix";
			this.prefix.Size = new System.Drawing.Size(256, 20);
			this.prefix.TabIndex = 12;
			this.prefix.Text = "";
			this.prefix.MouseHover += new System.EventHandler(this.prefix_MouseHover);
			//
			// prefix_enable
			//
			this.prefix_enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.prefix_enable.Location = new System.Drawing.Point(80, 72);
			this.prefix_enable.Name = "prefix_enable";
			this.prefix_enable.Size = new System.Drawing.Size(88, 24);
			this.prefix_enable.TabIndex = 14;
			this.prefix_enable.Text = "Enabled";
			this.prefix_enable.MouseHover += new System.EventHandler(this.prefix_enable_MouseHover);
			this.prefix_enable.CheckedChanged += new System.EventHandler(this.prefix_enable_CheckedChanged);
			//
			// prefix_forced
			//
			this.prefix_forced.Enabled = false;
			this.prefix_forced.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.prefix_forced.Location = new System.Drawing.Point(168, 72);
			this.prefix_forced.Name = "prefix_forced";
			this.prefix_forced.TabIndex = 15;
			this.prefix_forced.Text = "Forced";
			this.prefix_forced.MouseHover += new System.EventHandler(this.prefix_forced_MouseHover);
			//
			// homehelp
			//
			this.homehelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.homehelp.Location = new System.Drawing.Point(328, 24);
			this.homehelp.Name = "homehelp";
			this.homehelp.Size = new System.Drawing.Size(16, 20);
			this.homehelp.TabIndex = 16;
			this.homehelp.Text = "?";
			this.homehelp.Click += new System.EventHandler(this.homehelp_Click);
			this.homehelp.MouseHover += new System.EventHandler(this.homehelp_MouseHover);
			//
			// prefixhelp
			//
			this.prefixhelp.Enabled = false;
			this.prefixhelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.prefixhelp.Location = new System.Drawing.Point(328, 48);
			this.prefixhelp.Name = "prefixhelp";
			this.prefixhelp.Size = new System.Drawing.Size(16, 20);
			this.prefixhelp.TabIndex = 17;
			this.prefixhelp.Text = "?";
			this.prefixhelp.Click += new System.EventHandler(this.prefixhelp_Click);
			this.prefixhelp.MouseHover += new System.EventHandler(this.prefixhelp_MouseHover);
			//
			// settingsbox
			//
			this.settingsbox.Controls.Add(this.log);
			this.settingsbox.Controls.Add(this.createpath);
			this.settingsbox.Controls.Add(this.overwrite);
			this.settingsbox.Controls.Add(this.prefix_label);
			this.settingsbox.Controls.Add(this.prefix);
			this.settingsbox.Controls.Add(this.prefixhelp);
			this.settingsbox.Controls.Add(this.prefix_enable);
			this.settingsbox.Controls.Add(this.homehelp);
			this.settingsbox.Controls.Add(this.home);
			this.settingsbox.Controls.Add(this.home_label);
			this.settingsbox.Controls.Add(this.prefix_forced);
			this.settingsbox.Location = new System.Drawing.Point(240, 168);
			this.settingsbox.Name = "settingsbox";
			this.settingsbox.Size = new System.Drawing.Size(352, 192);
			this.settingsbox.TabIndex = 18;
			this.settingsbox.TabStop = false;
			this.settingsbox.Text = "Settings";
			//
			// log
			//
			this.log.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.log.Location = new System.Drawing.Point(8, 160);
			this.log.Name = "log";
			this.log.Size = new System.Drawing.Size(216, 24);
			this.log.TabIndex = 20;
			this.log.Text = "Log Communications";
			this.log.MouseHover += new System.EventHandler(this.log_MouseHover);
			//
			// createpath
			//
			this.createpath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.createpath.Location = new System.Drawing.Point(8, 136);
			this.createpath.Name = "createpath";
			this.createpath.Size = new System.Drawing.Size(232, 24);
			this.createpath.TabIndex = 19;
			this.createpath.Text = "Create Paths Dynamically";
			this.createpath.MouseHover += new System.EventHandler(this.createpath_MouseHover);
			//
			// overwrite
			//
			this.overwrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.overwrite.Location = new System.Drawing.Point(8, 112);
			this.overwrite.Name = "overwrite";
			this.overwrite.Size = new System.Drawing.Size(176, 24);
			this.overwrite.TabIndex = 18;
			this.overwrite.Text = "Disable Overwrite Protection";
			this.overwrite.MouseHover += new System.EventHandler(this.overwrite_MouseHover);
			//
			// loginbox
			//
			this.loginbox.Controls.Add(this.username_label);
			this.loginbox.Controls.Add(this.password);
			this.loginbox.Controls.Add(this.password_label);
			this.loginbox.Controls.Add(this.username);
			this.loginbox.Location = new System.Drawing.Point(240, 96);
			this.loginbox.Name = "loginbox";
			this.loginbox.Size = new System.Drawing.Size(352, 72);
			this.loginbox.TabIndex = 19;
			this.loginbox.TabStop = false;
			this.loginbox.Text = "Login Information";
			//
			// head_label
			//
			this.head_label.Location = new System.Drawing.Point(240, 48);
			this.head_label.Name = "head_label";
			this.head_label.Size = new System.Drawing.Size(352, 48);
			this.head_label.TabIndex = 20;
			this.head_label.Text = "The current settings are filled in, modify them as necessary and click next to s" +
				"ave.  Place your mouse over any option for a detailed description in the left sid" +
				"ebar.";
			//
			// edituser_page1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "edituser_page1";
			this.border.ResumeLayout(false);
			this.settingsbox.ResumeLayout(false);
			this.loginbox.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Seeds the path wizard with the current home text and shows it modally, so its result is
		/// read only after it closes.
		/// </summary>
		private void homehelp_Click(object sender, System.EventArgs e)
		{
			buildpath bp=new buildpath();
			bp.setpath(home.Text);
			bp.ShowDialog();
			// Under Mono the wizard's Hide leaves this page disabled.
			this.Enabled=true;
			// A canceled wizard leaves the field unchanged.
			if (!bp.canceled)
				home.Text=bp.getpath();
			// Forms shown with ShowDialog are not disposed when they close, so the wizard is
			// released here after its result has been read.
			bp.Dispose();
		}

		private void prefixhelp_Click(object sender, System.EventArgs e)
		{
			String help="Allows the user to build a prefix field with the use of the various ";
			help+="available variables.  The prefix is a string that will replace the 'DSC_' ";
			help+="portion of image filenames.  The prefix can be manually edited or added to by ";
			help+="the automatic system.";
			// Uses the same wizard as the home path, but passes a "Prefix:" caption and prefix
			// help text to the constructor.
			buildpath bp=new buildpath("Prefix:", help, false, "");
			bp.setpath(prefix.Text);
			bp.ShowDialog();
			// Under Mono the wizard's Hide leaves this page disabled.
			this.Enabled=true;
			// The wizard's result replaces the prefix text, not appends to it.
			if (!bp.canceled)
				prefix.Text=bp.getpath();
			bp.Dispose();
		}

		private void prefix_enable_CheckedChanged(object sender, System.EventArgs e)
		{
			// The prefix text, its wizard button and Forced are usable only while Enabled is
			// checked. Their values are kept while disabled.
			prefix.Enabled=prefix_enable.Checked;
			prefixhelp.Enabled=prefix_enable.Checked;
			prefix_forced.Enabled=prefix_enable.Checked;
		}

		/// <summary>
		/// Each failure shows a message and returns early, leaving the page shown; only a full
		/// success reaches the Hide call.
		/// </summary>
		private void nextbutton_Click(object sender, System.EventArgs e)
		{
			// Only emptiness needs checking here, because slashes and line breaks are already
			// stripped while the name is typed.
			if (username.Text.Length==0)
			{
				MessageBox.Show("The username cannot be empty.", "Error in username");
				return;
			}
			// String inequality is ordinal and case-sensitive, so changing only the case of
			// letters, e.g. "Ann" to "ann", also triggers a file move.
			if (username.Text!=user.username)
			{
				try
				{
					// The profile file is named after the user plus ".usr", relative to the
					// current directory. It is renamed before the profile is rewritten below, so
					// the rewrite lands on the new name. A failed move, e.g. onto a taken name,
					// is reported and nothing is saved.
					System.IO.File.Move(user.username+".usr", username.Text+".usr");
				}
				catch (System.Exception exc)
				{
					MessageBox.Show("Error: "+exc.Message, "Unable to rename "+user.username+".usr to "+username.Text+".usr");
					return;
				}
			}
			// This rebuilds the same encoding that the constructor parses. Enabled, Forced and
			// "IMG_" give "*IMG_". When Enabled is unchecked the text is dropped, but the "*" is
			// still added if Forced is checked, which gives "*".
			String pref=prefix.Text;
			if (!prefix_enable.Checked)
			{
				pref="";
			}
			if (prefix_forced.Checked)
				pref="*"+pref;
			// The new object is not kept. Only the side effect of constructing it with these
			// values is relied on to store the edited profile; a failed write is reported.
			try
			{
				new ftps.ftpuser(username.Text, password.Text, home.Text, pref, createpath.Checked, overwrite.Checked, log.Checked);
			}
			catch (System.Exception exc)
			{
				MessageBox.Show("Error: "+exc.Message, "Unable to write "+username.Text+".usr file");
				return;
			}
			// Reached only after any needed rename and the profile write have both succeeded.
			MessageBox.Show("The user "+username.Text+" has successfully been modified!", "Success");
			// The page is hidden rather than closed or disposed.
			Hide();
		}

		/// <summary>
		/// Each MouseHover handler passes its option's description to sethelplabel, which the
		/// header text says appears in the left sidebar.
		/// </summary>
		private void username_MouseHover(object sender, System.EventArgs e)
		{
			String help="The username is the individual name that is used by each user to identify themselves to the ";
			help+="server.  There is no limit to the length of this field, and it can contain any characters other than ";
			help+="the slash characters ('/' & '\\') and any carriage returns.";
			sethelplabel(help);
		}

		private void username_TextChanged(object sender, System.EventArgs e)
		{
			// Assigning Text below raises TextChanged again. The second pass finds none of these
			// characters, so it stops after one repeat. The same holds for the password handler.
			if ((username.Text.IndexOf("/")!=-1) || (username.Text.IndexOf("\\")!=-1) || (username.Text.IndexOf("\n")!=-1) || (username.Text.IndexOf("\r")!=-1))
			{
				// All four characters are removed in one pass, so pasting "ann/x" leaves "annx";
				// the message appears after the text has already been cleaned.
				username.Text=username.Text.Replace("/", "").Replace("\\", "").Replace("\n","").Replace("\r","");
				MessageBox.Show("The username cannot contain '/', '\\' or any carriage return characters.", "Error in username");
			}
		}

		/// <summary>
		/// Only line breaks are stripped from the password; slashes are allowed here, unlike in the
		/// username.
		/// </summary>
		private void password_TextChanged(object sender, System.EventArgs e)
		{
			if ((password.Text.IndexOf("\n")!=-1) || (password.Text.IndexOf("\r")!=-1))
			{
				password.Text=password.Text.Replace("\n","").Replace("\r","");
				MessageBox.Show("The password cannot contain any carriage return characters.", "Error in password");
			}
		}

		private void password_MouseHover(object sender, System.EventArgs e)
		{
			String help="The password secures access so that the only desired users can access the system.  There ";
			help+="are no upper or lower limits on the length of the password, but it is strongly recommended that ";
			help+="at least eight characters be used.  The password may contain any characters except for the carriage ";
			help+="return characters.";
			sethelplabel(help);
		}

		/// <summary>
		/// Describes how a relative home path resolves against the server root, which matters when
		/// a path is typed by hand rather than built with the wizard.
		/// </summary>
		private void home_MouseHover(object sender, System.EventArgs e)
		{
			String help="The home directory in which the user will work from.  If provided as a relative path, it ";
			help+="is relative to the server's root directory.  Otherwise, it is an absolute path and will ignore ";
			help+="the root parameter.  When the user first logs in, they will begin in this directory and will not ";
			help+="be able to escape to a higher level.";
			sethelplabel(help);
		}

		private void homehelp_MouseHover(object sender, System.EventArgs e)
		{
			String help="Edits the home directory using a path-building wizard that allows the point-and-click ";
			help+="use of variables.";
			sethelplabel(help);
		}

		/// <summary>
		/// The prefix text is used only when Enabled is checked, as the save code in
		/// nextbutton_Click shows.
		/// </summary>
		private void prefix_MouseHover(object sender, System.EventArgs e)
		{
			String help="The prefix is a string that will replace the 'DSC_' portion of any digital camera files ";
			help+="that are uploaded to it.  System variables can be used in this parameter, and they can be automatically ";
			help+="built using the '?' button directly adjacent to the field.";
			sethelplabel(help);
		}

		private void prefixhelp_MouseHover(object sender, System.EventArgs e)
		{
			String help="Edits the prefix using an automatic wizard that allows the point-and-click ";
			help+="use of variables.";
			sethelplabel(help);
		}

		private void prefix_enable_MouseHover(object sender, System.EventArgs e)
		{
			sethelplabel("Enable the prefix feature.");
		}

		/// <summary>
		/// Forced corresponds to the leading "*" in the stored prefix string.
		/// </summary>
		private void prefix_forced_MouseHover(object sender, System.EventArgs e)
		{
			sethelplabel("Force the prefix in this profile to be used regardless of whether the user specifies an override.");
		}

		private void overwrite_MouseHover(object sender, System.EventArgs e)
		{
			String help="Disable the overwrite protection feature.  When unchecked, the server will automatically rename ";
			help+="incoming files that are different from existing ones of the same name.  As such, the server will allow ";
			help+="retransmissions to overwrite prior attempts, however it won't allow accidental overwriting of existing ";
			help+="files by an errant user.";
			sethelplabel(help);
		}

		private void createpath_MouseHover(object sender, System.EventArgs e)
		{
			String help="When enabled, the server will automatically create paths that the user navigates to.  It is strongly ";
			help+="recomended that this option be enabled if any variables are used in the home directory.  This allows the ";
			help+="server to automatically build directory structures to store files in an organized manner.";
			sethelplabel(help);		
		}

		/// <summary>
		/// The log flag is loaded and saved like the other check boxes, with no dependency on the
		/// prefix controls.
		/// </summary>
		private void log_MouseHover(object sender, System.EventArgs e)
		{
			sethelplabel("When enabled, all communications to and from the server will be recorded in a log file.");		
		}
	}
}
