/*
 * A wizard page that builds a home directory path from static text and placeholder tokens such as
 * %user%, %host% or %datetree%. Each Add click appends one token or one piece of static text to
 * homestring, followed by the separator given at construction. Back and Clear edit the same text
 * box. Callers preset the path with setpath and read it with getpath. Hovering a control puts a
 * description of that variable in the help label, and hovering the general controls puts back the
 * saved page help. add_Click and back_Click share the separator, and back_Click relies on each
 * level that add_Click appends ending with it.
 */
namespace ftps_setup
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class buildpath : user_template
	{
		/// <summary>
		/// Set once in the constructor, then used by add_Click to end each entry and by back_Click
		/// to find where levels end.
		/// </summary>
		private string seperator;
		private String help_string;

		private System.Windows.Forms.Label homedir_label;
		/// <summary>
		/// Holds the path being built and is the only state Add, Back and Clear change. ReadOnly
		/// stops typing but not these handlers.
		/// </summary>
		private System.Windows.Forms.TextBox homestring;
		private System.Windows.Forms.GroupBox autogroup;
		private System.Windows.Forms.RadioButton staticbutton;
		private System.Windows.Forms.TextBox static_string;
		private System.Windows.Forms.RadioButton ipaddress;
		private System.Windows.Forms.RadioButton host;
		private System.Windows.Forms.RadioButton user;
		private System.Windows.Forms.RadioButton prefix;
		private System.Windows.Forms.RadioButton date;
		/// <summary>
		/// These date format buttons sit in their own container, so they are exclusive only among
		/// themselves and are not cleared when another outer variable is picked.
		/// </summary>
		private System.Windows.Forms.Panel datepanel;
		private System.Windows.Forms.RadioButton writendate;
		private System.Windows.Forms.RadioButton numdate;
		private System.Windows.Forms.RadioButton rnumdate;
		private System.Windows.Forms.RadioButton treedate;
		private System.Windows.Forms.RadioButton longtreedate;
		private System.Windows.Forms.Button add;
		private System.Windows.Forms.Button clear;
		private System.Windows.Forms.Button back;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// An empty help or title keeps the built-in text. An empty separator hides Prefix, and
		/// back_Click then steps back one character at a time.
		/// </summary>
		public buildpath(string title, string help, bool ReadOnly, string sep)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			String base_help="Build a home directory tree using the displayed variables.  To add a directory ";
			base_help+="select the variable (or static field) and click the \'Add\' button.  To step back one ";
			base_help+="level, press the \'Back\' button and to start over hit \'Clear\'.";
			if(help!="")
				base_help=help;
			this.sethelplabel(base_help );

			// Kept so that hovering the general controls can restore this text after a variable's
			// hover text replaced it.
			help_string=base_help;

			if(title!="")
				this.homedir_label.Text=title;

			this.homestring.ReadOnly=ReadOnly;
			seperator=sep;
			if(seperator=="") {
				prefix.Visible=false;
			}
		}
		/// <summary>
		/// The default page is read-only and uses "/" as the separator.
		/// </summary>
		public buildpath():this("","", true,"/")
		{
		}
		/// <summary>
		/// Callers read the result here after the Next button hides the page.
		/// </summary>
		public string getpath() {
			return(homestring.Text);
		}
		/// <summary>
		/// Back works on whatever text is set here. A value that does not end with the separator
		/// loses two segments on Back: "x/y/z" becomes "x/", and "a/b" becomes empty.
		/// </summary>
		public void setpath(string pth) {
			homestring.Text=pth;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.homedir_label = new System.Windows.Forms.Label();
			this.homestring = new System.Windows.Forms.TextBox();
			this.autogroup = new System.Windows.Forms.GroupBox();
			this.datepanel = new System.Windows.Forms.Panel();
			this.longtreedate = new System.Windows.Forms.RadioButton();
			this.treedate = new System.Windows.Forms.RadioButton();
			this.rnumdate = new System.Windows.Forms.RadioButton();
			this.numdate = new System.Windows.Forms.RadioButton();
			this.writendate = new System.Windows.Forms.RadioButton();
			this.date = new System.Windows.Forms.RadioButton();
			this.prefix = new System.Windows.Forms.RadioButton();
			this.user = new System.Windows.Forms.RadioButton();
			this.host = new System.Windows.Forms.RadioButton();
			this.ipaddress = new System.Windows.Forms.RadioButton();
			this.static_string = new System.Windows.Forms.TextBox();
			this.staticbutton = new System.Windows.Forms.RadioButton();
			this.add = new System.Windows.Forms.Button();
			this.clear = new System.Windows.Forms.Button();
			this.back = new System.Windows.Forms.Button();
			this.border.SuspendLayout();
			this.autogroup.SuspendLayout();
			this.datepanel.SuspendLayout();
			// 
			// border
			// 
			this.border.Controls.Add(this.back);
			this.border.Controls.Add(this.clear);
			this.border.Controls.Add(this.autogroup);
			this.border.Controls.Add(this.homestring);
			this.border.Controls.Add(this.homedir_label);
			this.border.Controls.Add(this.add);
			this.border.Name = "border";
			this.border.Controls.SetChildIndex(this.add, 0);
			this.border.Controls.SetChildIndex(this.homedir_label, 0);
			this.border.Controls.SetChildIndex(this.homestring, 0);
			this.border.Controls.SetChildIndex(this.autogroup, 0);
			this.border.Controls.SetChildIndex(this.clear, 0);
			this.border.Controls.SetChildIndex(this.nextbutton, 0);
			this.border.Controls.SetChildIndex(this.cancelbutton, 0);
			this.border.Controls.SetChildIndex(this.back, 0);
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
			// homedir_label
			// 
			this.homedir_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.homedir_label.Location = new System.Drawing.Point(248, 56);
			this.homedir_label.Name = "homedir_label";
			this.homedir_label.Size = new System.Drawing.Size(136, 23);
			this.homedir_label.TabIndex = 6;
			this.homedir_label.Text = "Home Directory String:";
			this.homedir_label.MouseHover += new System.EventHandler(this.add_MouseHover);
			// 
			// homestring
			// 
			this.homestring.Location = new System.Drawing.Point(248, 72);
			this.homestring.Name = "homestring";
			this.homestring.ReadOnly = true;
			this.homestring.Size = new System.Drawing.Size(336, 20);
			this.homestring.TabIndex = 7;
			this.homestring.Text = "";
			this.homestring.MouseHover += new System.EventHandler(this.add_MouseHover);
			// 
			// autogroup
			// 
			this.autogroup.Controls.Add(this.datepanel);
			this.autogroup.Controls.Add(this.date);
			this.autogroup.Controls.Add(this.prefix);
			this.autogroup.Controls.Add(this.user);
			this.autogroup.Controls.Add(this.host);
			this.autogroup.Controls.Add(this.ipaddress);
			this.autogroup.Controls.Add(this.static_string);
			this.autogroup.Controls.Add(this.staticbutton);
			this.autogroup.Location = new System.Drawing.Point(248, 136);
			this.autogroup.Name = "autogroup";
			this.autogroup.Size = new System.Drawing.Size(336, 216);
			this.autogroup.TabIndex = 8;
			this.autogroup.TabStop = false;
			this.autogroup.Text = "Variables";
			// 
			// datepanel
			// 
			this.datepanel.Controls.Add(this.longtreedate);
			this.datepanel.Controls.Add(this.treedate);
			this.datepanel.Controls.Add(this.rnumdate);
			this.datepanel.Controls.Add(this.numdate);
			this.datepanel.Controls.Add(this.writendate);
			this.datepanel.Enabled = false;
			this.datepanel.Location = new System.Drawing.Point(24, 120);
			this.datepanel.Name = "datepanel";
			this.datepanel.Size = new System.Drawing.Size(168, 88);
			this.datepanel.TabIndex = 7;
			// 
			// longtreedate
			// 
			this.longtreedate.Location = new System.Drawing.Point(8, 64);
			this.longtreedate.Name = "longtreedate";
			this.longtreedate.Size = new System.Drawing.Size(152, 24);
			this.longtreedate.TabIndex = 4;
			this.longtreedate.Text = "Date Tree (Writen Month)";
			this.longtreedate.MouseHover += new System.EventHandler(this.longtreedate_MouseHover);
			// 
			// treedate
			// 
			this.treedate.Location = new System.Drawing.Point(8, 48);
			this.treedate.Name = "treedate";
			this.treedate.Size = new System.Drawing.Size(144, 24);
			this.treedate.TabIndex = 3;
			this.treedate.Text = "Date Tree (Numeric)";
			this.treedate.MouseHover += new System.EventHandler(this.treedate_MouseHover);
			// 
			// rnumdate
			// 
			this.rnumdate.Location = new System.Drawing.Point(8, 32);
			this.rnumdate.Name = "rnumdate";
			this.rnumdate.Size = new System.Drawing.Size(144, 24);
			this.rnumdate.TabIndex = 2;
			this.rnumdate.Text = "Reverse Numeric Date";
			this.rnumdate.MouseHover += new System.EventHandler(this.rnumdate_MouseHover);
			// 
			// numdate
			// 
			this.numdate.Location = new System.Drawing.Point(8, 16);
			this.numdate.Name = "numdate";
			this.numdate.TabIndex = 1;
			this.numdate.Text = "Numerical Date";
			this.numdate.MouseHover += new System.EventHandler(this.numdate_MouseHover);
			// 
			// writendate
			// 
			this.writendate.Location = new System.Drawing.Point(8, 0);
			this.writendate.Name = "writendate";
			this.writendate.TabIndex = 0;
			this.writendate.Text = "Writen Date";
			this.writendate.MouseHover += new System.EventHandler(this.writendate_MouseHover);
			// 
			// date
			// 
			this.date.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.date.Location = new System.Drawing.Point(16, 96);
			this.date.Name = "date";
			this.date.TabIndex = 6;
			this.date.Text = "Date";
			this.date.CheckedChanged += new System.EventHandler(this.date_CheckedChanged);
			// 
			// prefix
			// 
			this.prefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.prefix.Location = new System.Drawing.Point(136, 72);
			this.prefix.Name = "prefix";
			this.prefix.TabIndex = 5;
			this.prefix.Text = "Prefix";
			this.prefix.CheckedChanged += new System.EventHandler(this.prefix_CheckedChanged);
			// 
			// user
			// 
			this.user.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.user.Location = new System.Drawing.Point(136, 48);
			this.user.Name = "user";
			this.user.TabIndex = 4;
			this.user.Text = "Username";
			this.user.MouseHover += new System.EventHandler(this.user_MouseHover);
			// 
			// host
			// 
			this.host.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.host.Location = new System.Drawing.Point(16, 72);
			this.host.Name = "host";
			this.host.TabIndex = 3;
			this.host.Text = "Hostname";
			this.host.MouseHover += new System.EventHandler(this.host_MouseHover);
			// 
			// ipaddress
			// 
			this.ipaddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ipaddress.Location = new System.Drawing.Point(16, 48);
			this.ipaddress.Name = "ipaddress";
			this.ipaddress.TabIndex = 2;
			this.ipaddress.Text = "IP Address";
			this.ipaddress.MouseHover += new System.EventHandler(this.ipaddress_MouseHover);
			// 
			// static_string
			// 
			this.static_string.Location = new System.Drawing.Point(104, 24);
			this.static_string.Name = "static_string";
			this.static_string.Size = new System.Drawing.Size(224, 20);
			this.static_string.TabIndex = 1;
			this.static_string.Text = "";
			this.static_string.MouseHover += new System.EventHandler(this.staticbutton_MouseHover);
			// 
			// staticbutton
			// 
			this.staticbutton.Checked = true;
			this.staticbutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.staticbutton.Location = new System.Drawing.Point(16, 24);
			this.staticbutton.Name = "staticbutton";
			this.staticbutton.Size = new System.Drawing.Size(88, 24);
			this.staticbutton.TabIndex = 0;
			this.staticbutton.TabStop = true;
			this.staticbutton.Text = "Static Entry";
			this.staticbutton.MouseHover += new System.EventHandler(this.staticbutton_MouseHover);
			this.staticbutton.CheckedChanged += new System.EventHandler(this.staticbutton_CheckedChanged);
			// 
			// add
			// 
			this.add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.add.Location = new System.Drawing.Point(248, 104);
			this.add.Name = "add";
			this.add.Size = new System.Drawing.Size(88, 24);
			this.add.TabIndex = 8;
			this.add.Text = "&Add";
			this.add.Click += new System.EventHandler(this.add_Click);
			this.add.MouseHover += new System.EventHandler(this.add_MouseHover);
			// 
			// clear
			// 
			this.clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.clear.Location = new System.Drawing.Point(496, 104);
			this.clear.Name = "clear";
			this.clear.Size = new System.Drawing.Size(88, 24);
			this.clear.TabIndex = 9;
			this.clear.Text = "&Clear";
			this.clear.Click += new System.EventHandler(this.clear_Click);
			this.clear.MouseHover += new System.EventHandler(this.add_MouseHover);
			// 
			// back
			// 
			this.back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.back.Location = new System.Drawing.Point(376, 104);
			this.back.Name = "back";
			this.back.Size = new System.Drawing.Size(88, 24);
			this.back.TabIndex = 10;
			this.back.Text = "&Back";
			this.back.Click += new System.EventHandler(this.back_Click);
			this.back.MouseHover += new System.EventHandler(this.add_MouseHover);
			// 
			// buildpath
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "buildpath";
			this.border.ResumeLayout(false);
			this.autogroup.ResumeLayout(false);
			this.datepanel.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The static text box is editable only while Static Entry is the chosen variable.
		/// </summary>
		private void staticbutton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(staticbutton.Checked)	
				static_string.Enabled=true;
			
			else 
				static_string.Enabled=false;
		}

		/// <summary>
		/// The date formats can be picked only while Date is checked, which keeps add_Click's
		/// nested choice reachable.
		/// </summary>
		private void date_CheckedChanged(object sender, System.EventArgs e)
		{
			if(date.Checked)
				datepanel.Enabled=true;
			else
				datepanel.Enabled=false;
		}

		/// <summary>
		/// Each entry is followed by the separator so that back_Click can find the level
		/// boundaries. An empty static text still appends a bare separator. If Date is checked with
		/// no format chosen, add stays empty and the path is unchanged.
		/// </summary>
		private void add_Click(object sender, System.EventArgs e) {
			// Starts empty so that a Date choice with no format appends nothing.
			string add="";
			if(staticbutton.Checked) {
				// Static text is appended as typed. Text that contains the separator makes several
				// levels, so "a/b" added gives "a/b/", and Back then leaves "a/".
				add=static_string.Text + seperator;
			}
			else if(ipaddress.Checked) {
				// Tokens are stored as literal text; nothing on this page expands them.
				add="%ipaddress%" + seperator;
			}
			else if(host.Checked) {
				add="%host%" + seperator;
			}
			else if(user.Checked) {
				add="%user%" + seperator;
			}
			else if(prefix.Checked) {
				add="%prefix%" + seperator;
			}
			else if(date.Checked) {
				// Only one of these can be checked, since they share datepanel. The checks run in
				// order, so the first checked format wins.
				if(writendate.Checked) {
					add="%date%" + seperator;
				}
				else if(numdate.Checked) {
					add="%daten%" + seperator;
				}
				else if(rnumdate.Checked) {
					add="%datern%" + seperator;
				}
				else if(treedate.Checked) {
					add="%datetree%" + seperator;
				}
				else if(longtreedate.Checked) {
					add="%datetreelong%" + seperator;
				}
			}
			homestring.Text+=add;
		}

		/// <summary>
		/// Every entry that add_Click appends ends with the separator, so stepping back removes the
		/// last whole level. With an empty separator there are no level boundaries and only one
		/// character is removed.
		/// </summary>
		private void back_Click(object sender, System.EventArgs e) {
			if(seperator!="") {
				// Text with no separator at all is a single unfinished entry and is cleared whole.
				if(homestring.Text.IndexOf(seperator)!=-1) {
					string tempstring;
					// Drop the trailing separator first, so that LastIndexOf then finds the end of
					// the level before it. For example, "a/b/" becomes "a/b", and cutting after
					// index 1 leaves "a/".
					tempstring=homestring.Text.Substring(0,homestring.Text.LastIndexOf(seperator));
					// A single level such as "a/" becomes "a" after the first cut, has no
					// separator left, and is cleared.
					if(tempstring.IndexOf(seperator)!=-1) {
						tempstring=tempstring.Substring(0,tempstring.LastIndexOf(seperator)+1);
						homestring.Text=tempstring;
					}
					else {
						homestring.Text="";
					}
				}
				else {
					homestring.Text="";
				}
			}
			else {
				// The length check leaves an empty path as it is instead of calling Substring with
				// a negative length.
				if(homestring.Text.Length>0)
					homestring.Text=homestring.Text.Substring(0,homestring.Text.Length-1);
			}
		}

		/// <summary>
		/// Only the path text is emptied. The chosen variable, static text and date format stay as
		/// they were.
		/// </summary>
		private void clear_Click(object sender, System.EventArgs e) {
			homestring.Text="";
		}

		/// <summary>
		/// The page is hidden rather than closed, so homestring stays readable through getpath.
		/// </summary>
		private void nextbutton_Click(object sender, System.EventArgs e) {
			this.Hide();
		}

		/// <summary>
		/// Shared by the label, the path box and the Add, Back and Clear buttons so that they all
		/// restore the help text saved by the constructor.
		/// </summary>
		private void add_MouseHover(object sender, System.EventArgs e)
		{
			this.sethelplabel(this.help_string);
		}

		private void staticbutton_MouseHover(object sender, System.EventArgs e)
		{
			this.sethelplabel("Enter the contents of the textbox to the right to the entry.");
		}

		private void ipaddress_MouseHover(object sender, System.EventArgs e)
		{
			this.sethelplabel("The IP Address of the remote client.");
		}

		private void host_MouseHover(object sender, System.EventArgs e)
		{
			this.sethelplabel("The hostname of the remote client.");
		}

		private void user_MouseHover(object sender, System.EventArgs e)
		{
			this.sethelplabel("The username that the client used to log in.");
		}

		/// <summary>
		/// This help is shown when the check state changes, not on hover as for the other
		/// variables.
		/// </summary>
		private void prefix_CheckedChanged(object sender, System.EventArgs e)
		{
			this.sethelplabel("The currently active prefix value.");
		}

		private void writendate_MouseHover(object sender, System.EventArgs e)
		{
			// ToLongDateString follows the current culture. Any "/" in its output is shown as "-".
			this.sethelplabel("The date in a writen format \n(eg. " + System.DateTime.Now.ToLongDateString().Replace("/","-") + ")");
		}

		private void numdate_MouseHover(object sender, System.EventArgs e)
		{
			// The example uses the current culture's short date pattern, so its order and
			// separator vary by machine.
			this.sethelplabel("The date in numeric format \n(eg. " + System.DateTime.Now.ToShortDateString() + ")");
		}

		private void rnumdate_MouseHover(object sender, System.EventArgs e)
		{
			// Month and day are not zero-padded in this example.
			this.sethelplabel("The date in reverse numeric format \n(eg. " + System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString() +")");
		}

		private void treedate_MouseHover(object sender, System.EventArgs e)
		{
			string help="Automatically builds a directory tree based on the date.  It creates three ";
			help+="levels of directories, one each for the year, month and day.  This allows for a ";
			help+="hierarchical directory tree sorting files based on each component of the date.";
			// The example always uses "/" between its parts, whatever separator this page was
			// built with, and month and day are not zero-padded.
			this.sethelplabel(help + "\n(eg. " + System.DateTime.Now.Year.ToString() + "/" + System.DateTime.Now.Month.ToString() + "/" + System.DateTime.Now.Day.ToString() + "/)");
		}

		private void longtreedate_MouseHover(object sender, System.EventArgs e)
		{
			string help="Automatically builds a directory tree based on the date.  It creates three ";
			help+="levels of directories, one each for the year, month and day.  This allows for a ";
			help+="hierarchical directory tree sorting files based on each component of the date.  ";
			help+="Provides the month field in writen notation.";
			// In this custom format "/" stands for the culture's date separator and MMM for the
			// abbreviated month name. The day is zero-padded, unlike in the numeric tree example.
			this.sethelplabel(help + "\n(eg. " + System.DateTime.Now.ToString("yyyy/MMM/dd") + "/)");
		}
	}
}
