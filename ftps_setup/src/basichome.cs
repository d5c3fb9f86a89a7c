/*
 * Wizard page that asks where a user's home directory lives: a static path, the server root, or
 * automatic generation. The base form's constructor runs first and blanks the help sidebar, then
 * this constructor fills it in. Clicking Next records the choice in homepath and hides the page,
 * and the caller reads it back through getpath.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ftps_setup
{
	public class basichome : user_template
	{
		private string homepath;
		private System.Windows.Forms.Label homedir_label;
		private System.Windows.Forms.TextBox homedir;
		private System.Windows.Forms.RadioButton manual;
		private System.Windows.Forms.RadioButton dynamic;
		private System.Windows.Forms.Label auto_label;
		private System.Windows.Forms.RadioButton root;
		private System.Windows.Forms.Label root_label;
		private System.Windows.Forms.Label static_label;
		private System.Windows.Forms.Label header_label;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public basichome()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			string template="The home directory is the root path that this user will start in when ";
			template+="initially logging in.  The user will not be able to escape to a directory at ";
			template+="a higher level than this one.\n\n";
			template+="There are a number of methods that this can be done, from a simple static path ";
			template+="to a variable-build dynamic path.  The options to the right offer the ability ";
			template+="to interactively build that path.";
			sethelplabel(template);
			// Null means no path has been chosen, and it stays null after Next when the automatic
			// option is selected.
			homepath=null;
		}
		public string getpath()
		{
			return homepath;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.homedir_label = new System.Windows.Forms.Label();
			this.homedir = new System.Windows.Forms.TextBox();
			this.manual = new System.Windows.Forms.RadioButton();
			this.dynamic = new System.Windows.Forms.RadioButton();
			this.auto_label = new System.Windows.Forms.Label();
			this.root = new System.Windows.Forms.RadioButton();
			this.root_label = new System.Windows.Forms.Label();
			this.static_label = new System.Windows.Forms.Label();
			this.header_label = new System.Windows.Forms.Label();
			this.border.SuspendLayout();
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
			this.border.Controls.Add(this.header_label);
			this.border.Controls.Add(this.static_label);
			this.border.Controls.Add(this.root_label);
			this.border.Controls.Add(this.root);
			this.border.Controls.Add(this.auto_label);
			this.border.Controls.Add(this.dynamic);
			this.border.Controls.Add(this.manual);
			this.border.Controls.Add(this.homedir);
			this.border.Controls.Add(this.homedir_label);
			this.border.Name = "border";
			this.border.Controls.SetChildIndex(this.homedir_label, 0);
			this.border.Controls.SetChildIndex(this.homedir, 0);
			this.border.Controls.SetChildIndex(this.manual, 0);
			this.border.Controls.SetChildIndex(this.dynamic, 0);
			this.border.Controls.SetChildIndex(this.auto_label, 0);
			this.border.Controls.SetChildIndex(this.root, 0);
			this.border.Controls.SetChildIndex(this.root_label, 0);
			this.border.Controls.SetChildIndex(this.static_label, 0);
			this.border.Controls.SetChildIndex(this.header_label, 0);
			this.border.Controls.SetChildIndex(this.nextbutton, 0);
			this.border.Controls.SetChildIndex(this.cancelbutton, 0);
			// 
			// homedir_label
			// 
			this.homedir_label.Location = new System.Drawing.Point(280, 104);
			this.homedir_label.Name = "homedir_label";
			this.homedir_label.Size = new System.Drawing.Size(88, 23);
			this.homedir_label.TabIndex = 6;
			this.homedir_label.Text = "Home Directory:";
			this.homedir_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// homedir
			// 
			this.homedir.Location = new System.Drawing.Point(368, 104);
			this.homedir.Name = "homedir";
			this.homedir.Size = new System.Drawing.Size(216, 20);
			this.homedir.TabIndex = 7;
			this.homedir.Text = "%user%/";
			// 
			// manual
			// 
			this.manual.Checked = true;
			this.manual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.manual.Location = new System.Drawing.Point(248, 80);
			this.manual.Name = "manual";
			this.manual.Size = new System.Drawing.Size(168, 24);
			this.manual.TabIndex = 8;
			this.manual.TabStop = true;
			this.manual.Text = "Use static home directory";
			this.manual.CheckedChanged += new System.EventHandler(this.manual_CheckedChanged);
			// 
			// dynamic
			// 
			this.dynamic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dynamic.Location = new System.Drawing.Point(248, 280);
			this.dynamic.Name = "dynamic";
			this.dynamic.Size = new System.Drawing.Size(192, 24);
			this.dynamic.TabIndex = 9;
			this.dynamic.Text = "Automatic directory generation";
			// 
			// auto_label
			// 
			this.auto_label.Location = new System.Drawing.Point(280, 304);
			this.auto_label.Name = "auto_label";
			this.auto_label.Size = new System.Drawing.Size(304, 56);
			this.auto_label.TabIndex = 10;
			this.auto_label.Text = "When selected, the server will automatically build directory trees based on a num" +
				"ber of variables.  Upon clicking next, you will be prompted with a wizard to cu" +
				"stomize the method that this will be done.";
			// 
			// root
			// 
			this.root.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.root.Location = new System.Drawing.Point(248, 200);
			this.root.Name = "root";
			this.root.Size = new System.Drawing.Size(168, 24);
			this.root.TabIndex = 11;
			this.root.Text = "Store files in root directory";
			// 
			// root_label
			// 
			this.root_label.Location = new System.Drawing.Point(280, 224);
			this.root_label.Name = "root_label";
			this.root_label.Size = new System.Drawing.Size(304, 56);
			this.root_label.TabIndex = 12;
			this.root_label.Text = "If checked, uploaded files will start from the directly in the server\'s root direc" +
				"tory.  This is useful when there is only a small number of users and a simpler d" +
				"irectory tree is desired.";
			// 
			// static_label
			// 
			this.static_label.Location = new System.Drawing.Point(280, 136);
			this.static_label.Name = "static_label";
			this.static_label.Size = new System.Drawing.Size(280, 56);
			this.static_label.TabIndex = 13;
			this.static_label.Text = "When selected the home directory will be stored as specified in this field.  If a" +
				" relative path is specified, it will be made relative to the server\'s specified" +
				" root path.  If absolute, it will be stored seperately of the main root.";
			// 
			// header_label
			// 
			this.header_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic) | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.header_label.Location = new System.Drawing.Point(240, 56);
			this.header_label.Name = "header_label";
			this.header_label.Size = new System.Drawing.Size(200, 23);
			this.header_label.TabIndex = 14;
			this.header_label.Text = "Path to User\'s Home Directory";
			// 
			// basichome
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "basichome";
			this.border.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Greys out the path box whenever another option is chosen, since its text is read only
		/// when the static option is checked.
		/// </summary>
		private void manual_CheckedChanged(object sender, System.EventArgs e)
		{
			if(manual.Checked==false)
			{
				homedir.Enabled=false;
			}
			else
			{
				homedir.Enabled=true;
			}
		}

		private void nextbutton_Click(object sender, System.EventArgs e)
		{
			if(manual.Checked==true)
			{
				homepath=homedir.Text;
			}
			else if(root.Checked==true)
			{
				// An empty string, not null, lets a caller tell the root choice apart from
				// automatic generation, which leaves homepath untouched.
				homepath="";
			}
			// Hides rather than closes, so the form and its homepath stay available to getpath.
			this.Hide();
			return;
		}
	}
}
