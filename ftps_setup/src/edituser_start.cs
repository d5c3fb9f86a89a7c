/*
 * Runs the first page of the user-administration wizard. Three radio buttons on one panel choose
 * between creating, modifying and removing an account, and the Next handler drives the chosen
 * path. Creation hides this page and chains modal dialogs for the name and password, an optional
 * template user, the home folder, the prefix and the options. It returns as soon as any of them
 * reports canceled, and otherwise constructs an ftpuser from the gathered values. Modification
 * loads the picked user into the first edit page, and removal deletes the picked user's .usr file.
 */
namespace ftps_setup
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ftps;

    /// <summary>
    /// The Next and Cancel buttons, the border panel, sethelplabel and the canceled flag are
    /// inherited from user_template; this page adds only the choice panel and the handlers.
    /// </summary>
    public class edituser_start : user_template
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label removelabel;
        private System.Windows.Forms.Label modifylabel;
        private System.Windows.Forms.Label createlabel;
        private System.Windows.Forms.RadioButton removeuser;
        private System.Windows.Forms.RadioButton editusers;
        private System.Windows.Forms.RadioButton createuser;
        private System.ComponentModel.Container components = null;

        public edituser_start()
        {
            InitializeComponent();

            string helpstring;
            helpstring  = "In order to use the server, a user will need a login name and password which can be ";
            helpstring += "generated using this wizard.  Asside from the basic parameters, you can also set different ";
            helpstring += "home folders and options for each user to aid in organization of recieved files.  Please ";
            helpstring += "select the action that you would like to perform.\n\n";

            helpstring += "These wizards are designed to walk you through the process of administrating users on this ";
            helpstring += "server.  They will provide you with step-by-step explainations of all of the various options ";
            helpstring += "available to the user.";

            // The blank line after the first paragraph separates the two paragraphs inside the
            // inherited help label.
            sethelplabel(helpstring);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel1 is added to the inherited border and moved to the front with both buttons.
        /// Because the three radio buttons share panel1 only one can be checked, and createuser
        /// starts checked, so Next defaults to the create path.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.removelabel = new System.Windows.Forms.Label();
            this.modifylabel = new System.Windows.Forms.Label();
            this.createlabel = new System.Windows.Forms.Label();
            this.removeuser = new System.Windows.Forms.RadioButton();
            this.editusers = new System.Windows.Forms.RadioButton();
            this.createuser = new System.Windows.Forms.RadioButton();
            this.border.SuspendLayout();
            this.panel1.SuspendLayout();
            // 
            // nextbutton
            // 
            this.nextbutton.Name = "nextbutton";
            this.nextbutton.Click += new System.EventHandler(this.nextbutton_Click);
            // 
            // cancelbutton
            // 
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Click += new System.EventHandler(this.cancelbutton_Click);
            // 
            // border
            // 
            this.border.Controls.Add(this.panel1);
            this.border.Name = "border";
            this.border.Controls.SetChildIndex(this.nextbutton, 0);
            this.border.Controls.SetChildIndex(this.cancelbutton, 0);
            this.border.Controls.SetChildIndex(this.panel1, 0);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.removelabel);
            this.panel1.Controls.Add(this.modifylabel);
            this.panel1.Controls.Add(this.createlabel);
            this.panel1.Controls.Add(this.removeuser);
            this.panel1.Controls.Add(this.editusers);
            this.panel1.Controls.Add(this.createuser);
            this.panel1.Location = new System.Drawing.Point(240, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(344, 312);
            this.panel1.TabIndex = 6;
            // 
            // removelabel
            // 
            this.removelabel.Location = new System.Drawing.Point(44, 232);
            this.removelabel.Name = "removelabel";
            this.removelabel.Size = new System.Drawing.Size(280, 48);
            this.removelabel.TabIndex = 17;
            this.removelabel.Text = "Remove a user profile from the system.  This process disables an account so that the user will no longer be able to upload files to the server.";
            // 
            // modifylabel
            // 
            this.modifylabel.Location = new System.Drawing.Point(44, 128);
            this.modifylabel.Name = "modifylabel";
            this.modifylabel.Size = new System.Drawing.Size(280, 72);
            this.modifylabel.TabIndex = 16;
            this.modifylabel.Text = "Modify a user profile that is already in the system.  This wizard allows you to do such things as change home directories,  passwords and configuration options.  The wizard will walk you through this process in a step-by-step process.";
            // 
            // createlabel
            // 
            this.createlabel.Location = new System.Drawing.Point(44, 40);
            this.createlabel.Name = "createlabel";
            this.createlabel.Size = new System.Drawing.Size(272, 56);
            this.createlabel.TabIndex = 15;
            this.createlabel.Text = "Create a new user profile to access the server.  This wizard will walk you through the process of creating and configuring a new user.  It will also allow you to copy an existing user as a template.";
            // 
            // removeuser
            // 
            this.removeuser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.removeuser.Location = new System.Drawing.Point(20, 208);
            this.removeuser.Name = "removeuser";
            this.removeuser.Size = new System.Drawing.Size(168, 24);
            this.removeuser.TabIndex = 14;
            this.removeuser.Text = "&Remove an Existing User";
            // 
            // editusers
            // 
            this.editusers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.editusers.Location = new System.Drawing.Point(20, 104);
            this.editusers.Name = "editusers";
            this.editusers.Size = new System.Drawing.Size(168, 24);
            this.editusers.TabIndex = 13;
            this.editusers.Text = "&Modify an Existing User";
            // 
            // createuser
            // 
            this.createuser.Checked = true;
            this.createuser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.createuser.Location = new System.Drawing.Point(20, 16);
            this.createuser.Name = "createuser";
            this.createuser.Size = new System.Drawing.Size(168, 24);
            this.createuser.TabIndex = 12;
            this.createuser.TabStop = true;
            this.createuser.Text = "&Create New User";
            // 
            // edituser_start
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Name = "edituser_start";
            this.border.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
        }

        /// <summary>
        /// Exactly one branch runs because the radio buttons are exclusive. The create branch hides
        /// this page before its dialogs, so it does not come back to the choice. The modify and
        /// remove branches leave the page shown for another action.
        /// </summary>
        private void nextbutton_Click(object sender, System.EventArgs e)
        {
            if (createuser.Checked) {
                this.Hide();
                string username;
                string password;
                string homedir;
                string prefix;
                bool overwrite_en;
                bool createpath_en;
                bool log_en;

                // Each step is a modal dialog whose fields are read only after ShowDialog returns
                // and only if its canceled flag is false.
                getusername newuser_getusername = new getusername();
                newuser_getusername.ShowDialog();

                // Returning here leaves this page hidden, so a canceled step ends the wizard
                // instead of going back to the choice.
                if (newuser_getusername.canceled == true) {
                    return;
                }

                username = newuser_getusername.retrieve_username();
                password = newuser_getusername.retrieve_password();

                copyuser newuser_copyuser = new copyuser();
                newuser_copyuser.ShowDialog();

                if (newuser_copyuser.canceled == true) {
                    return;
                }

                ftpuser template_user;
                template_user = newuser_copyuser.getuser();

                // A null result means no template was picked, so the manual questions below
                // follow. Otherwise home, prefix and every option are taken from the template, and
                // the remaining dialogs are skipped.
                if (template_user != null) {
                    // The constructed ftpuser is not kept, so any saving has to happen inside the
                    // constructor; a failed write is reported instead of the success.
                    try {
                        new ftpuser(username, password, template_user.home, 
                                template_user.prefix, template_user.createpath, template_user.overwrite,
                                template_user.log);
                    } catch (System.Exception exc) {
                        MessageBox.Show("Error: " + exc.Message, "Unable to write " + username + ".usr file");
                        return;
                    }

                    MessageBox.Show("The user " + username + " has been succesfully added to the server!",
                            "User Added");

                    return;
                }

                basichome newuser_basichome = new basichome();
                newuser_basichome.ShowDialog();

                if (newuser_basichome.canceled == true) {
                    return;
                }

                homedir = newuser_basichome.getpath();

                // A null path from basichome sends the user to buildpath to compose one; a
                // non-null path is used as returned.
                if (homedir == null) {
                    buildpath bp_newuser = new buildpath();
                    bp_newuser.ShowDialog();
                    if (bp_newuser.canceled == true) {
                        return;
                    }
                    homedir = bp_newuser.getpath();
                }

                getprefix newuser_getprefix = new getprefix();
                newuser_getprefix.ShowDialog();
                
                if (newuser_getprefix.canceled == true) {
                    return;
                }

                // getprefix returns null for the dynamic option, "" for disabled, and the typed
                // text, optionally starting with "*", for manual.
                prefix = newuser_getprefix.getresult();

                // Only the dynamic choice opens a second dialog. Disabled and manual results go
                // straight on to the options step.
                if (prefix == null) {
                    string helpstring;
                    helpstring  = "Allows the user to build a prefix field with the use of the various ";
                    helpstring += "available variables.  The prefix is a string that will replace the 'DSC_' ";
                    helpstring += "portion of image filenames.  The prefix can be manually edited or added to by ";
                    helpstring += "the automatic system.";
                    buildpath makeprefix = new buildpath("Prefix:", helpstring, false, "");
                    makeprefix.ShowDialog();
                    if (makeprefix.canceled == true) {
                        return;
                    }
                    // A forced dynamic prefix starts with "*" like a forced manual one.
                    prefix = (newuser_getprefix.forced ? "*" : "") + makeprefix.getpath();
                }

                options newuser_options = new options();
                newuser_options.ShowDialog();
                if (newuser_options.canceled == true) {
                    return;
                }

                overwrite_en = newuser_options.overwrite_en;
                createpath_en = newuser_options.createpath_en;
                log_en = newuser_options.log_en;

                // The argument order here is createpath then overwrite, matching the template
                // branch above, and a failed write is reported the same way.
                try {
                    new ftpuser(username, password, homedir, prefix, createpath_en, overwrite_en, log_en);
                } catch (System.Exception exc) {
                    MessageBox.Show("Error: " + exc.Message, "Unable to write " + username + ".usr file");
                    return;
                }

                MessageBox.Show("The user " + username + " has been succesfully added to the server!", "User Added");

                return;
            }
            if (editusers.Checked) {
                useredit_select modify = new useredit_select();
                modify.ShowDialog();

                if (modify.canceled == true) {
                    return;
                }
                ftpuser template_user;
                // Loads the selected account by name with an empty password, then copies
                // realpassword into password before the object is handed to edituser_page1.
                template_user = new ftpuser(modify.username, "");
                template_user.password = template_user.realpassword;
                edituser_page1 newuser_page1 = new edituser_page1(template_user);
                newuser_page1.ShowDialog();
                // Under Mono the picker's Hide leaves this page disabled.
                this.Enabled = true;
                return;
            }
            if (removeuser.Checked) {
                // The "remove" argument is passed to the picker. Enabled is restored before the
                // canceled check, so the page stays usable whether or not a user was chosen.
                useredit_select remove = new useredit_select("remove");
                remove.ShowDialog();
                // Under Mono the picker's Hide leaves this page disabled.
                this.Enabled = true;

                if (remove.canceled == true) {
                    return;
                }

                // File.Delete does not throw when the file is already absent, so a name without a
                // .usr file produces no message at all.
                try {
                    // The relative path is resolved against the current working directory, so the
                    // account files must sit there. Only a failure is reported.
                    System.IO.File.Delete(remove.username + ".usr");
                } catch (System.Exception exc) {
                    MessageBox.Show("Error: " + exc.Message, "Unable to remove " + remove.username + ".usr");
                }
                return;
            }
        }

        /// <summary>
        /// Setting canceled before hiding lets a caller waiting in ShowDialog tell Cancel apart
        /// from a finished action.
        /// </summary>
        private void cancelbutton_Click(object sender, System.EventArgs e)
        {
            this.canceled = true;
            this.Hide();
        }
    }
}
