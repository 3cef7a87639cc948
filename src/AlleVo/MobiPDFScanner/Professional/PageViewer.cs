/*
 * Shows one scanned page full-screen, zoomable from 20 to 100 percent in 20-point steps and
 * pannable by dragging or arrow keys. Load reads the image through the Picture setter, which
 * builds a zoomed copy. Each zoom change rebuilds that copy and invalidates the picture box.
 * Page_Paint clamps the crop offset with SnapToEdges, then draws the visible window of the zoomed
 * copy, edge arrows, page name and zoom label into a reused offscreen bitmap and copies it to the
 * screen. RotatePageViewerScreen lays out the page area and three bottom buttons from the ratio
 * that Common.ScaleObj returns for the form size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace AlleVo.MobiPDFScanner.Professional
{
	/// <summary>
	/// Form holding image and allowing user to view page in zoomed in mode
	/// </summary>
	public class PageViewer : System.Windows.Forms.Form
	{
		#region[PRIVATE MEMBERS]
		/// <summary>
		/// is the picture box to hold the image
		/// </summary>
		private System.Windows.Forms.PictureBox Page;

		/// <summary>
		/// Each button has an ...HL box that is hidden at first and wired to the same click
		/// handler. RotatePageViewerScreen places it on the button's bounds, and ResetHighlight
		/// hides all of them before one is shown.
		/// </summary>
		private System.Windows.Forms.PictureBox picbtnZoomOut;
		private System.Windows.Forms.PictureBox picbtnBack;
		private System.Windows.Forms.PictureBox picbtnZoomIn;
		private System.Windows.Forms.PictureBox picbtnZoomOutHL;
		private System.Windows.Forms.PictureBox picbtnBackHL;
		private System.Windows.Forms.PictureBox picbtnZoomInHL;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// is the image placed in this container
		/// </summary>
		private Image _bPicture;
		/// <summary>
		/// is the offset calculated to crop the image
		/// </summary>
		private Point _pCropLocation;
		/// <summary>
		/// zoom level for this image
		/// </summary>
		private int _iZoom;
		/// <summary>
		/// minimal zoom level for this image
		/// </summary>
		private int _iZoomMin;
		/// <summary>
		/// maximum zoom level for this image
		/// </summary>
		private int _iZoomMax;
		/// <summary>
		/// zooming image to minimal zoom level thumnail like view
		/// </summary>
		private double _dZoom;
		/// <summary>
		/// step percent to zoom in or out
		/// </summary>
		private int _iZoomStep;
		/// <summary>
		/// needed for panning
		/// </summary>
		private int _iFirstTapX;
		/// <summary>
		/// needed for panning
		/// </summary>
		private int _iFirstTapY;
		/// <summary>
		/// current zoomed image
		/// </summary>
		private Image _bZoomedPicture;
		/// <summary>
		/// surface to my offscreen
		/// </summary>
		private Image _bOffscreen;
		/// <summary>
		/// required
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private string applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		/// <summary>
		/// Set by SnapToEdges and read by DrawOverlay to decide which edge arrows are drawn.
		/// </summary>
		private bool _showArrowTop = false;
		private bool _showArrowRight = false;
		private bool _showArrowBottom = false;
		private bool _showArrowLeft = false;
		/// <summary>
		/// Set before the form loads. PageViewer_Load opens this path with its extension replaced
		/// by jpg.
		/// </summary>
		private string _ImagePath = string.Empty;
		/// <summary>
		/// Drawn at the bottom left of the page by DrawOverlay.
		/// </summary>
		private string _PageName = string.Empty;
		private activeMenuItem activeItem = activeMenuItem.Back;
		private bool startResizing = false;
		/// <summary>
		/// Stays false until Load has set the picture, so a Page_Resize before that skips
		/// RotatePageViewerScreen.
		/// </summary>
		private bool startResize = false;
		/// <summary>
		/// Counts consecutive failed zoom attempts in the click handlers and returns to zero after
		/// a success.
		/// </summary>
		private int retry = 0;
		/// <summary>
		/// The zoom level saved before a click handler zooms, restored if zooming throws.
		/// </summary>
		private int _oldZoom = 0;
		enum activeMenuItem
		{
			ZoomIn,
			Back,
			ZoomOut
		};
		#endregion

		#region[CONSTRUCTOR/DESTRUCTOR]
		/// <summary>
		/// Initializes a new instance of the PageViewer class
		/// </summary>
		public PageViewer()
		{
			InitializeComponent();

			_bPicture = null;
			_pCropLocation = new Point(0, 0);
			// Zoom starts at the minimum of 20 percent, which _dZoom holds as the factor 0.2.
			_iZoom = 20;
			_dZoom = 0.2;
			_iZoomMin = 20;
			_iZoomMax = 100;
			_iZoomStep = 20;
		}

		#region override Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			// The page, its zoomed copy (unless it is the page itself) and the offscreen buffer
			// belong to this viewer; disposing the page frees its file.
			if (disposing && _bZoomedPicture != null && _bZoomedPicture != _bPicture)
				_bZoomedPicture.Dispose();
			if (disposing && _bPicture != null)
				_bPicture.Dispose();
			if (disposing && _bOffscreen != null)
				_bOffscreen.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion
		#endregion

		#region Properties
		public string ImagePath
		{
			set { _ImagePath = value; }
		}

		/// <summary>
		/// Setting the picture rebuilds the zoomed copy at the current level before returning. From
		/// then on the viewer disposes that image in Dispose.
		/// </summary>
		public Image Picture
		{
			get
			{
				return _bPicture;
			}

			set
			{
				_bPicture = value;
				CreateZoomedPicture();
				Page.Invalidate();
			}
		}

		public string PageName
		{
			set { _PageName = value; }
		}


		#endregion

		/// <summary>
		/// resets all the highlights of the navbar buttons
		/// </summary>
		private void ResetHighlight()
		{			
			picbtnBackHL.Visible = false;
			picbtnZoomInHL.Visible = false;
			picbtnZoomOutHL.Visible = false;
		}

		private void PageViewer_Resize(object sender, System.EventArgs e)
		{
			RotatePageViewerScreen();
		}

		private void PageViewer_Load(object sender, System.EventArgs e)
		{
			// Only the extension is swapped, so "page1.view" becomes "page1.jpg".
			System.Drawing.Bitmap bitmap = new Bitmap(Path.ChangeExtension(_ImagePath, "jpg"));
			Picture = bitmap;
			// Only after the picture exists does a later resize lay out the screen again.
			startResize = true;
		}

		#region[METHODS]

		/// <summary>
		/// Builds _bZoomedPicture for the current _dZoom. With no picture set, it keeps the old
		/// copy. Below 100 percent, a ZoomedImage gets the factor, the source image and the page's
		/// back colour. Its ZoomedPicture method runs on a new thread, and this method loops until
		/// that object's Zooming flag is false before taking bZoomedPicture.
		/// </summary>
		private void CreateZoomedPicture()
		{
			if (_bPicture != null)
			{
				// The previous zoomed copy is released; at 100 percent it is the page itself.
				if (_bZoomedPicture != null && _bZoomedPicture != _bPicture) _bZoomedPicture.Dispose();
				if (_iZoom == 100)
				{
					// nothing to do
					_bZoomedPicture = _bPicture;
				}
				else
				{
					ZoomedImage zoomedImage = new ZoomedImage();
					zoomedImage.BackColor = this.Page.BackColor;
					zoomedImage.dZoom = _dZoom;
					zoomedImage.bPicture = _bPicture;

					// thread
					System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(zoomedImage.ZoomedPicture));
					thread.Start();
					do
					{
						// wait
					}
					while (zoomedImage.Zooming == true);

					_bZoomedPicture = zoomedImage.bZoomedPicture;
					thread.Abort();
					thread = null;
					zoomedImage = null;
				}
			}
		}

		public void ZoomIn()
		{
			// Raises the zoom by one step, capped at _iZoomMax. For example, 80 becomes 100, and
			// 100 stays 100, in which case nothing is rebuilt or repainted.
			int iNewZoom = Math.Min(_iZoomMax, _iZoom + _iZoomStep);
			if (iNewZoom != _iZoom)
			{
				_iZoom = iNewZoom;
				// _dZoom is the factor given to ZoomedImage, so 60 percent gives 0.6.
				_dZoom = _iZoom / 100.0;
				CreateZoomedPicture();
				Page.Invalidate();
			}
		}

		public void ZoomOut()
		{
			// Lowers the zoom by one step, floored at _iZoomMin, so 40 becomes 20 and 20 stays 20.
			// SnapToEdges runs before the repaint so that an offset past the smaller copy's edge
			// is pulled back.
			int iNewZoom = Math.Max(_iZoomMin, _iZoom - _iZoomStep);
			if (iNewZoom != _iZoom)
			{
				_iZoom = iNewZoom;
				_dZoom = _iZoom / 100.0;
				CreateZoomedPicture();
				SnapToEdges();
				Page.Invalidate();
			}
		}

		/// <summary>
		/// checks the crop location so that we get no crop on zoomed image
		/// if zoomed image is smaller than owner
		/// </summary>
		private void SnapToEdges()
		{
			// Every arrow starts visible and is hidden when the offset is at or past its side, so
			// a visible arrow means more image lies beyond that edge.
			_showArrowTop = true;
			_showArrowRight = true;
			_showArrowBottom = true;
			_showArrowLeft = true;

			// is offset in bounds?
			if (_pCropLocation.X >= _bZoomedPicture.Width - Page.ClientSize.Width)
			{
				_pCropLocation.X = _bZoomedPicture.Width - Page.ClientSize.Width;
				_showArrowRight = false;
			}

			if (_pCropLocation.X <= 0)
			{
				_pCropLocation.X = 0;
				_showArrowLeft = false;
			}

			if (_pCropLocation.Y >= _bZoomedPicture.Height - Page.ClientSize.Height)
			{
				_pCropLocation.Y = _bZoomedPicture.Height - Page.ClientSize.Height;
				_showArrowBottom = false;
			}

			if (_pCropLocation.Y <= 0)
			{
				_pCropLocation.Y = 0;
				_showArrowTop = false;
			}
		}
		#endregion

		#region[EVENTS]
		/// <summary>
		/// Records where the drag starts. Page_MouseMove treats it as the previous pointer
		/// position.
		/// </summary>
		private void Page_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_iFirstTapX = e.X;
				_iFirstTapY = e.Y;
			}
		}

		private void Page_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The offset moves opposite to the pointer so the image follows the finger. Moving
				// from x 100 to x 130 lowers X by 30. No clamping happens here; SnapToEdges does
				// it during paint.
				_pCropLocation.X -= e.X - _iFirstTapX;
				_pCropLocation.Y -= e.Y - _iFirstTapY;
				// Moving the anchor makes each event apply only the movement since the previous
				// event.
				_iFirstTapX = e.X;
				_iFirstTapY = e.Y;
				Page.Invalidate();
			}
		}

		/// <summary>
		/// Draws into the offscreen graphics. It fills a triangle at the middle of each edge whose
		/// flag SnapToEdges left set. It also writes the page name at the bottom left and the zoom
		/// percentage at the bottom right in 7-point bold Tahoma, using measured sizes to keep both
		/// 2 pixels above the bottom.
		/// </summary>
		private void DrawOverlay(Graphics g)
		{
			Brush br = new SolidBrush(Color.LightSkyBlue);
			// Each triangle points outward, with its tip 2 pixels from the edge and a 16-pixel
			// base 9 pixels in.
			Point[] arrowTop = new Point[3] { new Point(Page.ClientSize.Width / 2, 2), new Point(Page.ClientSize.Width / 2 + 8, 9), new Point(Page.ClientSize.Width / 2 - 8, 9) };
			Point[] arrowBottom = new Point[3] { new Point(Page.ClientSize.Width / 2, Page.ClientSize.Height - 2), new Point(Page.ClientSize.Width / 2 - 8, Page.ClientSize.Height - 9), new Point(Page.ClientSize.Width / 2 + 8, Page.ClientSize.Height - 9) };
			Point[] arrowLeft = new Point[3] { new Point(2, Page.ClientSize.Height / 2), new Point(9, Page.ClientSize.Height / 2 - 8), new Point(9, Page.ClientSize.Height / 2 + 8) };
			Point[] arrowRight = new Point[3] { new Point(Page.ClientSize.Width - 2, Page.ClientSize.Height / 2), new Point(Page.ClientSize.Width - 9, Page.ClientSize.Height / 2 + 8), new Point(Page.ClientSize.Width - 9, Page.ClientSize.Height / 2 - 8) };

			if (_showArrowTop) g.FillPolygon(br, arrowTop);
			if (_showArrowBottom) g.FillPolygon(br, arrowBottom);
			if (_showArrowLeft) g.FillPolygon(br, arrowLeft);
			if (_showArrowRight) g.FillPolygon(br, arrowRight);

			Font font = new Font("Tahoma", 7, FontStyle.Bold);
			SizeF zoomSize = g.MeasureString("Zoom: " + _iZoom + "%", font);
			SizeF nameSize = g.MeasureString(_PageName, font);
			Brush fontBrush = new SolidBrush(Color.LightSkyBlue);
			g.DrawString(_PageName, font, fontBrush, 5, Page.ClientSize.Height - nameSize.Height - 2);
			g.DrawString("Zoom: " + _iZoom + "%", font, fontBrush, Page.ClientSize.Width - zoomSize.Width - 2, Page.ClientSize.Height - zoomSize.Height - 2);
			font.Dispose();
			fontBrush.Dispose();
			br.Dispose();
		}

		private void Page_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The buffer is created at the picture box's client size the first time it is needed.
			// Page_Resize replaces it when the size changes.
			if (_bOffscreen == null) _bOffscreen = new Bitmap(Page.ClientSize.Width, Page.ClientSize.Height);
			e.Graphics.DrawImage(_bOffscreen, 0, 0);

			// snap if needed
			SnapToEdges();

			Graphics offscreenGraphics = Graphics.FromImage(_bOffscreen);
			offscreenGraphics.Clear(Page.BackColor);

			if (_bPicture != null)
			{
				Rectangle destinationRectangle = new Rectangle(0, 0, Page.ClientSize.Width, Page.ClientSize.Height);
				// A view-sized window of the zoomed copy, starting at the crop offset. Because the
				// destination is the same size, this draw only crops and never scales.
				Rectangle sourceRectangle = new Rectangle(_pCropLocation.X, _pCropLocation.Y, Page.ClientSize.Width, Page.ClientSize.Height);

				// A copy narrower than the page is centred horizontally, so a 200-pixel copy on a
				// 240-pixel page is drawn from x 20.
				if (_bZoomedPicture.Width < Page.Width)
					destinationRectangle.X = (Page.Width - _bZoomedPicture.Width) / 2;

				offscreenGraphics.DrawImage(_bZoomedPicture, destinationRectangle, sourceRectangle, GraphicsUnit.Pixel);
				DrawOverlay(offscreenGraphics);

			}
			// The finished frame reaches the screen in one DrawImage call.
			e.Graphics.DrawImage(_bOffscreen, 0, 0);
			offscreenGraphics.Dispose();
		}

		/// <summary>
		/// Handles the Resize of both the picture box and the form. After load it lays out the
		/// screen again, then replaces the offscreen buffer with one of the new client size and
		/// disposes the old one.
		/// </summary>
		private void Page_Resize(object sender, System.EventArgs e)
		{
			if (startResize)
			{
				RotatePageViewerScreen();
			}
			if (_bOffscreen != null) _bOffscreen.Dispose();
			_bOffscreen = new Bitmap(Page.ClientSize.Width, Page.ClientSize.Height);
			Page.Invalidate();
		}

		private void picbtnZoomOut_Click(object sender, System.EventArgs e)
		{
			// If zooming throws, the level is restored and the handler calls itself again, so
			// retry counts attempts across these nested calls.
			try
			{
				_oldZoom = _iZoom;
				ResetHighlight();
				// The ...HL box appears over this button and stays until another press resets the
				// highlights.
				picbtnZoomOutHL.Visible = true;
				ZoomOut();
				retry = 0;
			}
			catch (Exception)
			{
				retry++;
				if (retry < 10)
				{
					// going back init
					_iZoom = _oldZoom;
					picbtnZoomOut_Click(null, null);
				}
				else
				{
					// Zooming out failed ten times: the level is kept and the next press retries.
					_iZoom = _oldZoom;
					retry = 0;
				}
			}
		}

		private void picbtnZoomIn_Click(object sender, System.EventArgs e)
		{
			// Follows the same retry pattern as zoom-out.
			try
			{
				_oldZoom = _iZoom;
				ResetHighlight();
				picbtnZoomInHL.Visible = true;
				ZoomIn();
				retry = 0;
			}
			catch (Exception)
			{
				retry++;
				if (retry < 10)
				{
					// going back init
					_iZoom = _oldZoom;
					picbtnZoomIn_Click(null, null);
				}
				else
				{
					_iZoom = _oldZoom;
					// After the tenth failure the level is restored and the zoom-out handler runs
					// instead. Retry is still ten at that point, so if that also fails it resets
					// retry to zero without another attempt.
					picbtnZoomOut_Click(null, null);
				}
			}
		}

		private void picbtnBack_Click(object sender, System.EventArgs e)
		{
			// The viewer must have been shown with an owner. Dispose then frees the page bitmap,
			// its zoomed copy and the buffer, which also releases the image file.
			this.Owner.Show();
			this.Close();
			this.Dispose();
		}
		#endregion

		private void PageViewer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up)
			{
				// Arrow keys pan 10 pixels per press. The offset stays unclamped until the next
				// paint snaps it.
				_pCropLocation.Y -= 10;
				Page.Invalidate();
			}

			if (e.KeyCode == Keys.Down)
			{
				_pCropLocation.Y += 10;
				Page.Invalidate();
			}

			if (e.KeyCode == Keys.Left)
			{
				_pCropLocation.X -= 10;
				Page.Invalidate();
			}

			if (e.KeyCode == Keys.Right)
			{
				_pCropLocation.X += 10;
				Page.Invalidate();
			}

			if (e.KeyCode == Keys.F2)
			{
				// F2 and F1 act like the zoom-in and zoom-out buttons, highlight included.
				picbtnZoomIn_Click(null, null);
			}

			if (e.KeyCode == Keys.F1)
			{
				picbtnZoomOut_Click(null, null);
			}
		}

		private void PageViewer_Deactivate(object sender, System.EventArgs e)
		{

		}
		
		public void RotatePageViewerScreen()
		{
			// These are the base sizes: 62-pixel buttons and a 240 by 258 page.
			Size buttonSize = new Size(62, 62);
			Size pageSize = new Size(240, 258);
			int buttonY = 11;
			int textY = 9;
			int statusBarHeight = 0;
			int arrowAdjust = 7;
            decimal ratio = 0;
            Common.scaleImages scaleImages = Common.scaleImages.None;
            Common.ScaleObj(this.Size, out ratio, out scaleImages, out statusBarHeight);

			// Depending on Common.ScaleObj's result, each size is divided or multiplied by the
			// ratio it returns; with None they stay as they are. For example, a ratio of 2 with Up
			// gives 124-pixel buttons.
			if (scaleImages == Common.scaleImages.Down)
			{
				buttonSize = new Size(Convert.ToInt32(buttonSize.Width / ratio), Convert.ToInt32(buttonSize.Height / ratio));
				pageSize = new Size(Convert.ToInt32(pageSize.Width / ratio), Convert.ToInt32(pageSize.Height / ratio));
				buttonY = Convert.ToInt32(buttonY / ratio);
				textY = Convert.ToInt32(textY / ratio);
				arrowAdjust = Convert.ToInt32(arrowAdjust / ratio);
			}

			if (scaleImages == Common.scaleImages.Up)
			{
				buttonSize = new Size(Convert.ToInt32(buttonSize.Width * ratio), Convert.ToInt32(buttonSize.Height * ratio));
				pageSize = new Size(Convert.ToInt32(pageSize.Width * ratio), Convert.ToInt32(pageSize.Height * ratio));
				buttonY = Convert.ToInt32(buttonY * ratio);
				textY = Convert.ToInt32(textY * ratio);
				arrowAdjust = Convert.ToInt32(arrowAdjust * ratio);
			}

			picbtnZoomIn.Size = buttonSize;
			picbtnZoomOut.Size = buttonSize;
			picbtnBack.Size = buttonSize;
			Page.Size = pageSize;

			// Each button image is resized starting from its current image, so every call rescales
			// the previous result.
			picbtnZoomIn.Image = ImageCreator.ResizeImage(picbtnZoomIn.Image, buttonSize);
			picbtnZoomInHL.Image = ImageCreator.ResizeImage(picbtnZoomInHL.Image, buttonSize);
			picbtnZoomOut.Image = ImageCreator.ResizeImage(picbtnZoomOut.Image, buttonSize);
			picbtnZoomOutHL.Image = ImageCreator.ResizeImage(picbtnZoomOutHL.Image, buttonSize);
			picbtnBack.Image = ImageCreator.ResizeImage(picbtnBack.Image, buttonSize);
			picbtnBackHL.Image = ImageCreator.ResizeImage(picbtnBackHL.Image, buttonSize);

			// Zoom-in sits at the bottom right, zoom-out at the bottom left, and back is centred
			// between them. Each ...HL box takes the same bounds as its button.
			picbtnZoomIn.Bounds = new Rectangle(this.Width - picbtnZoomIn.Width, this.Height - picbtnZoomIn.Height, picbtnZoomIn.Width, picbtnZoomIn.Height);
			picbtnZoomInHL.Bounds = picbtnZoomIn.Bounds;

			picbtnZoomOut.Bounds = new Rectangle(0, this.Height - picbtnZoomOut.Height, picbtnZoomOut.Width, picbtnZoomOut.Height);
			picbtnZoomOutHL.Bounds = picbtnZoomOut.Bounds;

			picbtnBack.Bounds = new Rectangle((this.Width - picbtnBack.Width) / 2, this.Height - picbtnBack.Height, picbtnBack.Width, picbtnBack.Height);
			picbtnBackHL.Bounds = picbtnBack.Bounds;

			// The page takes the full width and all the height above the button row, which
			// overrides the size set above.
			Page.Bounds = new Rectangle(0, 0, this.Width, this.Height - picbtnBack.Height);
		}

		private void PageViewer_Closed(object sender, System.EventArgs e)
		{
			
		}

		private void picbtnBack_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Shows the back highlight and processes pending messages so it can be painted before
			// the click handler closes the form.
			ResetHighlight();
			picbtnBackHL.Visible = true;
			Application.DoEvents();
		}

		private void PageViewer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == 27) // escape
			{
				e.Handled = true;
				// Escape behaves like pressing and then clicking back.
				picbtnBack_MouseDown(null, null);
				picbtnBack_Click(null, null);
			}
			if (e.KeyChar == 13)// enter
			{
				// Enter jumps from 20 to 100 percent. From 100, or from any level in between, it
				// drops to 20. The offset is clamped during the following paint.
				if( _iZoom == _iZoomMin)
				{
					_iZoom = _iZoomMax;
					_dZoom = _iZoomMax / 100.0;
					CreateZoomedPicture();
					Page.Invalidate();
				}
				else if( _iZoom == _iZoomMax)
				{
					_iZoom = _iZoomMin;
					_dZoom = _iZoomMin / 100.0;
					CreateZoomedPicture();
					Page.Invalidate();
				}
				else
				{
					_iZoom = _iZoomMin;
					_dZoom = _iZoomMin / 100.0;
					CreateZoomedPicture();
					Page.Invalidate();
				}
			}
		}

		/// <summary>
		/// Designer layout for a 240 by 320 screen; RotatePageViewerScreen later replaces these
		/// bounds. KeyPreview lets the form's key handlers see keys before the focused control, and
		/// the form's own Resize is routed to Page_Resize.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageViewer));
			this.Page = new System.Windows.Forms.PictureBox();
			this.picbtnZoomOut = new System.Windows.Forms.PictureBox();
			this.picbtnBack = new System.Windows.Forms.PictureBox();
			this.picbtnZoomIn = new System.Windows.Forms.PictureBox();
			this.picbtnZoomOutHL = new System.Windows.Forms.PictureBox();
			this.picbtnBackHL = new System.Windows.Forms.PictureBox();
			this.picbtnZoomInHL = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Page
			// 
			this.Page.Location = new System.Drawing.Point(0, 0);
			this.Page.Name = "Page";
			this.Page.Size = new System.Drawing.Size(240, 258);
			this.Page.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Page_MouseMove);
			this.Page.Resize += new System.EventHandler(this.Page_Resize);
			this.Page.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Page_MouseDown);
			this.Page.Paint += new System.Windows.Forms.PaintEventHandler(this.Page_Paint);
			// 
			// picbtnZoomOut
			// 
			this.picbtnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("picbtnZoomOut.Image")));
			this.picbtnZoomOut.Location = new System.Drawing.Point(0, 258);
			this.picbtnZoomOut.Name = "picbtnZoomOut";
			this.picbtnZoomOut.Size = new System.Drawing.Size(62, 62);
			this.picbtnZoomOut.Click += new System.EventHandler(this.picbtnZoomOut_Click);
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
			// picbtnZoomIn
			// 
			this.picbtnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("picbtnZoomIn.Image")));
			this.picbtnZoomIn.Location = new System.Drawing.Point(178, 258);
			this.picbtnZoomIn.Name = "picbtnZoomIn";
			this.picbtnZoomIn.Size = new System.Drawing.Size(62, 62);
			this.picbtnZoomIn.Click += new System.EventHandler(this.picbtnZoomIn_Click);
			// 
			// picbtnZoomOutHL
			// 
			this.picbtnZoomOutHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnZoomOutHL.Image")));
			this.picbtnZoomOutHL.Location = new System.Drawing.Point(3, 190);
			this.picbtnZoomOutHL.Name = "picbtnZoomOutHL";
			this.picbtnZoomOutHL.Size = new System.Drawing.Size(62, 62);
			this.picbtnZoomOutHL.Visible = false;
			this.picbtnZoomOutHL.Click += new System.EventHandler(this.picbtnZoomOut_Click);
			// 
			// picbtnBackHL
			// 
			this.picbtnBackHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnBackHL.Image")));
			this.picbtnBackHL.Location = new System.Drawing.Point(89, 190);
			this.picbtnBackHL.Name = "picbtnBackHL";
			this.picbtnBackHL.Size = new System.Drawing.Size(62, 62);
			this.picbtnBackHL.Visible = false;
			this.picbtnBackHL.Click += new System.EventHandler(this.picbtnBack_Click);
			this.picbtnBackHL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picbtnBack_MouseDown);
			// 
			// picbtnZoomInHL
			// 
			this.picbtnZoomInHL.Image = ((System.Drawing.Image)(resources.GetObject("picbtnZoomInHL.Image")));
			this.picbtnZoomInHL.Location = new System.Drawing.Point(175, 190);
			this.picbtnZoomInHL.Name = "picbtnZoomInHL";
			this.picbtnZoomInHL.Size = new System.Drawing.Size(62, 62);
			this.picbtnZoomInHL.Visible = false;
			this.picbtnZoomInHL.Click += new System.EventHandler(this.picbtnZoomIn_Click);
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
			// PageViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(37)), ((System.Byte)(44)));
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.picbtnZoomInHL);
			this.Controls.Add(this.picbtnBackHL);
			this.Controls.Add(this.picbtnZoomOutHL);
			this.Controls.Add(this.picbtnZoomIn);
			this.Controls.Add(this.picbtnBack);
			this.Controls.Add(this.picbtnZoomOut);
			this.Controls.Add(this.Page);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "PageViewer";
			this.Text = "MobiPDFScanner";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.PageViewer_Load);
			this.Closed += new System.EventHandler(this.PageViewer_Closed);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PageViewer_KeyPress);
			this.Resize += new System.EventHandler(this.Page_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PageViewer_KeyDown);
			this.ResumeLayout(false);
		}
	}
}
