/*
 * Shows the stored default PDF folder in a disabled text box, with picture-box Save and Back
 * buttons on a Windows Mobile form. Layout is done once in the constructor and again on each
 * resize after the first activation, scaling the 62-pixel buttons and the 12-pixel margin by the
 * factor from Common.ScaleObj. Pressing a button shows its highlight image over it. Save stores
 * the text through Common.SetDefaultPath and closes the form; Back only closes it.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using Microsoft.WindowsMobile.Status;

namespace AlleVo.MobiPDFScanner.Professional
{
    public class Options : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtPath;
        private PictureBox picbtnSave;
        private PictureBox picbtnSaveHL;
        private PictureBox picbtnBackHL;
        private PictureBox picbtnBack;
        private Label label1;

        /// <summary>
        /// Stays false until the first Activated event, so Resize events raised while the form is
        /// being built and maximized don't trigger a relayout.
        /// </summary>
        bool startRotating = false;
        /// <summary>
        /// Set to 1 while RotateOptionsScreen runs, so a nested Resize raised during the relayout
        /// is ignored instead of re-entering it.
        /// </summary>
        int resizeCount = 0;

        public Options()
        {
            InitializeComponent();
            RotateOptionsScreen();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            this.txtPath = new System.Windows.Forms.TextBox();
            this.picbtnSave = new System.Windows.Forms.PictureBox();
            this.picbtnSaveHL = new System.Windows.Forms.PictureBox();
            this.picbtnBackHL = new System.Windows.Forms.PictureBox();
            this.picbtnBack = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtPath
            // 
            this.txtPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.txtPath.Enabled = false;
            this.txtPath.ForeColor = System.Drawing.Color.Silver;
            this.txtPath.Location = new System.Drawing.Point(3, 23);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(234, 21);
            this.txtPath.TabIndex = 1;
            // 
            // picbtnSave
            // 
            this.picbtnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(44)))));
            this.picbtnSave.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSave.Image")));
            this.picbtnSave.Location = new System.Drawing.Point(0, 258);
            this.picbtnSave.Name = "picbtnSave";
            this.picbtnSave.Size = new System.Drawing.Size(62, 62);
            this.picbtnSave.Click += new System.EventHandler(this.picbtnSave_Click);
            this.picbtnSave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnSave_MouseDown);
            // 
            // picbtnSaveHL
            // 
            this.picbtnSaveHL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(44)))));
            this.picbtnSaveHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSaveHL.Image")));
            this.picbtnSaveHL.Location = new System.Drawing.Point(0, 190);
            this.picbtnSaveHL.Name = "picbtnSaveHL";
            this.picbtnSaveHL.Size = new System.Drawing.Size(62, 62);
            this.picbtnSaveHL.Visible = false;
            this.picbtnSaveHL.Click += new System.EventHandler(this.picbtnSave_Click);
            this.picbtnSaveHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnSave_MouseDown);
            // 
            // picbtnBackHL
            // 
            this.picbtnBackHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnBackHL.Image")));
            this.picbtnBackHL.Location = new System.Drawing.Point(159, 178);
            this.picbtnBackHL.Name = "picbtnBackHL";
            this.picbtnBackHL.Size = new System.Drawing.Size(62, 62);
            this.picbtnBackHL.Visible = false;
            this.picbtnBackHL.Click += new System.EventHandler(this.picbtnBack_Click);
            this.picbtnBackHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnBack_MouseDown);
            // 
            // picbtnBack
            // 
            this.picbtnBack.Image = ((System.Drawing.Image)(resources.GetObject("picbtnBack.Image")));
            this.picbtnBack.Location = new System.Drawing.Point(89, 258);
            this.picbtnBack.Name = "picbtnBack";
            this.picbtnBack.Size = new System.Drawing.Size(62, 62);
            this.picbtnBack.Click += new System.EventHandler(this.picbtnBack_Click);
            this.picbtnBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnBack_MouseDown);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Gainsboro;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 20);
            this.label1.Text = "Default PDF location:";
            // 
            // Options
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(44)))));
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picbtnBackHL);
            this.Controls.Add(this.picbtnBack);
            this.Controls.Add(this.picbtnSaveHL);
            this.Controls.Add(this.picbtnSave);
            this.Controls.Add(this.txtPath);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Options";
            this.Text = "MobiPDFScanner";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Options_Load);
            this.Activated += new System.EventHandler(this.Options_Activated);
            this.Resize += new System.EventHandler(this.Options_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides both highlights, so at most one shows after a MouseDown.
        /// </summary>
        private void ResetHighlight()
        {
            picbtnBackHL.Visible = false;
            picbtnSaveHL.Visible = false;
        }

        private void picbtnBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void picbtnBack_MouseDown(object sender, MouseEventArgs e)
        {
            ResetHighlight();
            picbtnBackHL.Visible = true;
        }

        private void Options_Load(object sender, EventArgs e)
        {
            txtPath.Text = Common.GetDefaultPath();
            
        }

        private void picbtnSave_Click(object sender, EventArgs e)
        {
            Common.SetDefaultPath(txtPath.Text);
            Close();
        }


        private void Options_Activated(object sender, EventArgs e)
        {
            startRotating = true;
        }

        private void Options_Resize(object sender, EventArgs e)
        {
            if (startRotating && resizeCount == 0)
            {
                resizeCount++;
                RotateOptionsScreen();
                resizeCount = 0;
            }
        }

        public void RotateOptionsScreen()
        {

            Size size = new Size(62, 62);
            int nGap = 12;

            int statusBarHeight = 0;
            decimal decScaleAmount = 0;

            Common.scaleImages sc = Common.scaleImages.None;
            // Supplies the scale factor and its direction. With None, the button size stays 62 and
            // the margin 12.
            Common.ScaleObj(this.Size, out decScaleAmount, out sc, out statusBarHeight);

            // Example: a factor of 1.5 scaling down gives 62/1.5 = 41.33, which Convert.ToInt32
            // rounds to 41, and a margin of 12/1.5 = 8 after the truncating cast.
            if (sc == Common.scaleImages.Down)
            {
                //resize everything;
                size = new Size(Convert.ToInt32(size.Width / decScaleAmount), Convert.ToInt32(size.Height / decScaleAmount));
                nGap = (int)(nGap / decScaleAmount);
            }

            if (sc == Common.scaleImages.Up)
            {

                size = new Size(Convert.ToInt32(size.Width * decScaleAmount), Convert.ToInt32(size.Height * decScaleAmount));
                nGap = (int)(nGap * decScaleAmount);
            }

            picbtnSave.Image = ImageCreator.ResizeImage(picbtnSave.Image, size);
            picbtnSaveHL.Image = ImageCreator.ResizeImage(picbtnSaveHL.Image, size);
            picbtnBack.Image = ImageCreator.ResizeImage(picbtnBack.Image, size);
            picbtnBackHL.Image = ImageCreator.ResizeImage(picbtnBackHL.Image, size);

            // Save sits bottom-left and Back is centred along the bottom; on a 240x320 form Back
            // lands at Left 89, Top 258. Each highlight copies its button's bounds so it overlays
            // it exactly.
            picbtnSave.Size = size;
            picbtnSave.Top = this.Height - picbtnSave.Height;
            picbtnSave.Left = 0;
            picbtnSaveHL.Bounds = picbtnSave.Bounds;

            picbtnBack.Size = size;
            picbtnBack.Top = this.Height - picbtnBack.Height;
            picbtnBack.Left = (this.Width - picbtnBack.Width) / 2;
            picbtnBackHL.Bounds = picbtnBack.Bounds;

            label1.Top = nGap;
            label1.Left = nGap;

            // Leaves one margin on each side; with a margin of 12 on a 240-wide form the box is
            // 216 wide.
            txtPath.Width = this.Width - (nGap * 2);

            txtPath.Top = nGap + label1.Height + 2;
            txtPath.Left = nGap;
        }

        private void picbtnSave_MouseDown(object sender, MouseEventArgs e)
        {
            ResetHighlight();
            picbtnSaveHL.Visible = true;
        }
    }
}
