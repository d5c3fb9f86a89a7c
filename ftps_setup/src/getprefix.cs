/*
 * Wizard page that lets the setup user turn the filename prefix off, have it built later by the
 * caller, or type it in, with an optional force flag. When Next is clicked, the chosen option and
 * the force box are packed into one value, and the page hides itself. The caller then reads
 * getresult(), and when that is null it reads forced instead. The force box is enabled or disabled
 * as the disable option is checked or unchecked.
 */
namespace ftps_setup
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Wizard page that encodes the prefix choice as a single string read through getresult.
    /// </summary>
    public class getprefix : user_template
    {
        /// <summary>
        /// Holds the packed result, which only the Next handler changes after construction: ""
        /// means disabled, typed text means manual, a leading "*" means forced, and null means
        /// dynamic.
        /// </summary>
        private string prefixvalue;
        // Force as checked for the dynamic choice, whose prefix the caller builds.
        public bool forced;
        private System.Windows.Forms.RadioButton disable;
        private System.Windows.Forms.RadioButton auto;
        private System.Windows.Forms.RadioButton manual;
        private System.Windows.Forms.TextBox specify;
        private System.Windows.Forms.CheckBox force;
        private System.Windows.Forms.Label forcelabel;
        private System.Windows.Forms.Label disable_label;
        private System.Windows.Forms.Label dynamic_label;
        private System.Windows.Forms.Label manual_label;
        private System.ComponentModel.Container components = null;

        public getprefix()
        {
            InitializeComponent();

            // A cancelled page still returns "", which reads as the disabled setting.
            prefixvalue = "";


            // The help text is built in pieces and passed to the base page's sethelplabel.
            string helpstring;
            helpstring  = "The prefix setting will replace the 'DSC_' portion of digital camera files.  ";
            helpstring += "Unless the 'forced' setting is enabled, the user can override this setting by postfixing ";
            helpstring += "the username with a forward slash ('/') and a new prefix.  The prefix feature can be ";
            helpstring += "disabled, or it can be manually or automatically entered.";

            sethelplabel(helpstring);
        }

        /// <summary>
        /// Returns the value stored by the last Next click, or "" if Next was never clicked. A null
        /// result tells the caller to check forced.
        /// </summary>
        public string getresult()
        {
            return prefixvalue;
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

        private void InitializeComponent()
        {
            this.disable = new System.Windows.Forms.RadioButton();
            this.auto = new System.Windows.Forms.RadioButton();
            this.manual = new System.Windows.Forms.RadioButton();
            this.specify = new System.Windows.Forms.TextBox();
            this.force = new System.Windows.Forms.CheckBox();
            this.forcelabel = new System.Windows.Forms.Label();
            this.disable_label = new System.Windows.Forms.Label();
            this.dynamic_label = new System.Windows.Forms.Label();
            this.manual_label = new System.Windows.Forms.Label();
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
            this.border.Controls.Add(this.manual_label);
            this.border.Controls.Add(this.dynamic_label);
            this.border.Controls.Add(this.disable_label);
            this.border.Controls.Add(this.forcelabel);
            this.border.Controls.Add(this.force);
            this.border.Controls.Add(this.specify);
            this.border.Controls.Add(this.manual);
            this.border.Controls.Add(this.auto);
            this.border.Controls.Add(this.disable);
            this.border.Name = "border";
            this.border.Controls.SetChildIndex(this.disable, 0);
            this.border.Controls.SetChildIndex(this.auto, 0);
            this.border.Controls.SetChildIndex(this.manual, 0);
            this.border.Controls.SetChildIndex(this.specify, 0);
            this.border.Controls.SetChildIndex(this.force, 0);
            this.border.Controls.SetChildIndex(this.forcelabel, 0);
            this.border.Controls.SetChildIndex(this.disable_label, 0);
            this.border.Controls.SetChildIndex(this.dynamic_label, 0);
            this.border.Controls.SetChildIndex(this.manual_label, 0);
            this.border.Controls.SetChildIndex(this.nextbutton, 0);
            this.border.Controls.SetChildIndex(this.cancelbutton, 0);
            // 
            // disable
            // 
            this.disable.Checked = true;
            this.disable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.disable.Location = new System.Drawing.Point(248, 48);
            this.disable.Name = "disable";
            this.disable.Size = new System.Drawing.Size(144, 24);
            this.disable.TabIndex = 6;
            this.disable.TabStop = true;
            this.disable.Text = "Disable Prefix Feature";
            this.disable.CheckedChanged += new System.EventHandler(this.disable_CheckedChanged);
            // 
            // auto
            // 
            this.auto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.auto.Location = new System.Drawing.Point(248, 96);
            this.auto.Name = "auto";
            this.auto.Size = new System.Drawing.Size(144, 24);
            this.auto.TabIndex = 7;
            this.auto.Text = "Build Dynamic Prefix";
            // 
            // manual
            // 
            this.manual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.manual.Location = new System.Drawing.Point(248, 168);
            this.manual.Name = "manual";
            this.manual.Size = new System.Drawing.Size(160, 24);
            this.manual.TabIndex = 8;
            this.manual.Text = "Specify Prefix Manually";
            this.manual.CheckedChanged += new System.EventHandler(this.manual_CheckedChanged);
            // 
            // specify
            // 
            this.specify.Location = new System.Drawing.Point(272, 192);
            this.specify.Name = "specify";
            this.specify.Size = new System.Drawing.Size(272, 20);
            this.specify.TabIndex = 9;
            this.specify.Text = "";
            // 
            // force
            // 
            this.force.Enabled = false;
            this.force.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.force.Location = new System.Drawing.Point(248, 272);
            this.force.Name = "force";
            this.force.TabIndex = 10;
            this.force.Text = "Force Prefix";
            // 
            // forcelabel
            // 
            this.forcelabel.Location = new System.Drawing.Point(272, 296);
            this.forcelabel.Name = "forcelabel";
            this.forcelabel.Size = new System.Drawing.Size(280, 40);
            this.forcelabel.TabIndex = 11;
            this.forcelabel.Text = "Force this prefix setting even if the user has specified a prefix override on logi" +
                "n.  Use this feature to disalow user-specified prefixes.";
            // 
            // disable_label
            // 
            this.disable_label.Location = new System.Drawing.Point(272, 72);
            this.disable_label.Name = "disable_label";
            this.disable_label.Size = new System.Drawing.Size(288, 16);
            this.disable_label.TabIndex = 12;
            this.disable_label.Text = "Disable the prefix feature and leave the filenames as is.";
            // 
            // dynamic_label
            // 
            this.dynamic_label.Location = new System.Drawing.Point(272, 120);
            this.dynamic_label.Name = "dynamic_label";
            this.dynamic_label.Size = new System.Drawing.Size(288, 40);
            this.dynamic_label.TabIndex = 13;
            this.dynamic_label.Text = "Build a dynamic prefix using an interactive wizard.  This allows the use of the v" +
                "arious available variables in the prefix field.";
            // 
            // manual_label
            // 
            this.manual_label.Location = new System.Drawing.Point(272, 216);
            this.manual_label.Name = "manual_label";
            this.manual_label.Size = new System.Drawing.Size(280, 32);
            this.manual_label.TabIndex = 14;
            this.manual_label.Text = "Manually specify a prefix.  The value entered in this textbox will be used by the" +
                " user.";
            // 
            // getprefix
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Name = "getprefix";
            this.border.ResumeLayout(false);
        }

        private void manual_CheckedChanged(object sender, System.EventArgs e)
        {
            // Typed text stays in the box when another option is picked, but Next reads it only
            // when manual is checked.
            specify.Enabled = manual.Checked;
        }

        private void nextbutton_Click(object sender, System.EventArgs e)
        {
            if (manual.Checked) {
                prefixvalue = specify.Text;
                if (force.Checked) {
                    // A leading "*" marks the prefix as forced, so a user override at login is
                    // ignored. For example, typing "cam1" with force checked gives "*cam1".
                    prefixvalue = "*" + prefixvalue;
                }
            }
            else if (auto.Checked) {
                // Null asks the caller to run the prefix builder, and it is never a stored value.
                prefixvalue = null;
                // The only place forced is written, so after a manual or disabled choice it keeps
                // its earlier value.
                forced = force.Checked;
            }
            else if (disable.Checked) {
                // An empty string disables the prefix. Force is greyed out for this choice, so a
                // check left in it from another choice counts for nothing.
                prefixvalue = "";
                if (force.Checked && force.Enabled) {
                    prefixvalue = "*";
                }
            }

            // The page is hidden rather than closed, so the caller can still read its fields.
            this.Hide();
        }



        /// <summary>
        /// Force is enabled for both the manual and dynamic choices; the dynamic result is null, so
        /// its force is handed over in forced.
        /// </summary>
        private void disable_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires when the option is unchecked too, so the else branch runs
            // whenever auto or manual becomes selected.
            if (disable.Checked) {
                force.Enabled = false;
            }
            else {
                force.Enabled = true;
            }
        }
    }
}
