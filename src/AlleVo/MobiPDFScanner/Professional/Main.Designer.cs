using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Security;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.WindowsMobile;
using Microsoft.WindowsMobile.Forms;
using Microsoft.WindowsMobile.Status;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;

namespace AlleVo.MobiPDFScanner.Professional
{
    public class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.scanStartBox = new System.Windows.Forms.PictureBox();
            this.OptionsBox = new System.Windows.Forms.PictureBox();
            this.ExitBox = new System.Windows.Forms.PictureBox();
            this.footer = new System.Windows.Forms.PictureBox();
            this.ExitBoxHL = new System.Windows.Forms.PictureBox();
            this.OptionBoxHL = new System.Windows.Forms.PictureBox();
            this.scanStartBoxHL = new System.Windows.Forms.PictureBox();
            this.scanContinueBoxHL = new System.Windows.Forms.PictureBox();
            this.scanContinueBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // scanStartBox
            // 
            this.scanStartBox.Image = ((System.Drawing.Image)(resources.GetObject("scanStartBox.Image")));
            this.scanStartBox.Location = new System.Drawing.Point(11, 11);
            this.scanStartBox.Name = "scanStartBox";
            this.scanStartBox.Size = new System.Drawing.Size(218, 90);
            this.scanStartBox.Click += new System.EventHandler(this.CaptureBox_Click);
            this.scanStartBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CaptureBox_MouseDown);
            // 
            // OptionsBox
            // 
            this.OptionsBox.Image = ((System.Drawing.Image)(resources.GetObject("OptionsBox.Image")));
            this.OptionsBox.Location = new System.Drawing.Point(11, 107);
            this.OptionsBox.Name = "OptionsBox";
            this.OptionsBox.Size = new System.Drawing.Size(218, 90);
            this.OptionsBox.Click += new System.EventHandler(this.OptionsBox_Click);
            this.OptionsBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OptionsBox_MouseDown);
            // 
            // ExitBox
            // 
            this.ExitBox.Image = ((System.Drawing.Image)(resources.GetObject("ExitBox.Image")));
            this.ExitBox.Location = new System.Drawing.Point(11, 203);
            this.ExitBox.Name = "ExitBox";
            this.ExitBox.Size = new System.Drawing.Size(218, 90);
            this.ExitBox.Click += new System.EventHandler(this.ExitBox_Click);
            this.ExitBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExitBox_MouseDown);
            // 
            // footer
            // 
            this.footer.Image = ((System.Drawing.Image)(resources.GetObject("footer.Image")));
            this.footer.Location = new System.Drawing.Point(11, 299);
            this.footer.Name = "footer";
            this.footer.Size = new System.Drawing.Size(200, 26);
            // 
            // ExitBoxHL
            // 
            this.ExitBoxHL.Image = ((System.Drawing.Image)(resources.GetObject("ExitBoxHL.Image")));
            this.ExitBoxHL.Location = new System.Drawing.Point(77, 203);
            this.ExitBoxHL.Name = "ExitBoxHL";
            this.ExitBoxHL.Size = new System.Drawing.Size(218, 90);
            this.ExitBoxHL.Visible = false;
            this.ExitBoxHL.Click += new System.EventHandler(this.ExitBox_Click);
            // 
            // OptionBoxHL
            // 
            this.OptionBoxHL.Image = ((System.Drawing.Image)(resources.GetObject("OptionBoxHL.Image")));
            this.OptionBoxHL.Location = new System.Drawing.Point(77, 107);
            this.OptionBoxHL.Name = "OptionBoxHL";
            this.OptionBoxHL.Size = new System.Drawing.Size(218, 90);
            this.OptionBoxHL.Visible = false;
            this.OptionBoxHL.Click += new System.EventHandler(this.OptionsBox_Click);
            // 
            // scanStartBoxHL
            // 
            this.scanStartBoxHL.Image = ((System.Drawing.Image)(resources.GetObject("scanStartBoxHL.Image")));
            this.scanStartBoxHL.Location = new System.Drawing.Point(77, 153);
            this.scanStartBoxHL.Name = "scanStartBoxHL";
            this.scanStartBoxHL.Size = new System.Drawing.Size(218, 90);
            this.scanStartBoxHL.Click += new System.EventHandler(this.CaptureBox_Click);
            // 
            // scanContinueBoxHL
            // 
            this.scanContinueBoxHL.Image = ((System.Drawing.Image)(resources.GetObject("scanContinueBoxHL.Image")));
            this.scanContinueBoxHL.Location = new System.Drawing.Point(-89, 20);
            this.scanContinueBoxHL.Name = "scanContinueBoxHL";
            this.scanContinueBoxHL.Size = new System.Drawing.Size(218, 90);
            this.scanContinueBoxHL.Visible = false;
            this.scanContinueBoxHL.Click += new System.EventHandler(this.CaptureBox_Click);
            // 
            // scanContinueBox
            // 
            this.scanContinueBox.Image = ((System.Drawing.Image)(resources.GetObject("scanContinueBox.Image")));
            this.scanContinueBox.Location = new System.Drawing.Point(0, 11);
            this.scanContinueBox.Name = "scanContinueBox";
            this.scanContinueBox.Size = new System.Drawing.Size(218, 90);
            this.scanContinueBox.Visible = false;
            this.scanContinueBox.Click += new System.EventHandler(this.CaptureBox_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 22);
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(37)), ((System.Byte)(44)));
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OptionBoxHL);
            this.Controls.Add(this.OptionsBox);
            this.Controls.Add(this.scanContinueBoxHL);
            this.Controls.Add(this.scanContinueBox);
            this.Controls.Add(this.footer);
            this.Controls.Add(this.scanStartBoxHL);
            this.Controls.Add(this.ExitBoxHL);
            this.Controls.Add(this.ExitBox);
            this.Controls.Add(this.scanStartBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "Main";
            this.Text = "MobiPDFScanner";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.Activated += new System.EventHandler(this.Main_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Main_KeyUp);
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        public Main()
        {
            InitializeComponent();
            RotateMenuScreen(true);
            if (!System.IO.Directory.Exists(applicationPath + "\\Images"))
            {
                System.IO.Directory.CreateDirectory(applicationPath + "\\Images\\");
            }
            if (!SystemState.CameraPresent)
            {
                System.Windows.Forms.MessageBox.Show("Camera not found");
            }
        }
        #region Variables Declaration
        private String applicationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        enum activeMenuItem
        {
            StartScan = 0,
            ContinueScan = 1,
            Options = 2,
            Exit = 3
        }
        private activeMenuItem activeItem = activeMenuItem.StartScan;
        private bool startResizing = false;//Flag to check picure boxes resize reqd
        private bool scanContinue = false;//Flag to check if picture boxes are active
        private bool runActivation = false;
        private bool isTrialVersion = true;
        private int resizeCount = 0;
        private bool startRotating = false;
        #endregion Variables Declaration

        void Main_Activated(object sender, EventArgs e)
        {
            if (runActivation)
            {
                SetScanButton();
            }
            startResizing = true;
            startRotating = true;
        }

        #region Move thru menu using DPad

        void Main_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Down || e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                ResetHighlight();
                if (activeItem == activeMenuItem.StartScan || activeItem == activeMenuItem.ContinueScan)
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Down)
                    {
                        OptionBoxHL.Visible = true;
                        activeItem = activeMenuItem.Options;
                    }
                    else
                    {
                        ExitBoxHL.Visible = true;
                        activeItem = activeMenuItem.Exit;
                    }
                }
                else if (activeItem == activeMenuItem.Options)
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Down)
                    {
                        ExitBoxHL.Visible = true;
                        activeItem = activeMenuItem.Exit;
                    }
                    else
                    {
                        if (scanContinue)
                        {
                            scanContinueBoxHL.Visible = true;
                            activeItem = activeMenuItem.ContinueScan;
                        }
                        else
                        {
                            scanStartBoxHL.Visible = true;
                            activeItem = activeMenuItem.StartScan;
                        }
                    }
                }
                else if (activeItem == activeMenuItem.Exit)
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Down)
                    {
                        if (scanContinue)
                        {
                            scanContinueBoxHL.Visible = true;
                            activeItem = activeMenuItem.ContinueScan;
                        }
                        else
                        {
                            scanStartBoxHL.Visible = true;
                            activeItem = activeMenuItem.StartScan;
                        }
                    }
                    else
                    {
                        OptionBoxHL.Visible = true;
                        activeItem = activeMenuItem.Options;
                    }
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                if (activeItem == activeMenuItem.StartScan || activeItem == activeMenuItem.ContinueScan)
                {
                    CaptureBox_Click(null, null);
                }
                else if (activeItem == activeMenuItem.Options)
                {
                    OptionsBox_Click(null, null);
                }
                else if (activeItem == activeMenuItem.Exit)
                {
                    ExitBox_Click(null, null);
                }
                else
                    SetScanButton();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                Options frmOptions = new Options();
                frmOptions.Owner = this;
                frmOptions.ShowDialog();
                frmOptions.Dispose();
                SetScanButton();
            }

        }
        #endregion

        #region Coding for time restricted access to trial version


        public static string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }


        public static string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            string returnValue = System.Text.ASCIIEncoding.ASCII.GetString(encodedDataAsBytes, 0, encodedDataAsBytes.Length);
            return returnValue;
        }
        public string SetDate()
        {
            Microsoft.Win32.RegistryKey sKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software");
            sKey = sKey.CreateSubKey("Microsoft");
            sKey = sKey.CreateSubKey("Windows");

            string instDate = System.DateTime.Now.ToString("yyyyMMddHHmm");

            bool datePresent = false;
            string[] names = sKey.GetValueNames();
            foreach (string sTemp in names)
            {
                if (EncodeTo64("Start") == sTemp)
                {
                    datePresent = true;
                    break;
                }
            }

            if (!datePresent)
            {
                sKey.SetValue(EncodeTo64("Start"), EncodeTo64(instDate));
            }
            else
            {
                instDate = DecodeFrom64(sKey.GetValue(EncodeTo64("Start")).ToString());
            }
            sKey.Close();
            sKey = null;
            return instDate;
        }
        public bool ApplicationIsLocked(bool Lock)
        {
            Microsoft.Win32.RegistryKey sKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software");
            sKey = sKey.CreateSubKey("Microsoft");
            sKey = sKey.CreateSubKey("Windows");

            bool islock = false;
            if (Lock)
            {
                sKey.SetValue(EncodeTo64("locked"), EncodeTo64("true"));
                islock = true;
            }
            else
            {
                try
                {
                    if (sKey.GetValue(EncodeTo64("locked")).ToString().Trim() == "")
                    {
                        islock = true;
                    }
                    else
                    {
                        islock = Convert.ToBoolean((DecodeFrom64(sKey.GetValue(EncodeTo64("locked")).ToString())));
                    }
                }
                catch
                {
                    islock = false;
                }
            }
            sKey.Close();
            sKey = null;
            return islock;
        }
        #endregion


        #region Main_Load
        private void Main_Load(object sender, EventArgs e)
        {
            int trialDays = 0;
            //--Trial control programming
            if (isTrialVersion)
            {
                string ErrorMsg = "Your trial version of MobiPDFScanner™ has expired. Please visit www.scannerapp.example to find out more about the full version of this product.";
                try
                {

                    string restoreTemp = SetDate();
                    DateTime tmpFiledate = new DateTime(
                     System.Convert.ToInt32(restoreTemp.Substring(0, 4))
                     , System.Convert.ToInt32(restoreTemp.Substring(4, 2))
                     , System.Convert.ToInt32(restoreTemp.Substring(6, 2))
                     , System.Convert.ToInt32(restoreTemp.Substring(8, 2))
                     , System.Convert.ToInt32(restoreTemp.Substring(10, 2))
                     , 0
                     );

                    TimeSpan daysDiff = System.DateTime.Now - tmpFiledate;
                    trialDays = daysDiff.Days;
                    if (trialDays < 0)
                    {
                        trialDays = trialDays * (-1);
                    }
                    trialDays = 15 - trialDays;
                    if (trialDays < 0)
                    {
                        trialDays = 0;
                    }
                    if (daysDiff.Days > 15 || daysDiff.Days < -15)
                    {
                        //If days diff is more than 15 apply this actions

                        ApplicationIsLocked(true);
                        System.Windows.Forms.MessageBox.Show(ErrorMsg);
                        Application.Exit();
                        return;
                    }
                    else
                    {
                        if (ApplicationIsLocked(false))
                        {
                            //If days diff works fine but the key locked is present,
                            //may be someone did copy once config files then copies him again
                            System.Windows.Forms.MessageBox.Show(ErrorMsg);
                            Application.Exit();
                            return;
                        }
                    }
                }
                catch
                {
                    ApplicationIsLocked(true);
                    System.Windows.Forms.MessageBox.Show(ErrorMsg);
                    Application.Exit();
                    return;
                }
            }

            if (activeItem == activeMenuItem.ContinueScan || activeItem == activeMenuItem.StartScan || activeItem == activeMenuItem.Options)
            {
                SetScanButton();
            }
            runActivation = true;
            if (!System.IO.Directory.Exists("\\My Documents\\My PDFs"))
            {
                System.IO.Directory.CreateDirectory("\\My Documents\\My PDFs");
            }
            if (isTrialVersion)
            {
                System.Windows.Forms.MessageBox.Show("You have " + trialDays.ToString() + " days remaining of your trial period. Visit www.scannerapp.example for more information about the full version of this product.");
            }
        }
        #endregion

        #region ResizeEvents

        void Main_Resize(object sender, EventArgs e)
        {
            if (startRotating)
            {
                if (resizeCount == 0)
                {
                    resizeCount++;
                    RotateMenuScreen(false);
                    resizeCount = 0;
                }
            }
        }
        #endregion

        #region Common functions
        private void SetScanButton()
        {
            ResetHighlight();
            DirectoryInfo sourceDirectory = new DirectoryInfo(applicationPath + "\\Images\\");
            FileInfo[] dirImageFiles = sourceDirectory.GetFiles("PDFImage*.jpg");
            if (dirImageFiles.Length > 0)
            {
                scanContinue = true;
                if (activeItem == activeMenuItem.ContinueScan || activeItem == activeMenuItem.StartScan)
                {
                    scanContinueBoxHL.Visible = true;
                    activeItem = activeMenuItem.ContinueScan;
                }
                else
                {
                    scanContinueBox.Visible = true;
                }
            }
            else
            {
                scanContinue = false;
                if (activeItem == activeMenuItem.ContinueScan || activeItem == activeMenuItem.StartScan)
                {
                    scanStartBoxHL.Visible = true;
                    activeItem = activeMenuItem.StartScan;
                }
                else
                {
                    scanStartBox.Visible = true;
                }
            }
            if (activeItem == activeMenuItem.Options)
            {
                OptionBoxHL.Visible = true;
            }
            if (activeItem == activeMenuItem.Exit)
            {
                ExitBoxHL.Visible = true;
            }
            Application.DoEvents();
        }
        #endregion

        #region Camera Capture
        private void CaptureBox_Click(object sender, EventArgs e)
        {
            startResizing = false;
            try
            {
                if (!System.IO.Directory.Exists(applicationPath + "\\Images"))
                {
                    System.IO.Directory.CreateDirectory(applicationPath + "\\Images\\");
                }
                DirectoryInfo sourceDirectory = new DirectoryInfo(applicationPath + "\\Images\\");
                FileInfo[] dirImageFiles = sourceDirectory.GetFiles("PDFImage*.jpg");
                if (dirImageFiles.Length > 0)
                {
                    activeItem = activeMenuItem.ContinueScan;
                    SetScanButton();
                    PagePreview frmPreview = new PagePreview();
                    frmPreview.Owner = this;
                    frmPreview.ShowDialog();
                    this.BringToFront();
                    this.Focus();
                    SetScanButton();
                }
                else
                {
                    activeItem = activeMenuItem.StartScan;
                    Common mngCommon = new Common();
                    string capturedFileName = mngCommon.CaptureCamera(new Size(1280, 960), applicationPath, this);
                    mngCommon = null;
                    if (System.IO.File.Exists(capturedFileName))
                    {
                        PagePreview frmPreview = new PagePreview();
                        frmPreview.Owner = this;
                        frmPreview.ShowDialog();

                        this.Focus();
                        SetScanButton();
                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            startResizing = true;
        }
        #endregion

        #region Events
        private void CaptureBox_MouseDown(object sender, MouseEventArgs e)
        {
            SetScanButton();
        }

        private void OptionsBox_Click(object sender, EventArgs e)
        {
            Share frmShare = new Share();
            frmShare.Owner = this;
            frmShare.ShowDialog();
            SetScanButton();
        }

        private void OptionsBox_MouseDown(object sender, MouseEventArgs e)
        {
            activeItem = activeMenuItem.Options;
            ResetHighlight();
            OptionBoxHL.Visible = true;
        }

        private void ExitBox_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void ExitBox_MouseDown(object sender, MouseEventArgs e)
        {
            activeItem = activeMenuItem.Exit;
            ResetHighlight();
            ExitBoxHL.Visible = true;
        }
        #endregion
        private void ResetHighlight()
        {
            scanContinueBoxHL.Visible = false;
            scanStartBoxHL.Visible = false;
            OptionBoxHL.Visible = false;
            ExitBoxHL.Visible = false;
            scanContinueBox.Visible = false;
            scanStartBox.Visible = false;
            if (scanContinue)
            {
                scanContinueBox.Visible = true;
            }
            else
            {
                scanStartBox.Visible = true;
            }
        }
        #region Resizing of menu items
        public void RotateMenuScreen(bool resizeImages)
        {
            Size scanStartBoxsize = new Size(218, 90);
            Size footersize = new Size(200, 26);

            int rightMargin = 11;
            int tabsMargin = 9;
            int statusBarHeight = 0;
            int optionsMargin = 27 + 21;
            int optionTop = 55 + 21;
            int exitTop = 113 + 21;
            int footerRightMargin = 7;

            decimal scalingFactor = 0;
            Common.scaleImages scaleFlag = Common.scaleImages.None;
            Common.ScaleObj(this.Size, out scalingFactor, out scaleFlag, out statusBarHeight);
            if (scaleFlag == Common.scaleImages.Down)
            {
                scanStartBoxsize = new Size(Convert.ToInt32(scanStartBoxsize.Width / scalingFactor), Convert.ToInt32(scanStartBoxsize.Height / scalingFactor));
                footersize = new Size(Convert.ToInt32(footersize.Width / scalingFactor), Convert.ToInt32(footersize.Height / scalingFactor));

                rightMargin = Convert.ToInt32(rightMargin / scalingFactor);
                tabsMargin = Convert.ToInt32(tabsMargin / scalingFactor);

                footerRightMargin = Convert.ToInt32(footerRightMargin / scalingFactor);

                optionsMargin = Convert.ToInt32(optionsMargin / scalingFactor);

                optionTop = Convert.ToInt32(optionTop / scalingFactor);
                exitTop = Convert.ToInt32(exitTop / scalingFactor);
            }

            if (scaleFlag == Common.scaleImages.Up)
            {
                scanStartBoxsize = new Size(Convert.ToInt32(scanStartBoxsize.Width * scalingFactor), Convert.ToInt32(scanStartBoxsize.Height * scalingFactor));
                footersize = new Size(Convert.ToInt32(footersize.Width * scalingFactor), Convert.ToInt32(footersize.Height * scalingFactor));

                rightMargin = Convert.ToInt32(rightMargin * scalingFactor);
                tabsMargin = Convert.ToInt32(tabsMargin * scalingFactor);

                footerRightMargin = Convert.ToInt32(footerRightMargin * scalingFactor);

                optionsMargin = Convert.ToInt32(optionsMargin * scalingFactor);

                optionTop = Convert.ToInt32(optionTop * scalingFactor);
                exitTop = Convert.ToInt32(exitTop * scalingFactor);
            }

            if (resizeImages)
            {
                scanStartBox.Size = scanStartBoxsize;
                OptionsBox.Size = scanStartBoxsize;
                ExitBox.Size = scanStartBoxsize;
                footer.Size = footersize;


                scanStartBox.Image = ImageCreator.ResizeImage(scanStartBox.Image, scanStartBoxsize);
                scanStartBoxHL.Image = ImageCreator.ResizeImage(scanStartBoxHL.Image, scanStartBoxsize);
                scanContinueBox.Image = ImageCreator.ResizeImage(scanContinueBox.Image, scanStartBoxsize);
                scanContinueBoxHL.Image = ImageCreator.ResizeImage(scanContinueBoxHL.Image, scanStartBoxsize);

                OptionsBox.Image = ImageCreator.ResizeImage(OptionsBox.Image, scanStartBoxsize);
                OptionBoxHL.Image = ImageCreator.ResizeImage(OptionBoxHL.Image, scanStartBoxsize);

                ExitBox.Image = ImageCreator.ResizeImage(ExitBox.Image, scanStartBoxsize);
                ExitBoxHL.Image = ImageCreator.ResizeImage(ExitBoxHL.Image, scanStartBoxsize);

                footer.Image = ImageCreator.ResizeImage(footer.Image, footersize);
            }

            if (this.Width > this.Height)
            {
                scanStartBox.Bounds = new Rectangle(rightMargin, 0, scanStartBox.Width, scanStartBox.Height);
                scanStartBoxHL.Bounds = scanStartBox.Bounds;
                scanContinueBox.Bounds = scanStartBox.Bounds;
                scanContinueBoxHL.Bounds = scanStartBox.Bounds;
                OptionsBox.Bounds = new Rectangle(
                    ((this.Width / 2) - (OptionsBox.Width / 2)) + optionsMargin, optionTop, OptionsBox.Width, OptionsBox.Height);
                OptionBoxHL.Bounds = OptionsBox.Bounds;
                ExitBox.Bounds = new Rectangle(rightMargin, exitTop, ExitBox.Width, ExitBox.Height);
                ExitBoxHL.Bounds = ExitBox.Bounds;
                footer.Bounds = new Rectangle(Width - footer.Width - footerRightMargin, Height - footer.Height - footerRightMargin, footer.Width, footer.Height);
            }
            else if (this.Width < this.Height || this.Width == this.Height)
            {
                scanStartBox.Bounds = new Rectangle(rightMargin, tabsMargin, scanStartBox.Width, scanStartBox.Height);
                scanStartBoxHL.Bounds = scanStartBox.Bounds;
                scanContinueBox.Bounds = scanStartBox.Bounds;
                scanContinueBoxHL.Bounds = scanStartBox.Bounds;
                OptionsBox.Bounds = new Rectangle(rightMargin, scanStartBox.Top + scanStartBox.Height, OptionsBox.Width, OptionsBox.Height);
                OptionBoxHL.Bounds = OptionsBox.Bounds;
                ExitBox.Bounds = new Rectangle(rightMargin, OptionsBox.Top + OptionsBox.Height, ExitBox.Width, ExitBox.Height);
                ExitBoxHL.Bounds = ExitBox.Bounds;
                footer.Bounds = new Rectangle((Width - footer.Width) / 2, Height - footer.Height - footerRightMargin, footer.Width, footer.Height);
            }
        }

        #endregion
        #region Object Declarartion
        private System.Windows.Forms.PictureBox scanStartBox;
        private System.Windows.Forms.PictureBox OptionsBox;
        private System.Windows.Forms.PictureBox ExitBox;
        private System.Windows.Forms.PictureBox footer;
        private System.Windows.Forms.PictureBox ExitBoxHL;
        private System.Windows.Forms.PictureBox OptionBoxHL;
        private System.Windows.Forms.PictureBox scanStartBoxHL;
        private System.Windows.Forms.PictureBox scanContinueBoxHL;
        private System.Windows.Forms.PictureBox scanContinueBox;
        private Label label1;

        #endregion
    }
}
