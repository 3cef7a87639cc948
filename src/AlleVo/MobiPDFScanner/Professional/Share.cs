/*
 * Shows the PDF files in one fixed device folder as a full-screen list, each with its size, and
 * lets the user open a file in the device's viewer, email it as a Pocket Outlook attachment, or
 * delete it. Load fills the list and enables layout, and Resize then places the buttons, list and
 * heading using the ratio from Common.ScaleObj. Each list item holds the file name, a newline and
 * the size, and every action takes the text before that newline to build the file's path. Each of
 * the three buttons has a hidden highlight twin that its MouseDown shows, and F1, F2 and Escape
 * replay the same press-then-click sequence.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using SP.Controls;
using Process = System.Diagnostics.Process;

#endregion

namespace AlleVo.MobiPDFScanner.Professional
{
    public class Share : Form
    {
        /// <summary>
        /// Open, send and delete build their paths from a literal of this same folder plus a
        /// backslash, not from this constant, so both must change together.
        /// </summary>
        private const string PATH = @"\My Documents\My PDFs";
        private SP.Controls.ListBox lstFiles;
        private PictureBox picbtnBackHL;
        private PictureBox picbtnBack;
        private PictureBox picbtnDeleteHL;
        private PictureBox picbtnSendHL;
        private PictureBox picbtnDelete;
        private PictureBox picbtnSend;
        private IContainer components = null;
        private Label lblHeading = new Label();
        /// <summary>
        /// Set by Load and Activated; until then Resize does no layout.
        /// </summary>
        private bool startRotating = false;
        /// <summary>
        /// Set to 1 while Resize lays out, so a nested Resize call skips, and back to 0 afterwards.
        /// </summary>
        private int resizeCount = 0;
        /// <summary>
        /// Base row height at the designer size; Resize scales it by the same ratio as the buttons.
        /// </summary>
        private int itemHeight = 42;
        /// <summary>
        /// True for taps, where opening needs a second tap on the same item; false only while Enter
        /// forwards to the click handler.
        /// </summary>
        private bool checkIndex = true;
        /// <summary>
        /// Starts at -2 so it matches no SelectedIndex, not even -1, and the first tap never opens
        /// a file.
        /// </summary>
        private int lastIndex = -2;
        /// <summary>
        /// Set by the delete button; while true, the next list click opens nothing and only clears
        /// it.
        /// </summary>
        private bool delete = false;

        public Share()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Designer layout for a 240x320 client area; the highlight images start hidden at y=190,
        /// and Resize later moves them onto their buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Share));
            this.picbtnBackHL = new PictureBox();
            this.picbtnBack = new PictureBox();
            this.picbtnDeleteHL = new PictureBox();
            this.picbtnSendHL = new PictureBox();
            this.picbtnDelete = new PictureBox();
            this.picbtnSend = new PictureBox();
            this.lstFiles = new SP.Controls.ListBox();
            this.SuspendLayout();
            // 
            // picbtnBackHL
            // 
            this.picbtnBackHL.Image = ((Image)(resources.GetObject("picbtnBackHL.Image")));
            this.picbtnBackHL.Location = new Point(89, 190);
            this.picbtnBackHL.Name = "picbtnBackHL";
            this.picbtnBackHL.Size = new Size(62, 62);
            this.picbtnBackHL.Visible = false;
            this.picbtnBackHL.Click += new EventHandler(this.picbtnBack_Click);
            // 
            // picbtnBack
            // 
            this.picbtnBack.Image = ((Image)(resources.GetObject("picbtnBack.Image")));
            this.picbtnBack.Location = new Point(89, 258);
            this.picbtnBack.Name = "picbtnBack";
            this.picbtnBack.Size = new Size(62, 62);
            this.picbtnBack.Click += new EventHandler(this.picbtnBack_Click);
            this.picbtnBack.MouseDown += new MouseEventHandler(this.picbtnBack_MouseDown);
            // 
            // picbtnDeleteHL
            // 
            this.picbtnDeleteHL.Image = ((Image)(resources.GetObject("picbtnDeleteHL.Image")));
            this.picbtnDeleteHL.Location = new Point(175, 190);
            this.picbtnDeleteHL.Name = "picbtnDeleteHL";
            this.picbtnDeleteHL.Size = new Size(62, 62);
            this.picbtnDeleteHL.Visible = false;
            this.picbtnDeleteHL.Click += new EventHandler(this.picbtnDelete_Click);
            // 
            // picbtnSendHL
            // 
            this.picbtnSendHL.Image = ((Image)(resources.GetObject("picbtnSendHL.Image")));
            this.picbtnSendHL.Location = new Point(3, 190);
            this.picbtnSendHL.Name = "picbtnSendHL";
            this.picbtnSendHL.Size = new Size(62, 62);
            this.picbtnSendHL.Visible = false;
            this.picbtnSendHL.Click += new EventHandler(this.picbtnEmail_Click);
            // 
            // picbtnDelete
            // 
            this.picbtnDelete.Image = ((Image)(resources.GetObject("picbtnDelete.Image")));
            this.picbtnDelete.Location = new Point(178, 258);
            this.picbtnDelete.Name = "picbtnDelete";
            this.picbtnDelete.Size = new Size(62, 62);
            this.picbtnDelete.Click += new EventHandler(this.picbtnDelete_Click);
            this.picbtnDelete.MouseDown += new MouseEventHandler(this.picbtnDelete_MouseDown);
            // 
            // picbtnSend
            // 
            this.picbtnSend.Image = ((Image)(resources.GetObject("picbtnSend.Image")));
            this.picbtnSend.Location = new Point(0, 258);
            this.picbtnSend.Name = "picbtnSend";
            this.picbtnSend.Size = new Size(62, 62);
            this.picbtnSend.Click += new EventHandler(this.picbtnEmail_Click);
            this.picbtnSend.MouseDown += new MouseEventHandler(this.picbtnSend_MouseDown);
            // 
            // lstFiles
            // 
            this.lstFiles.BackColor = Color.FromArgb(100, 100, 100);
            this.lstFiles.BackgroundImage = null;
            this.lstFiles.EvenItemColor = Color.FromArgb(84, 84, 84);
            this.lstFiles.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.lstFiles.ForeColor = Color.FromArgb(211, 211, 211);
            this.lstFiles.LineColor = Color.FromArgb(100, 100, 100);
            this.lstFiles.Location = new Point(22, 21);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new Size(198, 210);
            this.lstFiles.TabIndex = 0;
            // 
            // Share
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(35, 37, 44);
            this.ClientSize = new Size(240, 320);
            this.Controls.Add(this.picbtnDeleteHL);
            this.Controls.Add(this.picbtnSendHL);
            this.Controls.Add(this.picbtnDelete);
            this.Controls.Add(this.picbtnSend);
            this.Controls.Add(this.picbtnBackHL);
            this.Controls.Add(this.picbtnBack);
            this.Controls.Add(this.lstFiles);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Location = new Point(0, 0);
            this.Name = "Share";
            this.Text = "Share";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Share_Load);
            this.Activated += new EventHandler(this.Share_Activated);
            this.KeyPress += new KeyPressEventHandler(this.Share_KeyPress);
            this.KeyUp += new KeyEventHandler(this.Share_KeyUp);
            this.Resize += new EventHandler(this.Share_Resize);
            this.KeyDown += new KeyEventHandler(this.Share_KeyDown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides all three highlights so at most one shows; nothing else hides them, so one stays
        /// visible after its button's click.
        /// </summary>
        private void ResetHighlight()
        {
            picbtnBackHL.Visible = false;
            picbtnSendHL.Visible = false;
            picbtnDeleteHL.Visible = false;
        }

        #region Form Code

        private void Share_Load(object sender, EventArgs e)
        {
            lblHeading.Text = PATH;
            lblHeading.Parent = this;
            lblHeading.Font = new Font("Tahoma", 8, FontStyle.Bold);
            lblHeading.ForeColor = Color.White;
            lblHeading.BackColor = BackColor;
            lblHeading.TextAlign = ContentAlignment.TopCenter;
            lblHeading.Height = 14;
            lblHeading.Width = 150;

            // Only files ending in .pdf directly in the folder are listed, in the order GetFiles
            // returns.
            string[] pdfs = Directory.GetFiles(PATH, "*.pdf");

            lstFiles.ItemHeight = itemHeight;
            lstFiles.WrapText = false;
            lstFiles.TruncateText = false;

            foreach (string pdf in pdfs)
            {
                FileInfo thepdf = new FileInfo(pdf);
                long length = thepdf.Length;
                decimal shownLength = length;
                string unit = "";
                // Lengths from 1048576 up to 1073741823 bytes show in MB, e.g. 2621440 bytes
                // becomes 2.5 MB.
                if (length < 1073741824 && length >= 1048576)
                {
                    unit = " MB";
                    shownLength = decimal.Round(shownLength / 1024 / 1024, 2);
                }
                // Lengths from 1024 up to 1048575 show in KB rounded to two places, e.g. 1536
                // becomes 1.5 KB.
                if (length < 1048576 && length >= 1024)
                {
                    unit = " KB";
                    shownLength = decimal.Round(shownLength / 1024, 2);
                }
                // Under 1024 the raw byte count is kept, e.g. "500 B".
                if (length < 1024)
                {
                    unit = " B";
                }

                // The newline separates name from size; every handler recovers the name with
                // Substring up to IndexOf('\n').
                lstFiles.Items.Add(Path.GetFileName(pdf) + "\n" + shownLength.ToString() + unit);
            }

            lstFiles.Click += new EventHandler(lstFiles_Click);
            lstFiles.KeyUp += new KeyEventHandler(lstFiles_KeyUp);

            startRotating = true;
        }

        void lstFiles_KeyUp(object sender, KeyEventArgs e)
        {
            // Recording the selection on every key release means moving with the keys and then
            // tapping the selected item opens it at once.
            lastIndex = lstFiles.SelectedIndex;
            if (e.KeyCode == Keys.Enter)
            {
                // Clears checkIndex so the click handler opens the file without the second-tap
                // check, then restores it for later taps.
                checkIndex = false;
                lstFiles_Click(sender, null);
                checkIndex = true;
            }
        }

        private void lstFiles_Click(object sender, EventArgs e)
        {
            // A list click right after the delete button is consumed here, with the flag reset at
            // the end.
            if (!delete)
            {
                try
                {
                    if (lstFiles.SelectedIndex != -1 && (lstFiles.SelectedIndex <= lstFiles.Items.Count - 1))
                    {
                        if (checkIndex)
                        {
                            // A tap opens only when it lands on the item already recorded, so the
                            // first tap selects and a second tap on the same row opens.
                            if (lastIndex == lstFiles.SelectedIndex)
                            {
                                System.Diagnostics.Process.Start(@"\My Documents\My PDFs\" +
                                    lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n')), null);
                            }
                        }
                        else
                        {
                            System.Diagnostics.Process.Start(@"\My Documents\My PDFs\" +
                                lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n')), null);
                        }

                        lastIndex = lstFiles.SelectedIndex;
                    }
                }
                catch (Win32Exception)
                {
                    // Process.Start raises Win32Exception when no program is registered for the
                    // file.
                    MessageBox.Show("Cannot open the PDF as no PDF viewer is installed on this device.");
                }
            }
            delete = false;
        }

        private void Share_Resize(object sender, EventArgs e)
        {
            // Runs only after Load has filled the list and only when not already inside this
            // method.
            if (startRotating && resizeCount == 0)
            {
                resizeCount++;
                Size newSize = new Size(62, 62);
                Common.scaleImages scaleImages = Common.scaleImages.None;
                int statusBarHeight = 0;
                decimal ratio;

                Size headingSize = new Size(150, 14);

                int iconSize = 12;

                // Supplies the ratio and the direction to scale; with None the base sizes below
                // are kept.
                Common.ScaleObj(Size, out ratio, out scaleImages, out statusBarHeight);

                // ratio comes from Common.ScaleObj. For example, with Up and 1.5, the buttons
                // become 93x93 and rows 63 high. With Down and 1.5, the buttons become 41x41,
                // since 62/1.5 rounds to 41, and rows 28 high. Convert.ToInt32 rounds, while the
                // int casts truncate.
                if (scaleImages == Common.scaleImages.Down)
                {
                    newSize = new Size(Convert.ToInt32(newSize.Width / ratio),
                         Convert.ToInt32(newSize.Height / ratio));

                    headingSize = new Size(Convert.ToInt32(headingSize.Width / ratio),
                         Convert.ToInt32(headingSize.Height / ratio));

                    iconSize = (int)(iconSize / ratio);

                    lstFiles.ItemHeight = (int)(itemHeight / ratio);
                }

                if (scaleImages == Common.scaleImages.Up)
                {
                    newSize = new Size(Convert.ToInt32(newSize.Width * ratio),
                         Convert.ToInt32(newSize.Height * ratio));

                    headingSize = new Size(Convert.ToInt32(headingSize.Width * ratio),
                         Convert.ToInt32(headingSize.Height * ratio));

                    iconSize = (int)(iconSize * ratio);

                    lstFiles.ItemHeight = (int)(itemHeight * ratio);
                }
                lblHeading.Size = headingSize;
                // Each image is resized from its current image, not the resource, so each layout
                // pass works on the previous result.
                picbtnSend.Image = ImageCreator.ResizeImage(picbtnSend.Image, newSize);
                picbtnSendHL.Image = ImageCreator.ResizeImage(picbtnSendHL.Image, newSize);
                picbtnDelete.Image = ImageCreator.ResizeImage(picbtnDelete.Image, newSize);
                picbtnDeleteHL.Image = ImageCreator.ResizeImage(picbtnDeleteHL.Image, newSize);
                picbtnBack.Image = ImageCreator.ResizeImage(picbtnBack.Image, newSize);
                picbtnBackHL.Image = ImageCreator.ResizeImage(picbtnBackHL.Image, newSize);

                picbtnSend.Size = newSize;
                // Send sits at the bottom-left, Back centered, Delete at the bottom-right; each
                // highlight copies its button's bounds so it covers it exactly.
                picbtnSend.Top = Height - picbtnSend.Height;
                picbtnSend.Left = 0;
                picbtnSendHL.Bounds = picbtnSend.Bounds;

                picbtnBack.Size = newSize;
                picbtnBack.Top = Height - picbtnBack.Height;
                picbtnBack.Left = (Width - picbtnBack.Width) / 2;
                picbtnBackHL.Bounds = picbtnBack.Bounds;

                picbtnDelete.Size = newSize;
                picbtnDelete.Top = Height - picbtnDelete.Height;
                picbtnDelete.Left = Width - picbtnDelete.Width;
                picbtnDeleteHL.Bounds = picbtnDelete.Bounds;

                int margin = 0;

                lstFiles.Left = margin;
                lstFiles.Width = Width - margin * 2;
                // With margin 0 the list spans the full width and ends at the buttons' top,
                // leaving a 40-pixel strip above it; e.g. Height 320 and 62-pixel buttons give a
                // list 218 high at Top 40.
                lstFiles.Height = Height - newSize.Height - margin - 40;
                lstFiles.Top = Height - newSize.Height - lstFiles.Height;

                // Centers the heading in that 40-pixel strip; a 14-pixel heading gets Top 13.
                lblHeading.Top = lstFiles.Top / 2 - lblHeading.Height / 2;
                lblHeading.Left = Width / 2 - lblHeading.Width / 2;

                resizeCount = 0;
            }
        }

        private void picbtnEmail_Click(object sender, EventArgs e)
        {
            if (lstFiles.SelectedIndex != -1)
            {
                // The compose form opens with the file name as subject and the file attached;
                // sending is left to the user.
                EmailMessage email = new EmailMessage();
                email.BodyText = "\n\n(Sent from MobiPDFScanner™)";
                email.Subject = lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n'));
                Attachment att = new Attachment(@"\My Documents\My PDFs\" + lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n')));
                email.Attachments.Add(att);
                MessagingApplication.DisplayComposeForm(email);
            }
            else
            {
                MessageBox.Show("Please select a PDF to send.");
            }
        }

        private void picbtnDelete_Click(object sender, EventArgs e)
        {
            // Set before anything else so a list click raised alongside this press does not open
            // the file.
            delete = true;
            if (lstFiles.SelectedIndex != -1)
            {
                // The second button, No, is the default, so a stray confirm does not delete.
                if (MessageBox.Show("Are you sure you want to permanently delete " + lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n')) + " from your device?", "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        // The list item is removed only after File.Delete succeeds, so on failure
                        // the item is still selected and its name can be shown below.
                        File.Delete(@"\My Documents\My PDFs\" + lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n')));
                        lstFiles.Items.Remove(lstFiles.Items[lstFiles.SelectedIndex]);
                    }
                    catch
                    {
                        MessageBox.Show(lstFiles.Items[lstFiles.SelectedIndex].Text.Substring(0, lstFiles.Items[lstFiles.SelectedIndex].Text.IndexOf('\n')) + " is currently in use by another application. Please close all applications that are using the file before deleting it.", "File In Use", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    delete = true;
                }
            }
            else
            {
                MessageBox.Show("Please select a PDF to delete.");
            }
        }

        private void picbtnBack_Click(object sender, EventArgs e)
        {
            // Needs Owner to be set by the form that opened this one; it is shown before this form
            // closes and is disposed.
            Owner.Show();
            this.Close();
            this.Dispose();
        }

        #endregion

        #region Image Highlights

        private void picbtnSend_MouseDown(object sender, MouseEventArgs e)
        {
            ResetHighlight();
            picbtnSendHL.Visible = true;
        }

        private void picbtnBack_MouseDown(object sender, MouseEventArgs e)
        {
            ResetHighlight();
            picbtnBackHL.Visible = true;
        }

        private void picbtnDelete_MouseDown(object sender, MouseEventArgs e)
        {
            ResetHighlight();
            picbtnDeleteHL.Visible = true;
        }

        #endregion

        #region Keypress

        private void Share_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // Shows the highlight, lets it paint through DoEvents, then runs the same action a
                // tap would; the handlers ignore their event arguments, so null is passed.
                picbtnSend_MouseDown(sender, null);
                Application.DoEvents();
                picbtnEmail_Click(sender, null);
            }
            if (e.KeyCode == Keys.F2)
            {
                picbtnDelete_MouseDown(sender, null);
                Application.DoEvents();
                picbtnDelete_Click(sender, null);
            }
        }



        private void Share_Activated(object sender, EventArgs e)
        {
            // Re-enables layout whenever the form comes back to the front.
            startRotating = true;
        }

        private void Share_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void Share_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape; with KeyPreview on, the form sees it before the list and
            // treats it as Back.
            if (e.KeyChar == 27)
            {
                e.Handled = true;
                picbtnBack_MouseDown(null, null);
                Application.DoEvents();
                picbtnBack_Click(null, null);
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Releases designer components; the images assigned in Resize are not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
