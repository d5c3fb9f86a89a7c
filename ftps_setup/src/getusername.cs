/*
 * Collects a new user's name and password on a page built on user_template, and keeps the user on
 * that page until the entries pass the checks in nextbutton_Click. The constructor builds the
 * controls, then hands a help text to the inherited sethelplabel. Clicking Next runs every check,
 * showing one message box per failure, and hides the page only when none failed. retrieve_username
 * and retrieve_password return the text boxes' contents as typed.
 */
using System; 
using System.Drawing; 
using System.IO;
using System.Windows.Forms; 

namespace ftps_setup {
	/// <summary>
	/// Page that collects a new user's name and password; the Next button only hides the page once
	/// every check passes.
	/// </summary>
	public class getusername : user_template {
		private System.Windows.Forms.Label username_label;
		private System.Windows.Forms.TextBox username;
		private System.Windows.Forms.TextBox password;
		private System.Windows.Forms.Label password_label;
		private System.Windows.Forms.Label instruct;
		private System.Windows.Forms.GroupBox hintbox;
		private System.Windows.Forms.Label hints_label;
		private System.Windows.Forms.Label hint02;
		private System.Windows.Forms.Label hint003;

		private System.ComponentModel.IContainer components = null;
		 
		/// <summary>
		/// InitializeComponent must run before sethelplabel, and it uses border, nextbutton and
		/// cancelbutton, which are not declared here and so must already exist once the base
		/// constructor has finished.
		/// </summary>
		public getusername() {
			InitializeComponent();
			
			// attach the help string
			
			string help;
			
			help = "The username and password entered here will be used to gain access ";
			help += "to the FTP server.  Both parameters are case sensitive, and are can be as ";
			help += "long as you want.  You can use any combonation of letters, numbers, symbols ";
			help += "and spaces except for carriage returns and the slash characters ('/' & '\\').\n\n";
			help += "While there is no lower limit on the number of characters a password can be ";
			help += "it is strongly recomended that you make use of at least eight characters with ";
			help += "a mixture of letters and numbers.  Easy to guess passwords can compromise the ";
			help += "security of the system.";
			
			sethelplabel(help);
		}
		
		/// <summary>
		/// Returns the text untrimmed, so leading or trailing spaces stay part of the name.
		/// </summary>
		public string retrieve_username() {
			return this.username.Text;
		}
		
		public string retrieve_password() {
			return this.password.Text;
		}
		
