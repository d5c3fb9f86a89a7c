/*
 * Shows three per-user server options as checkboxes with explanatory labels, and copies their
 * states into the public bool fields when Next is clicked, then hides the page. Callers read
 * overwrite_en, createpath_en and log_en after the page is hidden. Path creation starts checked
 * and the other two start unchecked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ftps_setup {
  //option template.  This template allows the user to control the basic parameters of the server itself.

  public class options : user_template {
    //options
    public bool overwrite_en;
    public bool createpath_en;
    public bool log_en;

    //the controls
    private System.Windows.Forms.CheckBox overwrite; //overwrite en
    private System.Windows.Forms.Label overwrite_label; //overwrite_label
    private System.Windows.Forms.CheckBox createpath; //createpath_en
    private System.Windows.Forms.Label createpath_label; //createpath_label
    private System.Windows.Forms.CheckBox log; //log_en
    private System.Windows.Forms.Label log_label; //log_label

    private System.ComponentModel.IContainer components = null; //clean up
  
    public options() {
      InitializeComponent();
      string helpmessage = "These basic options allow the user to control some basic parameters of the ";
      helpmessage += "behaviour of the server with this user.  All of these options are documented bellow ";
      helpmessage += "their checkboxes in detail.";
      sethelplabel(helpmessage);
    }

    //clean up any resources being used
    protected override void Dispose(bool disposing) {
      if(disposing) {
	if(components != null) {
	  components.Dispose();
	}
      }
      base.Dispose(disposing);
    }
    //construct the form
    private void InitializeComponent() {
      this.overwrite = new System.Windows.Forms.CheckBox();
      this.overwrite_label = new System.Windows.Forms.Label();
      this.createpath = new System.Windows.Forms.CheckBox();
      this.createpath_label = new System.Windows.Forms.Label();
      this.log = new System.Windows.Forms.CheckBox();
      this.log_label = new System.Windows.Forms.Label();
      this.border.SuspendLayout();
      //
      //nextbutton
      //
      this.nextbutton.Name = "nextbutton";
      this.nextbutton.Click += new System.EventHandler(this.nextbutton_Click);
      //
      //cancelbutton
      //
      this.cancelbutton.Name = "cancelbutton";
      //
      //border
      //
      this.border.Controls.Add(this.log_label);
      this.border.Controls.Add(this.log);
      this.border.Controls.Add(this.createpath_label);
      this.border.Controls.Add(this.createpath);
      this.border.Controls.Add(this.overwrite_label);
      this.border.Controls.Add(this.overwrite);
      this.border.Name = "border";
      this.border.Controls.SetChildIndex(this.overwrite, 0);
      this.border.Controls.SetChildIndex(this.overwrite_label, 0);
      this.border.Controls.SetChildIndex(this.createpath, 0);
      this.border.Controls.SetChildIndex(this.createpath_label, 0);
      this.border.Controls.SetChildIndex(this.log, 0);
      this.border.Controls.SetChildIndex(this.log_label, 0);
      this.border.Controls.SetChildIndex(this.nextbutton, 0);
      this.border.Controls.SetChildIndex(this.cancelbutton, 0);
      //
      //overwrite
      //
      this.overwrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold,
						     System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.overwrite.Location = new System.Drawing.Point(248, 48);
      this.overwrite.Name = "overwrite";
      this.overwrite.Size = new System.Drawing.Size(176, 24);
      this.overwrite.TabIndex = 6;
      this.overwrite.Text = "Allow Files to be Overwriten";
      //
      //overwrite_label
      //
      this.overwrite_label.Location = new System.Drawing.Point(272, 72);
      this.overwrite_label.Name = "overwrite_label";
      this.overwrite_label.Size = new System.Drawing.Size(304, 72);
      this.overwrite_label.TabIndex = 7;
      this.overwrite_label.Text = "Disable the automatic overwriting protection feature.  When this is unchecked, the ";
      this.overwrite_label.Text += "server will automatically rename files that share the same filename but have different ";
      this.overwrite_label.Text += "contents.  Retransmission attempts will be detected and allowed to overwrite older ";
      this.overwrite_label.Text += "files in either mode.";
      //
      //createpath
      //
      this.createpath.Checked = true;
      this.createpath.CheckState = System.Windows.Forms.CheckState.Checked;
      this.createpath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold,
						     System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.createpath.Location = new System.Drawing.Point(248, 160);
      this.createpath.Name = "createpath";
      this.createpath.Size = new System.Drawing.Size(176, 24);
      this.createpath.TabIndex = 8;
      this.createpath.Text = "Automatically Create Paths";
      //
      //createpath_label
      //
      this.createpath_label.Location = new System.Drawing.Point(272, 184);
      this.createpath_label.Name = "createpath_label";
      this.createpath_label.Size = new System.Drawing.Size(304, 64);
      this.createpath_label.TabIndex = 9;
      this.createpath_label.Text = "When checked, the server will create any path that the user requests.  As such, ";
      this.createpath_label.Text += "clients can select a home path without the need to create directories.  If any ";
      this.createpath_label.Text += "variables are used in the home and root parameters, it is strongly recomended ";
      this.createpath_label.Text += "that this option remain enabled.";
      //
      //log
      //
      this.log.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold,
					      System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.log.Location = new System.Drawing.Point(248, 272);
      this.log.Name = "log";
      this.log.Size = new System.Drawing.Size(160, 24);
      this.log.TabIndex = 10;
      this.log.Text = "Log Commands";
      //
      //log_label
      //
      this.log_label.Location = new System.Drawing.Point(272, 296);
      this.log_label.Name = "log_label";
      this.log_label.Size = new System.Drawing.Size(312, 56);
      this.log_label.TabIndex = 11;
      this.log_label.Text = "When checked a log will be kept of the activities of this user.  This ";
      this.log_label.Text += "log records not only login times, but the entire transcript of every";
      this.log_label.Text += " session.  Note that there is no limit to log ";
      this.log_label.Text += "size, so it is recomended that administrators cull the files periodically.";
      //
      //user_template
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(600, 400);
      this.Name = "options";
      this.border.ResumeLayout(false);

    }

    //when the next button is pressed, collect the data from the form and return it
    private void nextbutton_Click(object sender, System.EventArgs e) {
      // Within this class the fields are written only here, so if the page closes any other way
      // they keep their default of false, even createpath_en, whose box starts checked.
      overwrite_en = overwrite.Checked;
      createpath_en = createpath.Checked;
      log_en = log.Checked;
      // Hiding rather than closing leaves the form and its fields in place for the caller to read.
      this.Hide();
    }
  }
}
