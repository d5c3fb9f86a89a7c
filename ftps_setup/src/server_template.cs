/*
 * A borderless, always-on-top form edits the server settings kept as key=value lines in setup.cfg
 * in the working folder. The constructor loads the file into the controls, apply_Click writes the
 * controls back and hides the form, and cancel_Click only hides it. The threshold box is enabled
 * only while "Compare First" is selected. Its TextChanged handler keeps thresh_lastvalid as the
 * last integer typed and restores that value when the text fails to parse.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ftps_setup {
  //template for the server parameters
  public class server_template : System.Windows.Forms.Form {
    /// <summary>
    /// Holds the last threshold text that parsed as an integer, starting at 0, so invalid input can
    /// be rolled back.
    /// </summary>
    private int thresh_lastvalid;
 
    private System.Windows.Forms.Panel border;
    private System.Windows.Forms.PictureBox header;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox root;
    private System.Windows.Forms.Label rootlabel;
    private System.Windows.Forms.Label threshold_label;
    private System.Windows.Forms.RadioButton fullfile;
    private System.Windows.Forms.RadioButton first;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label rootpathlabel;
    private System.Windows.Forms.Label startserver_label;
    private System.Windows.Forms.Label equiv_label;
    private System.Windows.Forms.Button apply;
    private System.Windows.Forms.Button cancel;
    private System.Windows.Forms.Label help;
    private System.Windows.Forms.CheckBox autostart;
    private System.Windows.Forms.TextBox threshold;
    private System.ComponentModel.Container components = null;

    public server_template() {
      InitializeComponent();
      thresh_lastvalid = 0;

      /*if no config file, don't fill in fields*/
      try {
	string curline;
	// Only keys present in the file change the defaults; a missing or unreadable file leaves root
	// "/", autostart on and full-file comparison.
	StreamReader setupcfg = new StreamReader("setup.cfg");
	// Lines that match none of the prefixes are ignored, and a key that repeats takes its last
	// value.
	while((curline = setupcfg.ReadLine()) != null) {
	  if(curline.StartsWith("root=")) {
	    // Substring(5) drops "root=" and keeps the rest exactly as written, spaces included.
	    root.Text = curline.Substring(5);
	  } else if(curline.StartsWith("autostart=0")) {
	    autostart.Checked = false;
	  } else if(curline.StartsWith("equivthresh=")) {
	    // 12 is the length of "equivthresh=".
	    string thstr = curline.Substring(12);
	    // A threshold of "0" means compare the whole file; any other value, e.g. "4096", selects
	    // partial comparison and fills the box.
	    if(thstr == "0") {
	      fullfile.Checked = true;
	    } else {
	      // Both radio buttons share the border panel, so checking this one unchecks fullfile and
	      // fires first_CheckedChanged, which enables the threshold box.
	      first.Checked = true;
	      // Setting Text here fires threshold_TextChanged, so a non-numeric value in the file
	      // raises the invalid-threshold message while loading.
	      threshold.Text = thstr;
	    }
	  }
	}
	setupcfg.Close();
      } catch(Exception) {
	//nothing
      }
    }
    
    //clean up any resources being used
    protected override void Dispose(bool disposing) {
      if(disposing) {
	if(components != null) 
	  components.Dispose();
      }
      base.Dispose(disposing);
    }
    
    #region Windows Form Designer generated code
    //construct the template form
    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(server_template));
      this.border = new System.Windows.Forms.Panel();
      this.header = new System.Windows.Forms.PictureBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.root = new System.Windows.Forms.TextBox();
      this.rootlabel = new System.Windows.Forms.Label();
      this.autostart = new System.Windows.Forms.CheckBox();
      this.threshold_label = new System.Windows.Forms.Label();
      this.fullfile = new System.Windows.Forms.RadioButton();
      this.first = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.rootpathlabel = new System.Windows.Forms.Label();
      this.startserver_label = new System.Windows.Forms.Label();
      this.equiv_label = new System.Windows.Forms.Label();
      this.apply = new System.Windows.Forms.Button();
      this.cancel = new System.Windows.Forms.Button();
      this.help = new System.Windows.Forms.Label();
      this.threshold = new System.Windows.Forms.TextBox();
      this.border.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      //
      //border
      //
      this.border.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.border.Controls.Add(this.threshold);
      this.border.Controls.Add(this.cancel);
      this.border.Controls.Add(this.apply);
      this.border.Controls.Add(this.equiv_label);
      this.border.Controls.Add(this.startserver_label);
      this.border.Controls.Add(this.rootpathlabel);
      this.border.Controls.Add(this.label1);
      this.border.Controls.Add(this.first);
      this.border.Controls.Add(this.fullfile);
      this.border.Controls.Add(this.threshold_label);
      this.border.Controls.Add(this.autostart);
      this.border.Controls.Add(this.rootlabel);
      this.border.Controls.Add(this.root);
      this.border.Controls.Add(this.header);
      this.border.Controls.Add(this.panel1);
      this.border.Location = new System.Drawing.Point(0, 0);
      this.border.Name = "border";
      this.border.Size = new System.Drawing.Size(600, 400);
      this.border.TabIndex = 0;
      //
      //header
      //
      this.header.Image = ((System.Drawing.Image)(resources.GetObject("header.Image")));
      this.header.Location = new System.Drawing.Point(0, 8);
      this.header.Name = "header";
      this.header.Size = new System.Drawing.Size(600, 32);
      this.header.TabIndex = 0;
      this.header.TabStop = false;
      //
      //panel1
      //
      this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.panel1.Controls.Add(this.help);
      this.panel1.Location = new System.Drawing.Point(8, -8);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(192, 408);
      this.panel1.TabIndex = 1;
      //
      //root
      //
      this.root.Location = new System.Drawing.Point(288, 56);
      this.root.Name = "root";
      this.root.Size = new System.Drawing.Size(256, 20);
      this.root.TabIndex = 2;
      this.root.Text = "/";
      //
      //rootlabel
      //
      this.rootlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, 
                                                 System.Drawing.FontStyle.Bold, 
                                                 System.Drawing.GraphicsUnit.Point, 
                                                 ((System.Byte)(0)));
      this.rootlabel.Location = new System.Drawing.Point(216, 56);
      this.rootlabel.Name = "rootlabel";
      this.rootlabel.Size = new System.Drawing.Size(72, 23);
      this.rootlabel.TabIndex = 3;
      this.rootlabel.Text = "Root Path:";
      this.rootlabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      //autostart
      //
      this.autostart.Checked = true;
      this.autostart.CheckState = System.Windows.Forms.CheckState.Checked;
      this.autostart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.autostart.Location = new System.Drawing.Point(216, 120);
      this.autostart.Name = "autostart";
      this.autostart.Size = new System.Drawing.Size(168, 24);
      this.autostart.TabIndex = 5;
      this.autostart.Text = "Start Server Automatically";
      //
      //threshold_label
      //
      this.threshold_label.Location = new System.Drawing.Point(448, 224);
      this.threshold_label.Name = "threshold_label";
      this.threshold_label.Size = new System.Drawing.Size(40, 23);
      this.threshold_label.TabIndex = 7;
      this.threshold_label.Text = "Bytes";
      this.threshold_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      //fullfile
      //
      this.fullfile.Checked = true;
      this.fullfile.Location = new System.Drawing.Point(240, 200);
      this.fullfile.Name = "fullfile";
      this.fullfile.TabIndex = 8;
      this.fullfile.TabStop = true;
      this.fullfile.Text = "Use Entire File";
      //
      //first
      //
      this.first.Location = new System.Drawing.Point(240, 224);
      this.first.Name = "first";
      this.first.Size = new System.Drawing.Size(96, 24);
      this.first.TabIndex = 9;
      this.first.Text = "Compare First ";
      this.first.CheckedChanged += new System.EventHandler(this.first_CheckedChanged);
      //
      //label1
      //
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label1.Location = new System.Drawing.Point(216, 184);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(136, 16);
      this.label1.TabIndex = 10;
      this.label1.Text = "Equivalence Threshold";
      //
      //rootpathlabel
      //
      this.rootpathlabel.Location = new System.Drawing.Point(240, 80);
      this.rootpathlabel.Name = "rootpathlabel";
      this.rootpathlabel.Size = new System.Drawing.Size(280, 40);
      this.rootpathlabel.TabIndex = 11;
      this.rootpathlabel.Text = "The root path is the directory that all of the users' home directories are";
      this.rootpathlabel.Text += " relative to.  This path is intended to act as the parent that holds all of";
      this.rootpathlabel.Text += " the files.";
      //
      //startserver_label
      //
      this.startserver_label.Location = new System.Drawing.Point(240, 144);
      this.startserver_label.Name = "startserver_label";
      this.startserver_label.Size = new System.Drawing.Size(312, 40);
      this.startserver_label.TabIndex = 12;
      this.startserver_label.Text = "When checked, the server will begin listening for connections as soon as";
      this.startserver_label.Text += " it is run.  Uncheck this if you want to manually start the server.";
      //
      //equiv_label
      //
      this.equiv_label.Location = new System.Drawing.Point(240, 248);
      this.equiv_label.Name = "equiv_label";
      this.equiv_label.Size = new System.Drawing.Size(312, 88);
      this.equiv_label.TabIndex = 13;
      this.equiv_label.Text = "When the overwrite protection feature is enabled, the server will automatically";
      this.equiv_label.Text += " compare newly updated files to existing ones of the same name.  This threshold";
      this.equiv_label.Text += " specifies how much of the file will be examined before the server determines";
      this.equiv_label.Text += " that the files are in fact identical and allows the overwrite.  By default,";
      this.equiv_label.Text += " the server will compare the entire file, however you can specify a smaller";
      this.equiv_label.Text += " size to reduce resource consumption.";
      //
      //apply
      //
      this.apply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.apply.Location = new System.Drawing.Point(432, 360);
      this.apply.Name = "apply";
      this.apply.Size = new System.Drawing.Size(120, 23);
      this.apply.TabIndex = 14;
      this.apply.Text = "&Apply";
      this.apply.Click += new System.EventHandler(this.apply_Click);
      //
      //cancel
      //
      this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cancel.Location = new System.Drawing.Point(336, 360);
      this.cancel.Name = "cancel";
      this.cancel.Size = new System.Drawing.Size(88, 23);
      this.cancel.TabIndex = 15;
      this.cancel.Text = "&Cancel";
      this.cancel.Click += new System.EventHandler(this.cancel_Click);
      //
      //help
      //
      this.help.ForeColor = System.Drawing.Color.White;
      this.help.Location = new System.Drawing.Point(8, 56);
      this.help.Name = "help";
      this.help.Size = new System.Drawing.Size(176, 336);
      this.help.TabIndex = 0;
      this.help.Text = "These settings are core parameters that control the basic behaviour of the";
      this.help.Text += " server itself.  Please note that ";
      this.help.Text += "these settings will require the server program to be exited and restarted ";
      this.help.Text += "for them to be applied.";
      //
      //threshold
      //
      this.threshold.Enabled = false;
      this.threshold.Location = new System.Drawing.Point(328, 224);
      this.threshold.Name = "threshold";
      this.threshold.Size = new System.Drawing.Size(112, 20);
      this.threshold.TabIndex = 16;
      this.threshold.Text = "";
      this.threshold.TextChanged += new System.EventHandler(this.threshold_TextChanged);
      //
      //server_template
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(600, 400);
      this.Controls.Add(this.border);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "server_template";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "server_template";
      this.TopMost = true;
      this.border.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void cancel_Click(object sender, System.EventArgs e) {
      // The form is only hidden, so unsaved edits stay in the controls if the same instance is
      // shown again.
      this.Hide();
    }

    private void apply_Click(object sender, System.EventArgs e) {
      try {
	// The file is overwritten each time, so settings not written below fall back to their defaults
	// on the next load.
	StreamWriter setupcfg = new StreamWriter("setup.cfg", false);
	// The root path is saved as typed, without any check.
	setupcfg.WriteLine("root=" + root.Text);
	if(!autostart.Checked) {
	  setupcfg.WriteLine("autostart=0");
	}
	// With full-file comparison no equivthresh line is written, which the loader reads the same as
	// a threshold of 0.
	if(!fullfile.Checked) {
	  setupcfg.WriteLine("equivthresh=" + threshold.Text);
	}
	setupcfg.Close();
      } catch(Exception exc) {
	// The window stays open with the settings, so the user can apply them again or cancel.
	MessageBox.Show("Error: " + exc.Message, "Unable to write settings to setup.cfg file");
	return;
      }
      this.Hide();
    }

    private void threshold_TextChanged(object sender, System.EventArgs e) {
      try {
	// Parse also fails on an empty box, so clearing the field puts the last valid number back,
	// starting at 0.
	thresh_lastvalid = Int32.Parse(threshold.Text);
      } catch(Exception) {
	MessageBox.Show("The threshold value must be a valid integer input!",
			"Invalid Threshold");
	// Resetting Text fires this handler again, but the old value parses, so it does not loop.
	threshold.Text = thresh_lastvalid.ToString();
      }
    }

    private void first_CheckedChanged(object sender, System.EventArgs e) {
      // Selecting fullfile unchecks first, which disables the box; its text is kept but is not
      // saved while fullfile is selected.
      threshold.Enabled = first.Checked;
    }
  }
}
