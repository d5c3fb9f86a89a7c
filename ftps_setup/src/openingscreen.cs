namespace ftps_setup
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

	/// <summary>
	/// Borderless splash screen whose picture acts as the main menu, with clicks mapped to regions
	/// of the image.
	/// </summary>
	public class openingscreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public openingscreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(openingscreen));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(600, 400);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
			// 
			// openingscreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "openingscreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Welcome";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Closing the splash screen ends the application, and every wizard opens as a modal
			// dialog over it.
			Application.Run(new openingscreen());
		}

        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The hit boxes are pixel rectangles on the 600x400 image, so they must move if the
            // picture is redrawn.
            if (e.X >= 365 && e.X <= 455 && e.Y >= 35 && e.Y <= 70) {
                edituser_start newuser = new edituser_start();
                newuser.ShowDialog();
                newuser.Dispose();
            }
            else if (e.X >= 395 && e.X <= 485 && e.Y >= 90 && e.Y <= 125) {
                hosts_template service = new hosts_template();
                service.ShowDialog();
                service.Dispose();
            }
            else if (e.X >= 410 && e.X <= 515 && e.Y >= 150 && e.Y <= 190) {
                server_template globals = new server_template();
                globals.ShowDialog();
                globals.Dispose();
            }
            // Under Mono a dialog that ends by hiding itself leaves this form disabled, and the
            // picture would take no further clicks.
            this.Enabled = true;

            // This is a separate check, so the bottom-right 50x20 corner exits regardless of the
            // menu regions above.
            if (e.X >= 550 && e.Y >= 380) {
                Application.Exit();
            }
        }
	}
}