		protected override void Dispose( bool disposing )  {
			if( disposing ) 	{
				if( components != null )		{
					components.Dispose();		}	}
			
			base.Dispose( disposing );	}
		
		
		/// <summary>
		/// Each SetChildIndex(x, 0) call moves its control to the front, so the last one, hintbox,
		/// ends up frontmost. Only the Next button gets a handler here.
		/// </summary>
		private void InitializeComponent() {
			this.username_label = new System.Windows.Forms.Label();
			this.username = new System.Windows.Forms.TextBox();
			this.password = new System.Windows.Forms.TextBox();
			this.password_label = new System.Windows.Forms.Label();
			this.instruct = new System.Windows.Forms.Label();
			this.hintbox = new System.Windows.Forms.GroupBox();
			this.hints_label = new System.Windows.Forms.Label();
			this.hint02 = new System.Windows.Forms.Label();
			this.hint003 = new System.Windows.Forms.Label();
			this.border.SuspendLayout();
			this.hintbox.SuspendLayout();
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
			this.border.Controls.Add(this.hintbox);
			this.border.Controls.Add(this.instruct);
			this.border.Controls.Add(this.password);
			this.border.Controls.Add(this.password_label);
			this.border.Controls.Add(this.username);
			this.border.Controls.Add(this.username_label);
			this.border.Name = "border";
			this.border.Controls.SetChildIndex(this.username_label, 0);
			this.border.Controls.SetChildIndex(this.username, 0);
			this.border.Controls.SetChildIndex(this.nextbutton, 0);
			this.border.Controls.SetChildIndex(this.cancelbutton, 0);
			this.border.Controls.SetChildIndex(this.password_label, 0);
			this.border.Controls.SetChildIndex(this.password, 0);
			this.border.Controls.SetChildIndex(this.instruct, 0);
			this.border.Controls.SetChildIndex(this.hintbox, 0);
			// 
			// username_label
			// 
			this.username_label.Location = new System.Drawing.Point(240, 144);
			this.username_label.Name = "username_label";
			this.username_label.Size = new System.Drawing.Size(72, 23);
			this.username_label.TabIndex = 6;
			this.username_label.Text = "Username:";
			this.username_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// username
			// 
			this.username.Location = new System.Drawing.Point(320, 144);
			this.username.Name = "username";
			this.username.Size = new System.Drawing.Size(264, 20);
			this.username.TabIndex = 7;
			this.username.Text = "";
			// 
			// password
			// 
			this.password.Location = new System.Drawing.Point(320, 168);
			this.password.Name = "password";
			this.password.PasswordChar = '*';
			this.password.Size = new System.Drawing.Size(264, 20);
			this.password.TabIndex = 9;
			this.password.Text = "";
			// 
			// password_label
			// 
			this.password_label.Location = new System.Drawing.Point(240, 168);
			this.password_label.Name = "password_label";
			this.password_label.Size = new System.Drawing.Size(72, 23);
			this.password_label.TabIndex = 8;
			this.password_label.Text = "Password:";
			this.password_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// instruct
			// 
			this.instruct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.instruct.Location = new System.Drawing.Point(240, 120);
			this.instruct.Name = "instruct";
			this.instruct.Size = new System.Drawing.Size(344, 24);
			this.instruct.TabIndex = 10;
			this.instruct.Text = "Please enter the username and password for the new user.";
			// 
			// hintbox
			// 
			this.hintbox.Controls.Add(this.hint003);
			this.hintbox.Controls.Add(this.hint02);
			this.hintbox.Controls.Add(this.hints_label);
			this.hintbox.Location = new System.Drawing.Point(240, 240);
			this.hintbox.Name = "hintbox";
			this.hintbox.Size = new System.Drawing.Size(344, 120);
			this.hintbox.TabIndex = 11;
			this.hintbox.TabStop = false;
			this.hintbox.Text = "Password Hints";
			// 
			// hints_label
			// 
			this.hints_label.Location = new System.Drawing.Point(8, 16);
			this.hints_label.Name = "hints_label";
			this.hints_label.Size = new System.Drawing.Size(328, 48);
			this.hints_label.TabIndex = 0;
			this.hints_label.Text = "-Do not use any dictionary words or proper names, as they are often the first thi" +
				"ngs tried by attackers.";
			// 
			// hint02
			// 
			this.hint02.Location = new System.Drawing.Point(8, 48);
			this.hint02.Name = "hint02";
			this.hint02.Size = new System.Drawing.Size(320, 32);
			this.hint02.TabIndex = 1;
			this.hint02.Text = "-Do not use readilly available personal information as a password as it is often " +
				"easy to guess.";
			// 
			// hint003
			// 
			this.hint003.Location = new System.Drawing.Point(8, 80);
			this.hint003.Name = "hint003";
			this.hint003.Size = new System.Drawing.Size(328, 32);
			this.hint003.TabIndex = 2;
			this.hint003.Text = "-Use a password of at least eight characters, and use a mixture of letters (in bo" +
				"th cases), numbers and symbols.";
			// 
			// getusername
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "getusername";
			this.border.ResumeLayout(false);
			this.hintbox.ResumeLayout(false);

		}
		
		private void nextbutton_Click(object sender, System.EventArgs e) {
			
			// Stays true unless a check below fails, and no check stops the others from running,
			// so an empty name also reaches the File.Exists test.
			bool valid = true;
			
			// Slashes and line breaks are refused because the name becomes part of a file name and
			// a line-based record.
			if(username.Text.IndexOf("/")!=-1 || username.Text.IndexOf("\\")!=-1 || username.Text.IndexOf("\n")!=-1 || username.Text.IndexOf("\r")!=-1) {
				System.Windows.Forms.MessageBox.Show("The username contains invalid characters.  You may not use the slash characters ('/' & '\\') or any newline characters", "Error in Username");
				valid = false;
			}
			
			// An empty name would be stored as ".usr", a user with no name.
			if(username.Text.Length==0) {
				System.Windows.Forms.MessageBox.Show("The username cannot be empty.", "Error in Username");
				valid = false;
			}
			
			// An existing "<name>.usr" file in the working directory counts as a taken name. Each
			// failed check shows its own message, so one click can raise several.
			if(File.Exists(username.Text+".usr")) {
				System.Windows.Forms.MessageBox.Show("The username "+username.Text+" already exists on this system.", "Error in Username");
				valid = false;
			}
			
			// Only line breaks are refused in the password; empty and short passwords still pass.
			if(password.Text.IndexOf("\n")!=-1 || password.Text.IndexOf("\r")!=-1) {
				System.Windows.Forms.MessageBox.Show("The password contains newline characters.", "Error in Password");
				valid = false;
			}
			
			// On failure the page stays visible so the user can correct the entries.
			if(valid)
				Hide();
		}
	}
}
