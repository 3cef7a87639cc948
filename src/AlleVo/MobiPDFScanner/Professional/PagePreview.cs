/*
 * Shows scanned pages as a large centre preview with smaller neighbours on either side, and lets
 * the user add pages from the camera, delete one or all pages, and save the set as a PDF.
 * ReloadArrays reads the sorted .thumb files under the Images folder beside the assembly into two
 * parallel lists indexed by _currentPage. RefreshPreview redraws the three slots from that index
 * and closes any open overlay. RotatePagePreviewScreen lays out every control from the scale
 * values Common.ScaleObj returns; it runs once from the constructor and again on Resize after Load
 * or Activated. While a save thread runs, pdfSaving makes nearly every handler return early.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Microsoft.WindowsMobile.Status;
using System.Reflection;

namespace AlleVo.MobiPDFScanner.Professional
{
	/// <summary>
	/// Summary description for PagePreview.
	/// </summary>
	public class PagePreview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox picbtnAddPage;
		private System.Windows.Forms.Panel pnlBG;
		private System.Windows.Forms.PictureBox pageMain;
		private System.Windows.Forms.PictureBox pageRight;
		private System.Windows.Forms.PictureBox pageLeft;
		/// <summary>
		/// Target folder for saved PDFs; picbtnSaveOK_Click creates it if it does not exist.
		/// </summary>
		const string DEFAULT_SAVE_PATH = "\\My Documents\\My PDFs";

		/// <summary>
		/// The side the new current page slides in from during Animate; None skips the animation.
		/// </summary>
		private enum Direction
		{
			None,
			FromLeft,
			FromRight
		}

		/// <summary>
		/// The highlighted entry of the actions panel, used when the keyboard drives the menu.
		/// </summary>
		private enum ActionMenu
		{
			DeleteAll,
			DeleteCurrent,
			SavePDF
		}
        private System.Windows.Forms.PictureBox pageRightAnimate;
        private System.Windows.Forms.PictureBox pageLeftAnimate;
        private System.Windows.Forms.Label lblNoPages;
		private System.Windows.Forms.PictureBox picbtnAddPageHL;
        private System.Windows.Forms.PictureBox picbtnBackHL;
        private System.Windows.Forms.PictureBox picbtnBack;
		private System.Windows.Forms.Panel pnlScroll;
        private System.Windows.Forms.Label scrollIndicator;
        private System.Windows.Forms.Panel pnlSave;
		private System.Windows.Forms.PictureBox picbtnSaveOK;
		private System.Windows.Forms.TextBox txtSaveFilename;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkOpenAfterSave;
		private System.Windows.Forms.PictureBox picbtnSaveCancel;
		private System.Windows.Forms.Panel pnlActions;
		private System.Windows.Forms.PictureBox picbtnDeleteCurrentPage;
		private System.Windows.Forms.PictureBox picbtnDeleteCurrentPageHL;
		private System.Windows.Forms.PictureBox picbtnSavePDFHL;
		private System.Windows.Forms.PictureBox picbtnSavePDF;
		private System.Windows.Forms.PictureBox picbtnDeleteAllPagesHL;
		private System.Windows.Forms.PictureBox picbtnDeleteAllPages;
		private System.Windows.Forms.Panel pnlNavbarBG;
		private System.Windows.Forms.PictureBox picbtnActionsHL;
		private System.Windows.Forms.PictureBox picbtnActions;
		private System.Windows.Forms.Panel pnlSaveSuccess;
		private System.Windows.Forms.PictureBox picbtnSaveSuccessOK;
        private System.Windows.Forms.Label label2;
        private bool startResizing = false;
		/// <summary>
		/// Full paths of the .thumb files in sorted order, kept index-aligned with _pages.
		/// </summary>
		private ArrayList _pageNames = null;
		/// <summary>
		/// Bitmaps loaded from the paths in _pageNames; entry i belongs to path i.
		/// </summary>
		private ArrayList _pages = null;
		/// <summary>
		/// Zero-based index of the page in the main slot, valid for both lists whenever they are
		/// non-empty.
		/// </summary>
		private int _currentPage = 0;
		/// <summary>
		/// Directory of the running assembly; page images are read from and deleted in its Images
		/// subfolder.
		/// </summary>
		private string applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Size of the side thumbnails, taken from the last layout pass.
        /// </summary>
        private Size smallImages = new Size();
		/// <summary>
		/// PagePreview_Resize does nothing until Load or Activated sets this.
		/// </summary>
		private bool startRotating = false;
		/// <summary>
		/// True while the actions panel is open; KeyDown then sends arrow keys to the menu instead
		/// of scrolling pages.
		/// </summary>
		private bool actionMenuActive = false;
		private ActionMenu activeActionMenu = ActionMenu.DeleteCurrent;
		/// <summary>
		/// Set for the whole time the PDF thread runs. The wait loop pumps messages with DoEvents,
		/// so handlers check this flag to keep taps and keys from changing the page lists mid-save.
		/// </summary>
		private bool pdfSaving = false;
        /// <summary>
        /// Reentry guard: the relayout resizes controls and may raise Resize again, and a nonzero
        /// count makes those nested events skip.
        /// </summary>
        private int resizeCount = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PagePreview()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Runs the layout right after the designer setup, so the fixed designer positions are
            // replaced by scaled ones.
            RotatePagePreviewScreen();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PagePreview));
			this.picbtnAddPage = new System.Windows.Forms.PictureBox();
			this.pnlBG = new System.Windows.Forms.Panel();
			this.pnlSave = new System.Windows.Forms.Panel();
			this.picbtnSaveCancel = new System.Windows.Forms.PictureBox();
			this.chkOpenAfterSave = new System.Windows.Forms.CheckBox();
			this.picbtnSaveOK = new System.Windows.Forms.PictureBox();
			this.txtSaveFilename = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlScroll = new System.Windows.Forms.Panel();
			this.scrollIndicator = new System.Windows.Forms.Label();
			this.pageLeft = new System.Windows.Forms.PictureBox();
			this.pageRight = new System.Windows.Forms.PictureBox();
			this.pageLeftAnimate = new System.Windows.Forms.PictureBox();
			this.pageRightAnimate = new System.Windows.Forms.PictureBox();
			this.lblNoPages = new System.Windows.Forms.Label();
			this.pageMain = new System.Windows.Forms.PictureBox();
			this.picbtnAddPageHL = new System.Windows.Forms.PictureBox();
			this.picbtnBackHL = new System.Windows.Forms.PictureBox();
			this.picbtnBack = new System.Windows.Forms.PictureBox();
			this.pnlActions = new System.Windows.Forms.Panel();
			this.picbtnSavePDFHL = new System.Windows.Forms.PictureBox();
			this.picbtnSavePDF = new System.Windows.Forms.PictureBox();
			this.picbtnDeleteAllPagesHL = new System.Windows.Forms.PictureBox();
			this.picbtnDeleteAllPages = new System.Windows.Forms.PictureBox();
			this.picbtnDeleteCurrentPageHL = new System.Windows.Forms.PictureBox();
			this.picbtnDeleteCurrentPage = new System.Windows.Forms.PictureBox();
			this.pnlNavbarBG = new System.Windows.Forms.Panel();
			this.picbtnActionsHL = new System.Windows.Forms.PictureBox();
			this.picbtnActions = new System.Windows.Forms.PictureBox();
			this.pnlSaveSuccess = new System.Windows.Forms.Panel();
			this.picbtnSaveSuccessOK = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pnlBG.SuspendLayout();
			this.pnlSave.SuspendLayout();
			this.pnlScroll.SuspendLayout();
			this.pnlActions.SuspendLayout();
			this.pnlNavbarBG.SuspendLayout();
			this.pnlSaveSuccess.SuspendLayout();
			this.SuspendLayout();
			// 
			// picbtnAddPage
			// 
			this.picbtnAddPage.Image = ((System.Drawing.Image)(resources.GetObject("picbtnAddPage.Image")));
			this.picbtnAddPage.Location = new System.Drawing.Point(178, 0);
			this.picbtnAddPage.Name = "picbtnAddPage";
			this.picbtnAddPage.Size = new System.Drawing.Size(62, 62);
			this.picbtnAddPage.Click += new System.EventHandler(this.picbtnAddPage_Click);
			this.picbtnAddPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnAddPage_MouseDown);
			// 
			// pnlBG
			// 
			this.pnlBG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
			this.pnlBG.Controls.Add(this.pnlSave);
			this.pnlBG.Controls.Add(this.pnlScroll);
			this.pnlBG.Controls.Add(this.pageLeft);
			this.pnlBG.Controls.Add(this.pageRight);
			this.pnlBG.Controls.Add(this.pageLeftAnimate);
			this.pnlBG.Controls.Add(this.pageRightAnimate);
			this.pnlBG.Controls.Add(this.lblNoPages);
			this.pnlBG.Controls.Add(this.pageMain);
			this.pnlBG.Location = new System.Drawing.Point(0, 0);
			this.pnlBG.Name = "pnlBG";
			this.pnlBG.Size = new System.Drawing.Size(240, 258);
			// 
			// pnlSave
			// 
			this.pnlSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.pnlSave.Controls.Add(this.picbtnSaveCancel);
			this.pnlSave.Controls.Add(this.chkOpenAfterSave);
			this.pnlSave.Controls.Add(this.picbtnSaveOK);
			this.pnlSave.Controls.Add(this.txtSaveFilename);
			this.pnlSave.Controls.Add(this.label1);
			this.pnlSave.Location = new System.Drawing.Point(0, 23);
			this.pnlSave.Name = "pnlSave";
			this.pnlSave.Size = new System.Drawing.Size(240, 140);
			this.pnlSave.Visible = false;
			// 
			// picbtnSaveCancel
			// 
			this.picbtnSaveCancel.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSaveCancel.Image")));
			this.picbtnSaveCancel.Location = new System.Drawing.Point(14, 64);
			this.picbtnSaveCancel.Name = "picbtnSaveCancel";
			this.picbtnSaveCancel.Size = new System.Drawing.Size(57, 57);
			this.picbtnSaveCancel.Click += new System.EventHandler(this.picbtnSaveCancel_Click);
			// 
			// chkOpenAfterSave
			// 
			this.chkOpenAfterSave.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.chkOpenAfterSave.ForeColor = System.Drawing.Color.DarkGray;
			this.chkOpenAfterSave.Location = new System.Drawing.Point(7, 35);
			this.chkOpenAfterSave.Name = "chkOpenAfterSave";
			this.chkOpenAfterSave.Size = new System.Drawing.Size(141, 20);
			this.chkOpenAfterSave.TabIndex = 4;
			this.chkOpenAfterSave.Text = "Open PDF after save";
			// 
			// picbtnSaveOK
			// 
			this.picbtnSaveOK.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSaveOK.Image")));
			this.picbtnSaveOK.Location = new System.Drawing.Point(169, 64);
			this.picbtnSaveOK.Name = "picbtnSaveOK";
			this.picbtnSaveOK.Size = new System.Drawing.Size(57, 57);
			this.picbtnSaveOK.Click += new System.EventHandler(this.picbtnSaveOK_Click);
			// 
			// txtSaveFilename
			// 
			this.txtSaveFilename.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtSaveFilename.Location = new System.Drawing.Point(132, 12);
			this.txtSaveFilename.Name = "txtSaveFilename";
			this.txtSaveFilename.Size = new System.Drawing.Size(94, 19);
			this.txtSaveFilename.TabIndex = 2;
			this.txtSaveFilename.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSaveFilename_KeyUp);
			this.txtSaveFilename.LostFocus += new System.EventHandler(this.txtSaveFilename_LostFocus);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.Gainsboro;
			this.label1.Location = new System.Drawing.Point(7, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 18);
			this.label1.Text = "\\My Documents\\MyPDFs\\";
			// 
			// pnlScroll
			// 
			this.pnlScroll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.pnlScroll.Controls.Add(this.scrollIndicator);
			this.pnlScroll.Location = new System.Drawing.Point(1, 199);
			this.pnlScroll.Name = "pnlScroll";
			this.pnlScroll.Size = new System.Drawing.Size(102, 59);
			// 
			// scrollIndicator
			// 
			this.scrollIndicator.BackColor = System.Drawing.Color.LightSkyBlue;
			this.scrollIndicator.Location = new System.Drawing.Point(0, 0);
			this.scrollIndicator.Name = "scrollIndicator";
			this.scrollIndicator.Size = new System.Drawing.Size(8, 5);
			// 
			// pageLeft
			// 
			this.pageLeft.Location = new System.Drawing.Point(7, 169);
			this.pageLeft.Name = "pageLeft";
			this.pageLeft.Size = new System.Drawing.Size(56, 80);
			this.pageLeft.Click += new System.EventHandler(this.pageLeft_Click);
			// 
			// pageRight
			// 
			this.pageRight.Location = new System.Drawing.Point(178, 169);
			this.pageRight.Name = "pageRight";
			this.pageRight.Size = new System.Drawing.Size(56, 80);
			this.pageRight.Click += new System.EventHandler(this.pageRight_Click);
			// 
			// pageLeftAnimate
			// 
			this.pageLeftAnimate.BackColor = System.Drawing.Color.White;
			this.pageLeftAnimate.Location = new System.Drawing.Point(7, 77);
			this.pageLeftAnimate.Name = "pageLeftAnimate";
			this.pageLeftAnimate.Size = new System.Drawing.Size(56, 80);
			this.pageLeftAnimate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pageLeftAnimate.Visible = false;
			// 
			// pageRightAnimate
			// 
			this.pageRightAnimate.BackColor = System.Drawing.Color.White;
			this.pageRightAnimate.Location = new System.Drawing.Point(178, 77);
			this.pageRightAnimate.Name = "pageRightAnimate";
			this.pageRightAnimate.Size = new System.Drawing.Size(56, 80);
			this.pageRightAnimate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pageRightAnimate.Visible = false;
			// 
			// lblNoPages
			// 
			this.lblNoPages.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblNoPages.ForeColor = System.Drawing.Color.Gainsboro;
			this.lblNoPages.Location = new System.Drawing.Point(40, 125);
			this.lblNoPages.Name = "lblNoPages";
			this.lblNoPages.Size = new System.Drawing.Size(194, 71);
			this.lblNoPages.Text = "There are no pages to display. \r\n\r\nTo add a new page, choose Scan from the main menu or tap Add Page below.";
			this.lblNoPages.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblNoPages.Visible = false;
			// 
			// pageMain
			// 
			this.pageMain.Location = new System.Drawing.Point(40, 12);
			this.pageMain.Name = "pageMain";
			this.pageMain.Size = new System.Drawing.Size(161, 230);
			this.pageMain.Click += new System.EventHandler(this.pageMain_Click);
			// 
			// picbtnAddPageHL
			// 
			this.picbtnAddPageHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnAddPageHL.Image")));
			this.picbtnAddPageHL.Location = new System.Drawing.Point(194, 18);
			this.picbtnAddPageHL.Name = "picbtnAddPageHL";
			this.picbtnAddPageHL.Size = new System.Drawing.Size(40, 41);
			this.picbtnAddPageHL.Visible = false;
			this.picbtnAddPageHL.Click += new System.EventHandler(this.picbtnAddPage_Click);
			this.picbtnAddPageHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnAddPage_MouseDown);
			// 
			// picbtnBackHL
			// 
			this.picbtnBackHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnBackHL.Image")));
			this.picbtnBackHL.Location = new System.Drawing.Point(115, 21);
			this.picbtnBackHL.Name = "picbtnBackHL";
			this.picbtnBackHL.Size = new System.Drawing.Size(39, 38);
			this.picbtnBackHL.Visible = false;
			this.picbtnBackHL.Click += new System.EventHandler(this.picbtnBack_Click);
			this.picbtnBackHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnBack_MouseDown);
			// 
			// picbtnBack
			// 
			this.picbtnBack.Image = ((System.Drawing.Image)(resources.GetObject("picbtnBack.Image")));
			this.picbtnBack.Location = new System.Drawing.Point(88, 0);
			this.picbtnBack.Name = "picbtnBack";
			this.picbtnBack.Size = new System.Drawing.Size(62, 62);
			this.picbtnBack.Click += new System.EventHandler(this.picbtnBack_Click);
			this.picbtnBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnBack_MouseDown);
			// 
			// pnlActions
			// 
			this.pnlActions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
			this.pnlActions.Controls.Add(this.picbtnSavePDFHL);
			this.pnlActions.Controls.Add(this.picbtnSavePDF);
			this.pnlActions.Controls.Add(this.picbtnDeleteAllPagesHL);
			this.pnlActions.Controls.Add(this.picbtnDeleteAllPages);
			this.pnlActions.Controls.Add(this.picbtnDeleteCurrentPageHL);
			this.pnlActions.Controls.Add(this.picbtnDeleteCurrentPage);
			this.pnlActions.Location = new System.Drawing.Point(100, 112);
			this.pnlActions.Name = "pnlActions";
			this.pnlActions.Size = new System.Drawing.Size(240, 150);
			this.pnlActions.Visible = false;
			// 
			// picbtnSavePDFHL
			// 
			this.picbtnSavePDFHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSavePDFHL.Image")));
			this.picbtnSavePDFHL.Location = new System.Drawing.Point(84, 116);
			this.picbtnSavePDFHL.Name = "picbtnSavePDFHL";
			this.picbtnSavePDFHL.Size = new System.Drawing.Size(42, 22);
			this.picbtnSavePDFHL.Visible = false;
			// 
			// picbtnSavePDF
			// 
			this.picbtnSavePDF.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSavePDF.Image")));
			this.picbtnSavePDF.Location = new System.Drawing.Point(10, 104);
			this.picbtnSavePDF.Name = "picbtnSavePDF";
			this.picbtnSavePDF.Size = new System.Drawing.Size(124, 48);
			this.picbtnSavePDF.Click += new System.EventHandler(this.picbtnSavePDF_Click);
			// 
			// picbtnDeleteAllPagesHL
			// 
			this.picbtnDeleteAllPagesHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnDeleteAllPagesHL.Image")));
			this.picbtnDeleteAllPagesHL.Location = new System.Drawing.Point(84, 69);
			this.picbtnDeleteAllPagesHL.Name = "picbtnDeleteAllPagesHL";
			this.picbtnDeleteAllPagesHL.Size = new System.Drawing.Size(42, 22);
			this.picbtnDeleteAllPagesHL.Visible = false;
			// 
			// picbtnDeleteAllPages
			// 
			this.picbtnDeleteAllPages.Image = ((System.Drawing.Image)(resources.GetObject("picbtnDeleteAllPages.Image")));
			this.picbtnDeleteAllPages.Location = new System.Drawing.Point(10, 53);
			this.picbtnDeleteAllPages.Name = "picbtnDeleteAllPages";
			this.picbtnDeleteAllPages.Size = new System.Drawing.Size(127, 45);
			this.picbtnDeleteAllPages.Click += new System.EventHandler(this.picbtnDeleteAllPages_Click);
			// 
			// picbtnDeleteCurrentPageHL
			// 
			this.picbtnDeleteCurrentPageHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnDeleteCurrentPageHL.Image")));
			this.picbtnDeleteCurrentPageHL.Location = new System.Drawing.Point(84, 20);
			this.picbtnDeleteCurrentPageHL.Name = "picbtnDeleteCurrentPageHL";
			this.picbtnDeleteCurrentPageHL.Size = new System.Drawing.Size(42, 22);
			this.picbtnDeleteCurrentPageHL.Visible = false;
			// 
			// picbtnDeleteCurrentPage
			// 
			this.picbtnDeleteCurrentPage.Image = ((System.Drawing.Image)(resources.GetObject("picbtnDeleteCurrentPage.Image")));
			this.picbtnDeleteCurrentPage.Location = new System.Drawing.Point(10, 10);
			this.picbtnDeleteCurrentPage.Name = "picbtnDeleteCurrentPage";
			this.picbtnDeleteCurrentPage.Size = new System.Drawing.Size(127, 39);
			this.picbtnDeleteCurrentPage.Click += new System.EventHandler(this.picbtnDeleteCurrentPage_Click);
			// 
			// pnlNavbarBG
			// 
			this.pnlNavbarBG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(44)))));
			this.pnlNavbarBG.Controls.Add(this.picbtnActionsHL);
			this.pnlNavbarBG.Controls.Add(this.picbtnAddPageHL);
			this.pnlNavbarBG.Controls.Add(this.picbtnActions);
			this.pnlNavbarBG.Controls.Add(this.picbtnAddPage);
			this.pnlNavbarBG.Controls.Add(this.picbtnBackHL);
			this.pnlNavbarBG.Controls.Add(this.picbtnBack);
			this.pnlNavbarBG.Location = new System.Drawing.Point(0, 258);
			this.pnlNavbarBG.Name = "pnlNavbarBG";
			this.pnlNavbarBG.Size = new System.Drawing.Size(240, 62);
			// 
			// picbtnActionsHL
			// 
			this.picbtnActionsHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnActionsHL.Image")));
			this.picbtnActionsHL.Location = new System.Drawing.Point(29, 18);
			this.picbtnActionsHL.Name = "picbtnActionsHL";
			this.picbtnActionsHL.Size = new System.Drawing.Size(44, 41);
			this.picbtnActionsHL.Visible = false;
			this.picbtnActionsHL.Click += new System.EventHandler(this.picbtnActions_Click);
			this.picbtnActionsHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnActions_MouseDown);
			// 
			// picbtnActions
			// 
			this.picbtnActions.Image = ((System.Drawing.Image)(resources.GetObject("picbtnActions.Image")));
			this.picbtnActions.Location = new System.Drawing.Point(0, -3);
			this.picbtnActions.Name = "picbtnActions";
			this.picbtnActions.Size = new System.Drawing.Size(62, 62);
			this.picbtnActions.Click += new System.EventHandler(this.picbtnActions_Click);
			this.picbtnActions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnActions_MouseDown);
			// 
			// pnlSaveSuccess
			// 
			this.pnlSaveSuccess.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.pnlSaveSuccess.Controls.Add(this.picbtnSaveSuccessOK);
			this.pnlSaveSuccess.Controls.Add(this.label2);
			this.pnlSaveSuccess.Location = new System.Drawing.Point(10, 90);
			this.pnlSaveSuccess.Name = "pnlSaveSuccess";
			this.pnlSaveSuccess.Size = new System.Drawing.Size(201, 120);
			this.pnlSaveSuccess.Visible = false;
			// 
			// picbtnSaveSuccessOK
			// 
			this.picbtnSaveSuccessOK.Image = ((System.Drawing.Image)(resources.GetObject("picbtnSaveSuccessOK.Image")));
			this.picbtnSaveSuccessOK.Location = new System.Drawing.Point(129, 49);
			this.picbtnSaveSuccessOK.Name = "picbtnSaveSuccessOK";
			this.picbtnSaveSuccessOK.Size = new System.Drawing.Size(57, 57);
			this.picbtnSaveSuccessOK.Click += new System.EventHandler(this.picbtnSaveSuccessOK_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.label2.ForeColor = System.Drawing.Color.Gainsboro;
			this.label2.Location = new System.Drawing.Point(14, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(172, 18);
			this.label2.Text = "PDF saved successfully.";
			// 
			// PagePreview
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(37)))), ((int)(((byte)(44)))));
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.pnlSaveSuccess);
			this.Controls.Add(this.pnlNavbarBG);
			this.Controls.Add(this.pnlActions);
			this.Controls.Add(this.pnlBG);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "PagePreview";
			this.Text = "MobiPDFScanner";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.PagePreview_Load);
			this.Activated += new System.EventHandler(this.PagePreview_Activated);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PagePreview_KeyPress);
			this.Resize += new System.EventHandler(this.PagePreview_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PagePreview_KeyDown);
			this.pnlBG.ResumeLayout(false);
			this.pnlSave.ResumeLayout(false);
			this.pnlScroll.ResumeLayout(false);
			this.pnlActions.ResumeLayout(false);
			this.pnlNavbarBG.ResumeLayout(false);
			this.pnlSaveSuccess.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region UI Event handlers

		private void backButtonPressed(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// Clears all three menu highlights; callers then show the one for the current selection.
		/// </summary>
		private void ResetActionsMenuHighlighting()
		{	
			picbtnDeleteCurrentPageHL.Visible = false;
			picbtnDeleteAllPagesHL.Visible = false;
			picbtnSavePDFHL.Visible = false;
		}

		/// <summary>
		/// Down cycles DeleteCurrent, DeleteAll, SavePDF and wraps back to DeleteCurrent; Up runs
		/// the same cycle backwards. For example, with SavePDF highlighted, Down selects
		/// DeleteCurrent.
		/// </summary>
		private void ActionsMenuNav(System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Down)
			{
				ResetActionsMenuHighlighting();
                
                if (activeActionMenu == ActionMenu.DeleteAll)
				{
					picbtnSavePDFHL.Visible = true;
					activeActionMenu = ActionMenu.SavePDF;
				}
				else if (activeActionMenu == ActionMenu.DeleteCurrent)
				{
					activeActionMenu = ActionMenu.DeleteAll;
					picbtnDeleteAllPagesHL.Visible = true;
				}
				else if (activeActionMenu == ActionMenu.SavePDF)
				{
					activeActionMenu = ActionMenu.DeleteCurrent;
					picbtnDeleteCurrentPageHL.Visible = true;
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Up)
			{
				ResetActionsMenuHighlighting();

				if (activeActionMenu == ActionMenu.DeleteAll)
				{
					picbtnDeleteCurrentPageHL.Visible = true;
					activeActionMenu = ActionMenu.DeleteCurrent;
				}
				else if (activeActionMenu == ActionMenu.DeleteCurrent)
				{
					activeActionMenu = ActionMenu.SavePDF;
					picbtnSavePDFHL.Visible = true;
				}
				else if (activeActionMenu == ActionMenu.SavePDF)
				{
					activeActionMenu = ActionMenu.DeleteAll;
					picbtnDeleteAllPagesHL.Visible = true;
				}
			}
		}

		/// <summary>
		/// Routes keys by what is on screen. Nothing happens while saving. With the success panel
		/// shown only Return acts. Otherwise F1 toggles the actions menu unless the save panel is
		/// open. With no menu or save panel, Left and Right scroll, Return opens the viewer and F2
		/// adds a page. With the menu open, Up and Down move the selection and Return runs it. With
		/// the save panel open, F1 cancels and F2 saves.
		/// </summary>
		private void PagePreview_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (pdfSaving) return;

			if (pnlSaveSuccess.Visible)
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					picbtnSaveSuccessOK_Click(sender, null);
				}
			}
			else
			{
				// Allow access to the options menu from the preview screen
				// as long as we not have any options sub-forms open
				if (!pnlSave.Visible)
				{
					if (e.KeyCode == System.Windows.Forms.Keys.F1)
					{
						// Replays the tap sequence, MouseDown then Click, with a message pump in
						// between.
						picbtnActions_MouseDown(null, null);
						Application.DoEvents();
						picbtnActions_Click(null, null);
					}
				}

				if (!actionMenuActive && !pnlSave.Visible)
				{
					if (e.KeyCode == System.Windows.Forms.Keys.Left)
					{
						ScrollLeft();
					}

					if (e.KeyCode == System.Windows.Forms.Keys.Right)
					{
						ScrollRight();
					}

					if (e.KeyCode == System.Windows.Forms.Keys.Return)
					{
						pageMain_Click(null, null);
					}
					if (e.KeyCode == System.Windows.Forms.Keys.F2)
					{
						// MouseDown shows the Add Page highlight, and DoEvents paints it before
						// the capture starts.
						picbtnAddPage_MouseDown(null, null);
						Application.DoEvents();
						picbtnAddPage_Click(null, null);
						}
				}
				else
				{
					if (actionMenuActive)
					{
						if (e.KeyCode == System.Windows.Forms.Keys.Up || e.KeyCode == System.Windows.Forms.Keys.Down)
						{
							ActionsMenuNav(e);
						}

						// These are separate ifs, but each action either leaves the selection as
						// it is or resets it to DeleteCurrent, so only the highlighted action
						// runs.
						if (e.KeyCode == System.Windows.Forms.Keys.Return)
						{
							if (activeActionMenu == ActionMenu.DeleteCurrent)
							{
								picbtnDeleteCurrentPage_Click(sender, null);
							}
							if (activeActionMenu == ActionMenu.DeleteAll)
							{
								picbtnDeleteAllPages_Click(sender, null);
							}
							if (activeActionMenu == ActionMenu.SavePDF)
							{
								picbtnSavePDF_Click(sender, null);
							}
						}
					}

					if (pnlSave.Visible)
					{
						if (e.KeyCode == System.Windows.Forms.Keys.F1)
						{
							picbtnSaveCancel_Click(sender, null);
						}
						if (e.KeyCode == System.Windows.Forms.Keys.F2)
						{
							picbtnSaveOK_Click(sender, null);
						}
					}
				}
			}

		}  

		private void PagePreview_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 27 is Escape, which acts as the Back button.
			if (e.KeyChar == 27) //ESC
			{
				e.Handled = true;
				picbtnBack_MouseDown(null, null);
				picbtnBack_Click(null, null);
			}
		}

		/// <summary>
		/// Loads the pages and draws them without animation before Resize events are allowed to
		/// relayout the form.
		/// </summary>
		private void PagePreview_Load(object sender, System.EventArgs e)
		{
			ReloadArrays();
			RefreshPreview(Direction.None);
			startRotating = true;
		}

		/// <summary>
		/// Opens the current page full size in a modal PageViewer. The viewer's image path is the
		/// thumbnail path with ".thumb" replaced by ".view", so "...\Images\a.thumb" becomes
		/// "...\Images\a.view". The page title is one-based.
		/// </summary>
		private void pageMain_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;
			// Does nothing when no pages are loaded, so the index below is never out of range.
			if (_pageNames == null || _pageNames.Count == 0) return;
			startResizing = false;
			Label loadBox;
			Panel loadingPanel = Common.LoadingPanel(this, out loadBox);			
			loadBox.Text = "Loading Preview...";
			Application.DoEvents();
			PageViewer pageViewer = new PageViewer();
			pageViewer.Owner = this;
			pageViewer.ImagePath = _pageNames[_currentPage].ToString().Replace(".thumb", ".view");
			pageViewer.PageName = "Page " + (_currentPage + 1).ToString();
			// Blocks until the viewer closes; the preview is then redrawn and the loading panel
			// removed.
			pageViewer.ShowDialog();
			RefreshPreview(Direction.None);
			loadBox.Visible = false;
			loadBox.Dispose();
			loadBox = null;
			loadingPanel.Visible = false;
			loadingPanel.Dispose();
			loadingPanel = null;
            startResizing = true;
		}

		/// <summary>
		/// Closes overlays and captures a 1280x960 image through Common.CaptureCamera. If the
		/// returned path names an existing file, the lists are reloaded. Otherwise the lists stay
		/// as they were.
		/// </summary>
		private void picbtnAddPage_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;

			HideSave();
			HideActionsMenu();
			pnlSaveSuccess.Visible = false;

			startResizing = false;
			Common common = new Common();
			string fileName = common.CaptureCamera(new System.Drawing.Size(1280, 960), applicationPath, this);
			common = null;
			if (File.Exists(fileName))
			{
				ReloadArrays();
				// ReloadArrays reset the index to 0, so this jumps to the last entry in sorted
				// order.
				_currentPage = _pageNames.Count - 1;
				RefreshPreview(Direction.None);
			}
            startResizing = true;
			ResetHighlight();
		}

		private void picbtnAddPage_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (pdfSaving) return;
			ResetHighlight();
			picbtnAddPageHL.Visible = true;
		}

		private void picbtnBack_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;

			// Owner must be set by whoever opened this form, or this line throws
			// NullReferenceException.
			Owner.Show();
			Close();
			Dispose();
           
		}

		private void picbtnBack_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (pdfSaving) return;
			ResetHighlight();
			picbtnBackHL.Visible = true;
		}

		/// <summary>
		/// Toggles the actions panel and keeps the Actions highlight in step with it.
		/// </summary>
		private void picbtnActions_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;
			if (!pnlActions.Visible)
			{
				picbtnActionsHL.Visible = true;
				ShowActionsMenu();
			}
			else
			{
				HideActionsMenu();
				picbtnActionsHL.Visible = false;
			}
		}

		/// <summary>
		/// Only checks the saving flag; the Actions highlight is handled in the Click handler.
		/// </summary>
		private void picbtnActions_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (pdfSaving) return;
		}
		#endregion


        /// <summary>
        /// Base sizes match the designer's 240x320 client area. Common.ScaleObj gives a ratio, a
        /// direction and a status bar height for the current form size. With Down every base value
        /// is divided by the ratio, with Up it is multiplied, and otherwise it is left as is. For
        /// example, Up with ratio 2 gives 124x124 nav buttons and a 24-pixel button gap. The button
        /// images are then resized and all controls are placed from those values.
        /// </summary>
        public void RotatePagePreviewScreen()
		{
			int buttonSpace = 12;
			int statusBarHeight = 0;
			Size largeButton = new Size(62, 62);
			Size smallButton = new Size(57, 57);
			Size previewSmall = new Size(60, 80);
			Size deleteButtons = new Size(217, 37);
			Rectangle lblSaveLocation = new Rectangle(7, 14, 138, 18);
			Rectangle lblSaveSuccess = new Rectangle(7, 14, 172, 18);
            Rectangle txtSaveBounds = new Rectangle(132, 12, 94, 19);
            Rectangle chkSaveBounds = new Rectangle(7, 35, 141, 20);
            decimal transformRatio = 0;
            Common.scaleImages transform = Common.scaleImages.None;
            Common.ScaleObj(Size, out transformRatio, out transform, out statusBarHeight);
			int scrollWidth = 64;
			int saveSuccessWidth = 20;
			int saveSuccessSpace = 10;
			pnlSaveSuccess.Height = 120;
            if (transform == Common.scaleImages.Down)
			{
				largeButton = new Size(Convert.ToInt32(largeButton.Width / transformRatio), Convert.ToInt32(largeButton.Height / transformRatio));
				smallButton = new Size(Convert.ToInt32(smallButton.Width / transformRatio), Convert.ToInt32(smallButton.Height / transformRatio));
				scrollWidth = (int)(scrollWidth / transformRatio);
				buttonSpace = (int)(buttonSpace / transformRatio);
				previewSmall = new Size(Convert.ToInt32(previewSmall.Width / transformRatio), Convert.ToInt32(previewSmall.Height / transformRatio));
				deleteButtons = new Size(Convert.ToInt32(deleteButtons.Width / transformRatio), Convert.ToInt32(deleteButtons.Height / transformRatio));					
				pnlActions.Height = Convert.ToInt32(150 / transformRatio);
				pnlSave.Height = Convert.ToInt32(140 / transformRatio);
				txtSaveFilename.Bounds = new Rectangle((int)(txtSaveBounds.Left / transformRatio), (int)(txtSaveBounds.Top / transformRatio), (int)(txtSaveBounds.Width / transformRatio), (int)(txtSaveBounds.Height / transformRatio));
				label1.Bounds = new Rectangle((int)(lblSaveLocation.Left / transformRatio), (int)(lblSaveLocation.Top / transformRatio), (int)(lblSaveLocation.Width / transformRatio), (int)(lblSaveLocation.Height / transformRatio));
				chkOpenAfterSave.Bounds = new Rectangle((int)(chkSaveBounds.Left / transformRatio), (int)(chkSaveBounds.Top / transformRatio), (int)(chkSaveBounds.Width / transformRatio), (int)(chkSaveBounds.Height / transformRatio));
				pnlSaveSuccess.Width = Width - (int)(saveSuccessWidth / transformRatio);
				pnlSaveSuccess.Height = (int)(pnlSaveSuccess.Height / transformRatio);
				saveSuccessSpace = (int)(saveSuccessSpace / transformRatio);
				label2.Size = new Size(Convert.ToInt32(lblSaveSuccess.Width / transformRatio), Convert.ToInt32(lblSaveSuccess.Height / transformRatio));
			}
			if (transform == Common.scaleImages.Up)
			{
				largeButton = new Size(Convert.ToInt32(largeButton.Width * transformRatio), Convert.ToInt32(largeButton.Height * transformRatio));
				smallButton = new Size(Convert.ToInt32(smallButton.Width * transformRatio), Convert.ToInt32(smallButton.Height * transformRatio));
				scrollWidth = (int)(scrollWidth * transformRatio);
				buttonSpace = (int)(buttonSpace * transformRatio);
				previewSmall = new Size(Convert.ToInt32(previewSmall.Width * transformRatio), Convert.ToInt32(previewSmall.Height * transformRatio));
				deleteButtons = new Size(Convert.ToInt32(deleteButtons.Width * transformRatio), Convert.ToInt32(deleteButtons.Height * transformRatio));					
				pnlActions.Height = Convert.ToInt32(150 * transformRatio);
				pnlSave.Height = Convert.ToInt32(140 * transformRatio);
				txtSaveFilename.Bounds = new Rectangle((int)(txtSaveBounds.Left * transformRatio), (int)(txtSaveBounds.Top * transformRatio), (int)(txtSaveBounds.Width * transformRatio), (int)(txtSaveBounds.Height * transformRatio));
				label1.Bounds = new Rectangle((int)(lblSaveLocation.Left * transformRatio), (int)(lblSaveLocation.Top * transformRatio), (int)(lblSaveLocation.Width * transformRatio), (int)(lblSaveLocation.Height * transformRatio));
				chkOpenAfterSave.Bounds = new Rectangle((int)(chkSaveBounds.Left * transformRatio), (int)(chkSaveBounds.Top * transformRatio), (int)(chkSaveBounds.Width * transformRatio), (int)(chkSaveBounds.Height * transformRatio));
				pnlSaveSuccess.Width = Width - (int)(saveSuccessWidth * transformRatio);
				pnlSaveSuccess.Height = (int)(pnlSaveSuccess.Height * transformRatio);
				saveSuccessSpace = (int)(saveSuccessSpace * transformRatio);
				label2.Size = new Size(Convert.ToInt32(lblSaveSuccess.Width * transformRatio), Convert.ToInt32(lblSaveSuccess.Height * transformRatio));
			}
			picbtnSaveCancel.Top = scrollWidth;
			picbtnSaveOK.Top = scrollWidth;
			// Each resize takes the control's current image as its source.
			picbtnAddPage.Image = ImageCreator.ResizeImage(picbtnAddPage.Image, largeButton);
			picbtnAddPageHL.Image = ImageCreator.ResizeImage(picbtnAddPageHL.Image, largeButton);
			picbtnActions.Image = ImageCreator.ResizeImage(picbtnActions.Image,largeButton);
			picbtnActionsHL.Image = ImageCreator.ResizeImage(picbtnActionsHL.Image, largeButton);
			picbtnBack.Image = ImageCreator.ResizeImage(picbtnBack.Image, largeButton);
			picbtnBackHL.Image = ImageCreator.ResizeImage(picbtnBackHL.Image, largeButton);
			picbtnSaveOK.Image = ImageCreator.ResizeImage(picbtnSaveOK.Image, smallButton);
			picbtnSaveCancel.Image = ImageCreator.ResizeImage(picbtnSaveCancel.Image, smallButton);
			picbtnSaveSuccessOK.Image = ImageCreator.ResizeImage(picbtnSaveSuccessOK.Image, smallButton);
			picbtnDeleteCurrentPage.Image = ImageCreator.ResizeImage(picbtnDeleteCurrentPage.Image, deleteButtons);
			picbtnDeleteCurrentPageHL.Image = ImageCreator.ResizeImage(picbtnDeleteCurrentPageHL.Image, deleteButtons);
			picbtnDeleteAllPages.Image = ImageCreator.ResizeImage(picbtnDeleteAllPages.Image, deleteButtons);
			picbtnDeleteAllPagesHL.Image = ImageCreator.ResizeImage(picbtnDeleteAllPagesHL.Image, deleteButtons);
			picbtnSavePDF.Image = ImageCreator.ResizeImage(picbtnSavePDF.Image, deleteButtons);
			picbtnSavePDFHL.Image = ImageCreator.ResizeImage(picbtnSavePDFHL.Image, deleteButtons); 

			// Reposition controls to accomodate the new resolution.
			pnlBG.Width = Width;
			// The content area is the form minus the nav bar, and the nav bar sits directly below
			// it.
			pnlBG.Height = Height - largeButton.Height;
			pnlNavbarBG.Width = Width;
			pnlNavbarBG.Height = largeButton.Height;
			pnlNavbarBG.Top = pnlBG.Height;
			picbtnActions.Size = largeButton;
			picbtnActions.Top = 0;
			picbtnActions.Left = 0;
			picbtnActionsHL.Bounds = picbtnActions.Bounds;
			picbtnBack.Size = largeButton;
			picbtnBack.Top = 0;
			// Centres Back in the nav bar; at width 240 with a 62-pixel button, Left is 89.
			picbtnBack.Left = (pnlNavbarBG.Width - picbtnBack.Width)/2;
			picbtnBackHL.Bounds = picbtnBack.Bounds;
			picbtnAddPage.Size = largeButton;
			picbtnAddPage.Top = 0;
			picbtnAddPage.Left = pnlNavbarBG.Width - picbtnAddPage.Width;
			picbtnAddPageHL.Bounds = picbtnAddPage.Bounds;
			// Main preview height leaves room for the nav bar, three gaps and the status bar;
			// width is forced to 3:4 of the height. Unscaled at 320 high: 320-62-36 = 222 high,
			// 166 wide, Top 16, Left 37.
			pageMain.Height = Height - largeButton.Height - (buttonSpace * 3) - statusBarHeight;
			pageMain.Width = (int)(pageMain.Height * 0.75); // Override scaling results to ensure proper aspect ratio (ie 4:3)			
			pageMain.Top = buttonSpace + (buttonSpace / 3) + (statusBarHeight / 2);
			pageMain.Left = (Width - pageMain.Width)/2;
			pageLeft.Size = previewSmall;
			pageLeft.Left = buttonSpace;
			// Puts the side thumbnails so their bottom edge sits 6 pixels below the main preview's
			// bottom. Unscaled: 0 + 222 + 12 + 4 + 6 - 80 = 164, so the thumbnails end at 244 and
			// the main preview at 238.
			pageLeft.Top = ((statusBarHeight / 2) + pageMain.Height + (buttonSpace + (buttonSpace / 3) + 6) - pageLeft.Height);
			// The animation boxes start exactly over the side thumbnails they grow out of.
			pageLeftAnimate.Bounds = pageLeft.Bounds;
			pageRight.Size = previewSmall;
			pageRight.Left = Width - buttonSpace - pageRight.Width;
			pageRight.Top = pageLeft.Top;
			pageRightAnimate.Bounds = pageRight.Bounds;		
			pnlSave.Width = Width;
			// Parks the save panel above the view; ShowSave moves it when it is opened.
			pnlSave.Top = -pnlSave.Height;
			pnlSave.Left = 0;
			picbtnSaveOK.Size = smallButton;
			picbtnSaveOK.Left = Width - picbtnSaveOK.Width - 14;
			picbtnSaveOK.Top = pnlSave.Height - picbtnSaveOK.Height - 14;
			picbtnSaveCancel.Size = smallButton;
			picbtnSaveCancel.Left = 14;
			picbtnSaveCancel.Top = pnlSave.Height - picbtnSaveCancel.Height - 14;
			picbtnSaveSuccessOK.Size = smallButton;
			pnlSaveSuccess.Top = pnlBG.Height / 2 - pnlSaveSuccess.Height / 2;
			pnlSaveSuccess.Left = Width / 2 - pnlSaveSuccess.Width / 2;
			picbtnSaveSuccessOK.Top = pnlSaveSuccess.Height - picbtnSaveSuccessOK.Height - saveSuccessSpace;
			picbtnSaveSuccessOK.Left = pnlSaveSuccess.Width - picbtnSaveSuccessOK.Width - saveSuccessSpace;
			pnlActions.Width = Width;
			// Anchors the actions panel's bottom to the bottom of the content area, which is where
			// ShowActionsMenu stops it.
			pnlActions.Top = pnlBG.Height - pnlActions.Height;
			pnlActions.Left = 0;
			picbtnDeleteCurrentPage.Size = deleteButtons;
			picbtnDeleteCurrentPage.Left = Width / 2 - picbtnDeleteCurrentPage.Width / 2;
			picbtnDeleteCurrentPage.Top = 10;
			picbtnDeleteCurrentPageHL.Bounds = picbtnDeleteCurrentPage.Bounds;
			picbtnDeleteAllPages.Size = deleteButtons;
			picbtnDeleteAllPages.Left = picbtnDeleteCurrentPage.Left;
			picbtnDeleteAllPages.Top = picbtnDeleteCurrentPage.Top + picbtnDeleteCurrentPage.Height;
			picbtnDeleteAllPagesHL.Bounds = picbtnDeleteAllPages.Bounds;
			picbtnSavePDF.Size = deleteButtons;
			picbtnSavePDF.Left = picbtnDeleteCurrentPage.Left;
			picbtnSavePDF.Top = picbtnDeleteAllPages.Top + picbtnDeleteAllPages.Height + 15;
			picbtnSavePDFHL.Bounds = picbtnSavePDF.Bounds;
			pnlScroll.Top = Height - largeButton.Height - pnlScroll.Height;
			pnlScroll.Width = pnlBG.Width;
			pnlScroll.Height = 5;
			scrollIndicator.Left = 0;
            smallImages = previewSmall;
		}

		private void ReloadArrays()
		{
			// Both lists are rebuilt in name order, which is capture order. _currentPage is
			// reset to 0, so callers that want another page must set it afterwards. The previous
			// thumbnails are released; the screen shows copies of them.
			if (_pages != null) foreach (Image page in _pages) page.Dispose();
			_pageNames = new ArrayList();
			_pages = new ArrayList();
			_currentPage = 0;
			
			// Directory.GetFiles throws DirectoryNotFoundException if the Images folder is
			// missing.
			string[] images = Directory.GetFiles(Path.Combine(applicationPath, "Images"), "*.thumb");
			// Sorted with the default string comparer, so page order follows file name order.
			Array.Sort(images);
			foreach (string image in images)
			{
				_pageNames.Add(image);
				_pages.Add(new Bitmap(image));
			}
		}

		/// <summary>
		/// Clears the three nav bar highlights.
		/// </summary>
		private void ResetHighlight()
		{
			picbtnActionsHL.Visible = false;
			picbtnBackHL.Visible = false;
			picbtnAddPageHL.Visible = false;
		}

		private void pageLeft_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;
			ScrollLeft();
		}

		private void pageRight_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;
			ScrollRight();
		}

		#region "** The following methods are only used for PocketPC **"
		private void PagePreview_Resize(object sender, System.EventArgs e)
		{
			// Runs only after Load or Activation and never inside its own relayout.
			if (startRotating && resizeCount == 0)
			{
                resizeCount++;
				RotatePagePreviewScreen();
                RefreshPreview(Direction.None);
                resizeCount = 0;
			}
		}
        
		private void PagePreview_Activated(object sender, System.EventArgs e)
		{
			startRotating = true;
		}
		#endregion


		// Controls
        #region save and action menu controls

		private void ShowSave()
		{
			// Common.IncrementFileNumber proposes a name based on PDF.pdf. The leading backslash
			// ensures LastIndexOf finds one, so a bare result such as "X.pdf" becomes "\X.pdf" and
			// is cut back to "X.pdf".
			txtSaveFilename.Text = "\\" + Common.IncrementFileNumber("\\My Documents\\My PDFs\\PDF.pdf");
			txtSaveFilename.Text = txtSaveFilename.Text.Substring(txtSaveFilename.Text.LastIndexOf("\\")+1);
			pnlSave.Visible = true;
			// The panel is designed inside pnlBG. Moving it to the form lets it cover the nav bar,
			// with its Top measured against the form's Height.
			pnlSave.Parent = this;
			pnlSave.BringToFront();
			// Slides up in steps of one seventh of its height, repainting each step, then snaps to
			// rest flush with the form bottom. For a 140-high panel on a 320 form, Top goes 320,
			// 300 and so on down to 180.
			pnlSave.Top = Height;
			while (pnlSave.Top > Height - pnlSave.Height)
			{
				pnlSave.Top -= pnlSave.Height / 7;
				Refresh();
			}
			pnlSave.Top = Height - pnlSave.Height;
			ResetHighlight();
		}

		private void HideSave()
		{
			// Already hidden: no slide, and Top is left as it is.
			if (!pnlSave.Visible) return;
			while (pnlSave.Top < Height)
			{
				pnlSave.Top += pnlSave.Height / 7;
				Refresh();
			}
			pnlSave.Top = Height;
			pnlSave.Visible = false;
		}

		/// <summary>
		/// Selects DeleteCurrent on every open and hides the save and success panels first. The
		/// panel then slides up from the nav bar top in steps of one fifth of its height until its
		/// bottom meets the content area. With a 258 content height and a 150 panel, Top goes 258,
		/// 228 and so on down to 108.
		/// </summary>
		private void ShowActionsMenu()
		{
			activeActionMenu = ActionMenu.DeleteCurrent;
			pnlSave.Visible = false;
			pnlSaveSuccess.Visible = false;
			pnlActions.Visible = true;
			pnlActions.Top = pnlNavbarBG.Top;
			while (pnlActions.Top > pnlBG.Height - pnlActions.Height)
			{
				pnlActions.Top -= pnlActions.Height / 5;
				Refresh();
			}
			ResetActionsMenuHighlighting();
			picbtnDeleteCurrentPageHL.Show();
			actionMenuActive = true;
		}

		private void HideActionsMenu()
		{
			// Already closed: the menu flags are left as they are.
			if (!pnlActions.Visible) return;
			while (pnlActions.Top < pnlNavbarBG.Top)
			{
				pnlActions.Top += pnlActions.Height / 5;
				Refresh();
			}
			pnlActions.Visible = false;
			actionMenuActive = false;
			activeActionMenu = ActionMenu.DeleteCurrent;
		}

		#endregion

		// ImagesScrollControl
		private void ScrollLeft()
		{
			if (_currentPage > 0)
			{
				_currentPage--;
				RefreshPreview(Direction.FromLeft);
			}
		}

		private void ScrollRight()
		{
			// _pageNames must already be loaded, since no null check is made here.
			if (_currentPage < _pageNames.Count - 1)
			{
				_currentPage++;
				RefreshPreview(Direction.FromRight);
			}
		}

		/// <summary>
		/// Fills the side slots with the neighbouring pages, or hides a slot at either end, and
		/// moves the scroll indicator. It animates the change and draws the main page. With no
		/// pages it shows the centred "no pages" label instead. Every call closes the menu, save
		/// and success overlays.
		/// </summary>
		private void RefreshPreview(Direction direction)
		{
			if (_pageNames == null) return;
			if (_pageNames.Count > 0)
			{
				int pageNumber = _currentPage + 1;
                if (_currentPage > 0)
				{
					pageLeft.Image = ResizeImage(_pages[_currentPage - 1] as Image, smallImages, pageNumber - 1);
                    pageLeft.Visible = true;
				}
				else
				{
					pageLeft.Image = null;
					pageLeft.Visible = false;
				}
				if (_currentPage + 1 < _pageNames.Count)
				{
					pageRight.Image = ResizeImage(_pages[_currentPage + 1] as Image, smallImages, pageNumber + 1);
                    pageRight.Visible = true;
				}
				else
				{
					pageRight.Image = null;
					pageRight.Visible = false;
				}
                // Spreads indicator positions over the free width. For 5 pages, a 240 panel and an
                // 8-wide indicator, the divisor is 4 and the step is 58, so the last page puts the
                // indicator at 232, flush right. With one page the divisor is forced to 1 and the
                // indicator stays at 0.
                int numberOfPages = _pageNames.Count - 1;
                if (numberOfPages == 0)
                    numberOfPages = 1;
                int indicatorMaxSpace = (pnlBG.Width - scrollIndicator.Width) / numberOfPages;
				scrollIndicator.Left = _currentPage * indicatorMaxSpace;
				// Runs before the main image is replaced, so the zoom plays over the previous
				// page.
				Animate(direction);
				pageMain.Image = ResizeImage(_pages[_currentPage] as Image, new Size(pageMain.Width, pageMain.Height), pageNumber);
				// The empty branch hides pageMain, and only the one-page case shows it again here.
				if (_pageNames.Count == 1)
				{
					pageMain.Visible = true;
				}
				lblNoPages.Visible = false;
				scrollIndicator.Visible = true;
			}
			else
			{
				pageLeft.Visible = false;
				pageMain.Visible = false;
				pageRight.Visible = false;
				lblNoPages.Left = pnlBG.Width / 2 - lblNoPages.Width / 2;
				lblNoPages.Top = pnlBG.Height / 2 - lblNoPages.Height / 2;
				lblNoPages.Visible = true;
				scrollIndicator.Visible = false;
			}
			HideActionsMenu();
			HideSave();
			pnlSaveSuccess.Visible = false;
			// Replaced preview bitmaps are not disposed here; a full collection is forced after
			// each refresh instead.
			GC.Collect();
		}

		/// <summary>
		/// Draws the new current page into the animation box over the side thumbnail the user moved
		/// toward. The box slides 20 pixels per repaint until its centre reaches the screen centre,
		/// then snaps there. It then grows by a tenth of the main preview size per step, with Top
		/// moving up as Height grows so the bottom edge stays fixed.
		/// </summary>
		private void Animate(Direction direction)
		{
			if (direction == Direction.None) return;
			PictureBox basePage = null;
			PictureBox animatePage = null;
			if (direction == Direction.FromLeft)
			{
				basePage = pageLeft;
				animatePage = pageLeftAnimate;
			}
			else if(direction == Direction.FromRight)
			{
				basePage = pageRight;
				animatePage = pageRightAnimate;
			}

			int pageNumber = _currentPage + 1;
			// Rendered at main preview size; the StretchImage mode shrinks it to the box's current
			// bounds.
			animatePage.Image = ResizeImage(_pages[_currentPage] as Image, new Size(pageMain.Width, pageMain.Height), pageNumber);
			animatePage.Left	= basePage.Left;
			animatePage.Top		= basePage.Top;
			animatePage.Width	= basePage.Width;
			animatePage.Height	= basePage.Height;
			animatePage.Visible = true;

			if (direction == Direction.FromLeft)
			{
				// Centring uses the primary screen's width, not the form's width.
				while (animatePage.Left + animatePage.Width / 2 < Screen.PrimaryScreen.Bounds.Width / 2)
				{
					animatePage.Left += 20;
					Refresh();
				}
			}
			else if (direction == Direction.FromRight)
			{
				while (animatePage.Left + animatePage.Width / 2 > Screen.PrimaryScreen.Bounds.Width / 2)
				{
					animatePage.Left -= 20;
					Refresh();
				}
			}

			animatePage.Left = Screen.PrimaryScreen.Bounds.Width / 2 - animatePage.Width / 2;
			Refresh();

			// For a 166x222 main preview the steps are 16 and 22. A 60x80 box stops growing at
			// 156x212, when the height first reaches 200 or more.
			int stepHeight = (int)(pageMain.Height / 10.0);
			int stepWidth = (int)(pageMain.Width / 10.0);
			while (animatePage.Height < pageMain.Height - stepHeight && animatePage.Width < pageMain.Width - stepWidth)
			{
				animatePage.Height += stepHeight;
				animatePage.Top -= stepHeight;
				animatePage.Width += stepWidth;
				animatePage.Left = Screen.PrimaryScreen.Bounds.Width / 2 - animatePage.Width / 2;
				Refresh();
            }
            animatePage.Visible = false;		
		}

		/// <summary>
		/// Returns a new bitmap of the target size on white, with the whole source stretched to
		/// fill it regardless of aspect ratio. A positive pageNumber is stamped onto it; 0 or less
		/// leaves it unnumbered.
		/// </summary>
		private Image ResizeImage(Image image, Size size, int pageNumber)
		{
			Image rImage = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(rImage))
			{
				g.Clear(Color.White);
				g.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
			}

			if (pageNumber > 0)
				rImage = DrawPageNumberOnImage(rImage, pageNumber);

			return rImage;
		}

		/// <summary>
		/// Draws on the given image in place and returns that same object. The number is padded to
		/// at least two digits (7 becomes "07", 123 stays "123") over a light box centred at the
		/// bottom, and a 1-pixel border is drawn around the edge.
		/// </summary>
		private Image DrawPageNumberOnImage(Image image, int pageNumber)
		{
			using (Graphics g = Graphics.FromImage(image))
			using (Font f = new Font("Tahoma", 7, FontStyle.Regular))
			using (Brush background = new SolidBrush(Color.Gainsboro), text = new SolidBrush(Color.Black))
			using (Pen border = new Pen(Color.Gainsboro))
			{
				SizeF numberSize = g.MeasureString(pageNumber.ToString().PadLeft(2, '0'), f);
				
				// Draw a background to improve contrast
    			g.FillRectangle(background, new Rectangle(image.Width / 2 - (int)numberSize.Width / 2 - 5, image.Height - (int)numberSize.Height - 2, (int)numberSize.Width + 8, (int)numberSize.Height + 2));
 
				// Draw the page number
                g.DrawString(pageNumber.ToString().PadLeft(2, '0'), f, text, (image.Width - numberSize.Width) / 2, image.Height - numberSize.Height - 1);
   
				// Draw a border
				g.DrawRectangle(border, 0, 0, image.Width - 1, image.Height - 1);
			}
			return image;
		}

		#region save and action menu events

		/// <summary>
		/// Refuses to save unless free space exceeds the Images folder size plus 524288 bytes.
		/// Otherwise it runs Common.SavePDF on a new thread. The UI thread polls carrier.Progress
		/// and pumps messages until carrier.SavingPDF turns false, which this loop relies on
		/// SavePDF to do. It then closes the save panel, optionally opens the file and shows the
		/// success panel.
		/// </summary>
		private void picbtnSaveOK_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;

			Common.DiskFreeSpace dfs = Common.GetDiskFreeSpace(applicationPath);
			if (Common.ImagesSize(applicationPath + "\\Images") + 524288 > dfs.FreeBytesAvailable) // Approximate size of PDF file
			{
				MessageBox.Show("There is not enough free disk space on the device to create the PDF file. Please free up some space and try again.", "Insufficient Disk Space", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			else
			{
				if (!Directory.Exists(DEFAULT_SAVE_PATH)) Directory.CreateDirectory(DEFAULT_SAVE_PATH);

				pdfSaving = true;

				Label loadBox;
				Panel loadingPanel = Common.LoadingPanel(this, out loadBox);			
				loadingPanel.Visible = true;
				loadingPanel.BringToFront();
				loadBox.Text = "Saving PDF...";
				Application.DoEvents();

				Common carrier = new Common();
				carrier.PDFFileName = DEFAULT_SAVE_PATH + "\\" + txtSaveFilename.Text;
				// Passes the list of thumbnail paths itself. pdfSaving keeps the delete handlers
				// from changing it while the thread reads it.
				carrier.Images = _pageNames;
				carrier.SavingPDF = true;
				Thread th = new Thread(new ThreadStart(carrier.SavePDF));
				th.Start();

				loadBox.Height = loadBox.Height * 2; // refresh issue
				Application.DoEvents();
				do
				{
					loadBox.Text = "Saving PDF...\n" + carrier.Progress.ToString() + "% complete";
					Application.DoEvents();
				} while (carrier.SavingPDF == true);

				loadingPanel.Visible = false;
				loadingPanel.Dispose();
				loadingPanel = null;
				pdfSaving = false;
				HideSave();
				// Opens the PDF with whatever the device associates with the file.
				if (chkOpenAfterSave.Checked) System.Diagnostics.Process.Start(carrier.PDFFileName, null);
				pnlSaveSuccess.Visible = true;
				carrier = null;
			}
		}

		private void picbtnSaveCancel_Click(object sender, System.EventArgs e)
		{
			HideSave();
		}

		private void txtSaveFilename_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Strips backslashes after every key, so the name cannot reach into another folder
			// under the save path.
			txtSaveFilename.Text = txtSaveFilename.Text.Replace("\\", "");
		}

		private void txtSaveFilename_LostFocus(object sender, System.EventArgs e)
		{
			// Appends ".pdf" only when ".pdf" appears nowhere in the name, compared
			// case-insensitively; "a.PDF" is left as is.
			if (txtSaveFilename.Text.ToLower().IndexOf(".pdf") == -1) txtSaveFilename.Text += ".pdf";
		}

		/// <summary>
		/// Asks for confirmation, then deletes the thumbnail and its matching .jpg and removes the
		/// entry from both lists. It steps back one page unless already at the first. Deleting
		/// index 2 of 3 leaves index 1; deleting index 0 stays at 0, now showing the former second
		/// page. The menu closes whether the answer is Yes or No.
		/// </summary>
		private void picbtnDeleteCurrentPage_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;

			if (_pageNames.Count > 0)
			{
				if (MessageBox.Show("Are you sure you want to delete the current page?", "Delete Current Page?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					File.Delete(_pageNames[_currentPage].ToString());
					File.Delete(_pageNames[_currentPage].ToString().Replace(".thumb", ".jpg"));

					_pageNames.RemoveAt(_currentPage);
					_pages.RemoveAt(_currentPage);
					if (_currentPage > 0) _currentPage--;
					RefreshPreview(Direction.None);
				}
				HideActionsMenu();
			}	
		}

		private void picbtnDeleteAllPages_Click(object sender, System.EventArgs e)
		{
			if (pdfSaving) return;

			if (_pageNames.Count > 0)
			{
				if (MessageBox.Show("Are you sure you want to delete all the pages?", "Delete All Pages?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// Deletes every file in the Images folder, not only the .thumb files, then
					// reloads the now-empty lists.
					string[] images = Directory.GetFiles(applicationPath + "\\Images");
					foreach (string image in images)
						File.Delete(image);
					ReloadArrays();
					RefreshPreview(Direction.None);
					HideActionsMenu();
				}
			}	
		}

		private void picbtnSavePDF_Click(object sender, System.EventArgs e)
		{
			HideActionsMenu();
			ShowSave();
		}

		private void picbtnSaveSuccessOK_Click(object sender, System.EventArgs e)
		{
			// Clears the menu flag along with the success panel, so the next keys go back to page
			// navigation.
			pnlSaveSuccess.Visible = false;
			actionMenuActive = false;
		}
		#endregion

	}
}
