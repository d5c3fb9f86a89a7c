using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Net;
using wt1c;

namespace ftps_tray {
    /// <summary>
    /// Form to allow the creation and destruction of virtual addresses, they control all retained virtual addresses, not just the current ones.
    /// </summary>
    public class virtualAddressEditor : System.Windows.Forms.Form {
        private GroupBox addressBox;
        private ListBox addresses;
        private GroupBox adapterBox;
        private Button saveButton;
        private Button RemoveButton;
        private GroupBox nameBox;
        private GroupBox helpBox;
        private GroupBox settingsBox;
        private TextBox address;
        private Label addressLabel;
        private Button newButton;
        private Label subnetLabel;
        private Button autoButton;
        private Label help;
        private TextBox profileName;
        private TextBox subnet;
        private ComboBox adapterList;
        private ArrayList virtuals;
        private Hashtable subnets;
        private System.ComponentModel.Container components = null;
        private network_adapter[] adapters = new network_adapter[0];
        private int currentSubnet = 64;     // Unlikely to use this, so should allow a nice buffer
        private static System.Threading.Mutex dialogLock = new System.Threading.Mutex(false);
        private static System.Windows.Forms.Form openDialog = null;

        public virtualAddressEditor(ref System.Collections.ArrayList Virtuals)
        {
            this.InitializeComponent();
            this.virtuals = Virtuals;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ftps_tray.virtualAddressEditor));
            this.addressBox = new System.Windows.Forms.GroupBox();
            this.newButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.addresses = new System.Windows.Forms.ListBox();
            this.adapterBox = new System.Windows.Forms.GroupBox();
            this.adapterList = new System.Windows.Forms.ComboBox();
            this.nameBox = new System.Windows.Forms.GroupBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.profileName = new System.Windows.Forms.TextBox();
            this.helpBox = new System.Windows.Forms.GroupBox();
            this.help = new System.Windows.Forms.Label();
            this.settingsBox = new System.Windows.Forms.GroupBox();
            this.autoButton = new System.Windows.Forms.Button();
            this.subnet = new System.Windows.Forms.TextBox();
            this.subnetLabel = new System.Windows.Forms.Label();
            this.addressLabel = new System.Windows.Forms.Label();
            this.address = new System.Windows.Forms.TextBox();
            this.addressBox.SuspendLayout();
            this.adapterBox.SuspendLayout();
            this.nameBox.SuspendLayout();
            this.helpBox.SuspendLayout();
            this.settingsBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // addressBox
            // 
            this.addressBox.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.newButton,
			this.RemoveButton,
			this.addresses});
            this.addressBox.Location = new System.Drawing.Point(8, 0);
            this.addressBox.Name = "addressBox";
            this.addressBox.Size = new System.Drawing.Size(176, 368);
            this.addressBox.TabIndex = 0;
            this.addressBox.TabStop = false;
            this.addressBox.Text = "Adapter Profiles";
            // 
            // newButton
            // 
            this.newButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.newButton.Location = new System.Drawing.Point(8, 336);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(80, 23);
            this.newButton.TabIndex = 3;
            this.newButton.Text = "New";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            this.newButton.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // RemoveButton
            // 
            this.RemoveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.RemoveButton.Location = new System.Drawing.Point(88, 336);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(80, 23);
            this.RemoveButton.TabIndex = 2;
            this.RemoveButton.Text = "Remove";
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            this.RemoveButton.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // addresses
            // 
            this.addresses.Location = new System.Drawing.Point(8, 16);
            this.addresses.Name = "addresses";
            this.addresses.Size = new System.Drawing.Size(160, 316);
            this.addresses.TabIndex = 0;
            this.addresses.MouseHover += new EventHandler(this.hoverHelp);
            this.addresses.SelectedIndexChanged += new System.EventHandler(this.addresses_SelectedIndexChanged);
            // 
            // adapterBox
            // 
            this.adapterBox.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.adapterList});
            this.adapterBox.Location = new System.Drawing.Point(184, 48);
            this.adapterBox.Name = "adapterBox";
            this.adapterBox.Size = new System.Drawing.Size(304, 48);
            this.adapterBox.TabIndex = 1;
            this.adapterBox.TabStop = false;
            this.adapterBox.Text = "Network Adapter";
            // 
            // adapterList
            // 
            this.adapterList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adapterList.Location = new System.Drawing.Point(8, 16);
            this.adapterList.Name = "adapterList";
            this.adapterList.Size = new System.Drawing.Size(288, 21);
            this.adapterList.TabIndex = 0;
            this.adapterList.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // nameBox
            // 
            this.nameBox.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.saveButton,
			this.profileName});
            this.nameBox.Location = new System.Drawing.Point(184, 0);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(304, 48);
            this.nameBox.TabIndex = 2;
            this.nameBox.TabStop = false;
            this.nameBox.Text = "Name";
            // 
            // saveButton
            // 
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.saveButton.Location = new System.Drawing.Point(200, 16);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(96, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this.saveButton.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // profileName
            // 
            this.profileName.Location = new System.Drawing.Point(8, 16);
            this.profileName.Name = "profileName";
            this.profileName.Size = new System.Drawing.Size(184, 20);
            this.profileName.TabIndex = 0;
            this.profileName.Text = "Adapter";
            this.profileName.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // helpBox
            // 
            this.helpBox.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.help});
            this.helpBox.Location = new System.Drawing.Point(184, 208);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(304, 160);
            this.helpBox.TabIndex = 3;
            this.helpBox.TabStop = false;
            this.helpBox.Text = "Help";
            // 
            // help
            // 
            this.help.Location = new System.Drawing.Point(8, 16);
            this.help.Name = "help";
            this.help.Size = new System.Drawing.Size(288, 136);
            this.help.TabIndex = 0;
            this.help.Text = "This dialog allows you to configure your network adapters to work on Ad-Hoc networ" +
                "ks that do not contain DHCP servers.  These profiles attach virtual addresses to y" +
                "our adapters - allowing ALMELIX to opperate without modifying your existing" +
                " setup.  Hover your mouse over any control to get a more detailed description of " +
                "its function.";
            // 
            // settingsBox
            // 
            this.settingsBox.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.autoButton,
			this.subnet,
			this.subnetLabel,
			this.addressLabel,
			this.address});
            this.settingsBox.Location = new System.Drawing.Point(184, 96);
            this.settingsBox.Name = "settingsBox";
            this.settingsBox.Size = new System.Drawing.Size(304, 112);
            this.settingsBox.TabIndex = 4;
            this.settingsBox.TabStop = false;
            this.settingsBox.Text = "Settings";
            // 
            // autoButton
            // 
            this.autoButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.autoButton.Location = new System.Drawing.Point(72, 80);
            this.autoButton.Name = "autoButton";
            this.autoButton.Size = new System.Drawing.Size(160, 23);
            this.autoButton.TabIndex = 4;
            this.autoButton.Text = "Generate Automatically";
            this.autoButton.Click += new System.EventHandler(this.autoButton_Click);
            this.autoButton.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // subnet
            // 
            this.subnet.Location = new System.Drawing.Point(104, 48);
            this.subnet.Name = "subnet";
            this.subnet.Size = new System.Drawing.Size(152, 20);
            this.subnet.TabIndex = 3;
            this.subnet.Text = "";
            this.subnet.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // subnetLabel
            // 
            this.subnetLabel.Location = new System.Drawing.Point(8, 52);
            this.subnetLabel.Name = "subnetLabel";
            this.subnetLabel.Size = new System.Drawing.Size(96, 16);
            this.subnetLabel.TabIndex = 2;
            this.subnetLabel.Text = "Subnet Mask:";
            this.subnetLabel.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // addressLabel
            // 
            this.addressLabel.Location = new System.Drawing.Point(8, 28);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(72, 16);
            this.addressLabel.TabIndex = 1;
            this.addressLabel.Text = "IP Address:";
            this.addressLabel.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // address
            // 
            this.address.Location = new System.Drawing.Point(104, 24);
            this.address.Name = "address";
            this.address.Size = new System.Drawing.Size(152, 20);
            this.address.TabIndex = 0;
            this.address.Text = "";
            this.address.MouseHover += new EventHandler(this.hoverHelp);
            // 
            // virtualAddressEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(492, 372);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.settingsBox,
			this.helpBox,
			this.nameBox,
			this.adapterBox,
			this.addressBox});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "virtualAddressEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure Adapters";
            this.Closing += new CancelEventHandler(this.virtualAddressEditor_Closing);
            this.Load += new System.EventHandler(this.virtualAddressEditor_Load);
            this.addressBox.ResumeLayout(false);
            this.adapterBox.ResumeLayout(false);
            this.nameBox.ResumeLayout(false);
            this.helpBox.ResumeLayout(false);
            this.settingsBox.ResumeLayout(false);
            this.ResumeLayout(false);
		
        }
        #endregion

        /// <summary>
        /// Performed when the form is loaded, loads the list of adapters into the form, and then initializes the automatic creator.
        /// </summary>
        /// <param name="sender">The form being loaded</param>
        /// <param name="e">The parameters for the event</param>
        private void virtualAddressEditor_Load(object sender, System.EventArgs e)
        {
            // Only one editor may be open at a time. The static mutex guards openDialog, and the
            // release must come before Close so the Closing handler can take the lock again
            // without waiting on itself.
            dialogLock.WaitOne();
            if (openDialog != null)
            {
                dialogLock.ReleaseMutex();
                // A second instance closes itself and raises the one already open, which stays in
                // openDialog.
                this.Close();
                openDialog.BringToFront();
                return;
            }
            else
            {
                openDialog = this;
                dialogLock.ReleaseMutex();
            }
            // Load the list of network adapters from the system
            this.adapters = iphelper.getAdapters();
            // adapterList indexes line up one to one with this.adapters. saveButton_Click and
            // addresses_SelectedIndexChanged depend on that, so the combo box must never be sorted
            // or filtered apart from the array.
            foreach (network_adapter adapter in this.adapters)
            {
                this.adapterList.Items.Add(adapter.Description);
            }

            // If there are any entries, select the first one to prevent erros later on
            if (this.adapterList.Items.Count > 0)
            {
                this.adapterList.SelectedIndex = 0;
            }

            // Add all of the entries in the profile list to the form
            foreach (virtualAddress vAddress in this.virtuals)
            {
                // The addresses list and this.virtuals are kept in the same order. Every handler
                // uses a list index straight as an index into virtuals, so any insert or removal
                // has to touch both.
                this.addresses.Items.Add(vAddress.Name);
            }

            // The subnets must be loaded before autoConfigure, which dereferences this.subnets and
            // would throw on null.
            this.loadSubnets();
            // Do an initial generation of virtual address information
            this.autoConfigure();
        }

        /// <summary>
        /// Automatically configures a valid IP Address and subnet mask into the addressing system
        /// </summary>
        private bool autoConfigure()
        {
            // Identify a viable subnet to use
            int subnet = 64; // Unlikely to use this, so should allow a nice buffer
            while(this.subnets.ContainsKey(subnet))
            {
                subnet++;
                if (subnet > 254)
                {
                    subnet = 0;
                }
                if (subnet == 64)
                {
                    // If we've looped around, there are no viable subnets
                    return false;
                }
            }

            // Use a nice, standard, IP address list, to save time.
            this.address.Text = "192.168." + subnet + ".10";
            this.subnet.Text = "255.255.255.0";
            // currentSubnet records what was proposed, not what the user typed; Save marks the
            // subnet of the address it saves as used.
            this.currentSubnet = subnet;
            return true;
        }

        /// <summary>
        /// Attempts to save the current set of subnets to the disk
        /// </summary>
        private void saveSubnets()
        {
            try
            {
                // The relative path resolves against the process working directory, not the
                // executable's folder.
                StreamWriter writer = new StreamWriter("subnets.cfg", false, System.Text.Encoding.ASCII);
                foreach (int subkey in this.subnets.Keys)
                {
                    writer.WriteLine(subkey);
                }
                writer.Close();
            }
            catch
            {
                // For some reason saving this doesn't seem vitally important, but no huge error mesages
            }
        }

        /// <summary>
        /// Attempts to load the current set of subnets from the disk
        /// </summary>
        private void loadSubnets()
        {
            // The table is rebuilt from scratch each time, so the file holds the whole set. Keys
            // are boxed ints, and lookups must use int keys to match.
            this.subnets = new Hashtable(256);
            if (System.IO.File.Exists("subnets.cfg"))
            {
                try
                {
                    StreamReader reader = new StreamReader("subnets.cfg", System.Text.Encoding.ASCII);
                    string line;
                    try
                    {
                        // A malformed or duplicate line throws. This ends reading, keeps the keys
                        // read so far, and drops the rest of the file.
                        while ((line = reader.ReadLine())!=null)
                        {
                            int key = int.Parse(line);
                            this.subnets.Add(key, key);
                        }
                    }
                    catch
                    {
                        // Ignore lost data
                    }
                    reader.Close();
                }
                catch
                {
                    // Since this doesn't seem vitally importnat, we won't throw an error
                }
            }
        }

        /// <summary>
        /// Hook for the auto button
        /// </summary>
        /// <param name="sender">The button being clicked</param>
        /// <param name="e">The parameters for the event</param>
        private void autoButton_Click(object sender, System.EventArgs e)
        {
            this.autoConfigure();
        }

        /// <summary>
        /// Hook for the save button
        /// </summary>
        /// <param name="sender">The button being clicked</param>
        /// <param name="e">The parameters for the event</param>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // Before we do anything, make sure we can generate and save this
            if (this.adapterList.SelectedIndex == -1)
            {
                System.Windows.Forms.MessageBox.Show("Please select a network adapter from the list.", "No Adapter Selected");
                return;
            }

            // Make sure all of the identification items are in order
            foreach (string name in this.addresses.Items)
            {
                // Matching the selected item's own name is allowed, so saving an edited profile
                // under its unchanged name passes. Names are compared case-sensitively.
                if (name == this.profileName.Text && !name.Equals(this.addresses.SelectedItem))
                {
                    System.Windows.Forms.MessageBox.Show("This profile name is already in use, please select another!", "Duplicate Name");
                    return;
                }
            }
            IPAddress goodAddress;
            try
            {
                goodAddress = IPAddress.Parse(this.address.Text);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("The provided IP Address is not using valid syntax.", "IP Address Malformed");
                return;
            }
            IPAddress goodSubnet;
            try
            {
                goodSubnet = IPAddress.Parse(this.subnet.Text);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("The subnet mask value is not using valid syntax.", "Subnet Mask Malformed");
                return;
            }

            // Merge the lists
            virtualAddress oldProfile = null;
            if (this.addresses.SelectedIndex != -1)
            {
                // If the profile already existed, its address is taken down first, so the edit
                // may keep it; the profile itself goes only once the new address is up.
                oldProfile = (virtualAddress)this.virtuals[this.addresses.SelectedIndex];
                oldProfile.release();
            }
            virtualAddress newAddress = new virtualAddress(this.profileName.Text, goodAddress, goodSubnet, this.adapters[this.adapterList.SelectedIndex]);
            if (newAddress.valid)
            {
                if (oldProfile != null)
                {
                    // An edit is carried out as delete then re-add, so the re-added entry moves to
                    // the end of both lists; the old subnet is freed as Remove frees it.
                    oldProfile.delete();
                    this.virtuals.RemoveAt(this.addresses.SelectedIndex);
                    this.addresses.Items.RemoveAt(this.addresses.SelectedIndex);
                    byte[] oaBytes = oldProfile.Address.GetAddressBytes();
                    if ((oaBytes[0] == 192) && (oaBytes[1] == 168))
                        this.subnets.Remove((int)oaBytes[2]);
                }
                bool saved = newAddress.save();
                this.virtuals.Add(newAddress);
                this.addresses.Items.Add(this.profileName.Text);
                // The subnet marked as used is the one of the address saved, in the 192.168.x.y
                // form that autoConfigure proposes.
                byte[] naBytes = goodAddress.GetAddressBytes();
                if ((naBytes[0] == 192) && (naBytes[1] == 168))
                    this.subnets[(int)naBytes[2]] = (int)naBytes[2];
                this.saveSubnets();
                this.profileName.Text = "Adapter";
                this.autoConfigure();
                // Clearing the selection makes the next Save create a new profile rather than
                // replace one. It also fires SelectedIndexChanged, which does nothing for -1.
                this.addresses.SelectedIndex = -1;
                if (saved)
                    System.Windows.Forms.MessageBox.Show("The new profile has successfully been loaded into the system!", "New Profile Configured!");
                else
                    System.Windows.Forms.MessageBox.Show("The new address is up, but its profile could not be saved and will not be loaded again.", "Error");
            }
            else
            {
                // A failed edit leaves the old profile as it was, its address up again.
                if (oldProfile != null)
                    oldProfile.commit();
                System.Windows.Forms.MessageBox.Show("The system was unable to generate the new address!", "Error");
            }

        }

        /// <summary>
        /// Hook to allow the creation of new profiles
        /// </summary>
        /// <param name="sender">The new button</param>
        /// <param name="e">The parameters for the event</param>
        private void newButton_Click(object sender, System.EventArgs e)
        {
            // Setting -1 makes the next Save add a profile instead of overwriting the selected
            // one.
            this.addresses.SelectedIndex = -1;
            this.profileName.Text = "Adapter";
            this.autoConfigure();
        }

        /// <summary>
        /// Hook to allow the removal of virtual addresses
        /// </summary>
        /// <param name="sender">The remove button</param>
        /// <param name="e">The parameters for the event</param>
        private void RemoveButton_Click(object sender, System.EventArgs e)
        {
            if (this.addresses.SelectedIndex != -1)
            {
                if (System.Windows.Forms.MessageBox.Show("This will perminantly remove the profile from the system.  Are you sure you want to do this?", "Remove Profile?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                // The address is read before delete and RemoveAt, while the index still refers to
                // this profile.
                IPAddress oldAddress = ((virtualAddress)this.virtuals[this.addresses.SelectedIndex]).Address;
                ((virtualAddress)this.virtuals[this.addresses.SelectedIndex]).delete();
                this.virtuals.RemoveAt(this.addresses.SelectedIndex);
                this.addresses.Items.RemoveAt(this.addresses.SelectedIndex);
                byte[] oaBytes = oldAddress.GetAddressBytes();
                // Only 192.168.x.y addresses free their third octet, since that is the only form
                // autoConfigure reserves. Any other address leaves the subnet set untouched.
                if ((oaBytes[0] == 192) && (oaBytes[1] == 168))
                {
                    // Remove the old subnet to allow for availability later on.
                    object okey = (int)oaBytes[2];
                    if (this.subnets.ContainsKey(okey))
                    {
                        this.subnets.Remove(okey);
                        this.saveSubnets();
                    }
                }
                this.profileName.Text = "Adapter";
                this.autoConfigure();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Please select a profile to remove.", "No Profile Selected");
            }
        }

        /// <summary>
        /// Hook to allow the loading of profile information when an item is selecte dfrom the list
        /// </summary>
        /// <param name="sender">The profile list</param>
        /// <param name="e">The parameters for the event</param>
        private void addresses_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.addresses.SelectedIndex != -1)
            {
                // Attempt to fill in the fields with the data from the profile
                // Name
                virtualAddress selected = (virtualAddress)this.virtuals[this.addresses.SelectedIndex];
                this.profileName.Text = selected.Name;
                // IP Address
                this.address.Text = selected.Address.ToString();
                // Subnet
                this.subnet.Text = selected.Subnet.ToString();
                // Attached Adapter
                int i;
                for (i = 0; i < this.adapters.Length; i++)
                {
                    // If no adapter's Index matches, i ends at adapters.Length and the check below
                    // leaves the previous adapter selection in place.
                    if (this.adapters[i].Index == selected.Adapter.Index)
                    {
                        break;
                    }
                }
                if (i < this.adapterList.Items.Count)
                {
                    this.adapterList.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Provides helpful entertaining text whenever the mouse hovers over a control
        /// </summary>
        /// <param name="sender">The control being hovered</param>
        /// <param name="e">The parameters for the event</param>
        private void hoverHelp(object sender, EventArgs e)
        {
            if (sender == this.addresses)
            {
                this.help.Text = "The list of adapter profiles that are already present on the system.  Each entry corresponds with an IP Address assigned to one of the adapters in this system.  Select any any of them to edit the profile, or click the new button to create a new one.";
            }
            else if (sender == this.profileName)
            {
                this.help.Text = "The name given to the profile that will be listed in the profile list.  This must be a unique name, however it is only for organizational purposes and will not effect the function of the profile.";
            }
            else if (sender == this.newButton)
            {
                this.help.Text = "Creates a new profile to add to the system.  This will clear the form to allow you to enter new values and create a new profile.";
            }
            else if (sender == this.RemoveButton)
            {
                this.help.Text = "Remove the selected profile from the system immediately.  As soon as this process is complete, the address will be taken offline and not loaded again.";
            }
            else if (sender == this.saveButton)
            {
                this.help.Text = "Save the data you have just entered into a profile and allow the new address to become active.";
            }
            else if (sender == this.adapterList)
            {
                this.help.Text = "Select the network adapter that you would like to configure a new IP Address for.  The selected adapter should be the one you expect the transmitter to connect through.";
            }
            else if ((sender == this.address) || (sender == this.addressLabel))
            {
                this.help.Text = "The new IP Address that you want to create and attach to the selected adapter.  This will be the address you should use in your camera's FTP Server setting.";
            }
            else if ((sender == this.subnet) || (sender == this.subnetLabel))
            {
                this.help.Text = "The subnet to associate with the IP Address listed above.  For the most part, you should usually use the default unless you have a reason to do otherwise.";
            }
            else if (sender == this.autoButton)
            {
                this.help.Text = "Automatically generate a new IP Address for use with this adapter.";
            }
        }

		/// <summary>
		/// The dialog slot is cleared when the dialog in it closes, not by the self-close of a
		/// duplicate instance in Load.
		/// </summary>
		private void virtualAddressEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			dialogLock.WaitOne();
			if (openDialog == this)
				openDialog = null;
			dialogLock.ReleaseMutex();
		}
    }
}
