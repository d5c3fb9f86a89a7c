using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ftps_setup {
  //This template allows the user to select which option they want to modify
  public class useredit_select : user_template {
    //useredit selection options
    public string username;
    private string action;

    //the controls
    private System.Windows.Forms.ListBox userlist; //identifies the user
    private System.Windows.Forms.Label userlist_label; //labels the userlist

    private System.ComponentModel.IContainer components = null; //clean up
  
    public useredit_select(string actionstr) {
      InitializeComponent();
      username = ""; //default empty
      action = actionstr;
      string helpmessage = "Select the current user that you would like to " + action + ".  All of the ";
      helpmessage += "users configured for this server are listed to the right, just click on the ";
      helpmessage += "desired user and then click next to " + action + " his settings.";
      sethelplabel(helpmessage);
      userlist_label.Text = "Select the user that you want to " + action + ":";
      // Each user is stored as a name.usr file in the working folder, so the list holds exactly
      // those files.
      string[] userlist = Directory.GetFiles(".", "*.usr");
      foreach(string user in userlist) {
	// Takes the text between the last directory separator and ".usr", e.g. "./alice.usr" gives
	// "alice"; IndexOf finds the first ".usr", so a name containing it is cut short there.
	this.userlist.Items.Add(user.Substring(user.LastIndexOf(Path.DirectorySeparatorChar) + 1,
					       user.IndexOf(".usr") - user.LastIndexOf(Path.DirectorySeparatorChar) - 1));
      }
    }
    /// <summary>
    /// Without an action the screen asks for a user to modify.
    /// </summary>
    public useredit_select() : this("modify") {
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
      this.userlist = new System.Windows.Forms.ListBox();
      this.userlist_label = new System.Windows.Forms.Label();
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
      this.border.Controls.Add(this.userlist_label);
      this.border.Controls.Add(this.userlist);
      this.border.Name = "border";
      this.border.Controls.SetChildIndex(this.userlist, 0);
      this.border.Controls.SetChildIndex(this.userlist_label, 0);
      this.border.Controls.SetChildIndex(this.nextbutton, 0);
      this.border.Controls.SetChildIndex(this.cancelbutton, 0);
      //
      //userlist
      //
      this.userlist.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Italic,
						   System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.userlist.ItemHeight = 24;
      this.userlist.Location = new System.Drawing.Point(256, 96);
      this.userlist.Name = "userlist";
      this.userlist.Size = new System.Drawing.Size(328, 244);
      this.userlist.TabIndex = 6;
      //
      //userlist_label
      //
      this.userlist_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold,
							 System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.userlist_label.Location = new System.Drawing.Point(256, 72);
      this.userlist_label.Name = "userlist_label";
      this.userlist_label.Size = new System.Drawing.Size(216, 23);
      this.userlist_label.TabIndex = 7;
      this.userlist_label.Text = "Select the user that you want to modify:";
      //
      //user_template
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(600, 400);
      this.Name = "useredit_select";
      this.border.ResumeLayout(false);

    }

    //once we want to go to the next screen get the selected user and exit
    private void nextbutton_Click(object sender, System.EventArgs e) {
      if(userlist.SelectedItem != null) {
	username = userlist.SelectedItem.ToString();
	// Only the "remove" action asks for confirmation; answering No keeps the form open, but
	// username already holds the selection.
	if(action == "remove" && 
	   MessageBox.Show("This action will perminantly remove " + username +
			   " from this server, do you wish to continue?", "Warning", 
			   MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
	  return;
	}
	// Hide keeps the form alive so the caller can read username, which stays empty if no user was
	// chosen.
	this.Hide();
      } else {
	MessageBox.Show("You must select a user whose settings you wish to " + action + "!",
			"No user selected");
      }
    }
  }
}
