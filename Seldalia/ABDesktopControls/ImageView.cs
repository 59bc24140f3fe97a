/*
 * Shows a bitmap scaled by a zoom factor, scrollable, and centred when smaller than the client
 * area. Setting Bitmap or Zoom repaints and sizes the scroll area to the scaled image, and the
 * paint handler reads that size to centre the image.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ABDesktopControls
{
	public class ImageView : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Drawing.Bitmap fBitmap;
		private float fZoom = 1f;

		public ImageView() {
			InitializeComponent();
			
			// ResizeRedraw matters because the centring offsets depend on the client size.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.AutoScroll = true;
		}

        public Bitmap Bitmap {
            get { return fBitmap; }
            set { 
                fBitmap = value;
                Invalidate();
                SetAutoScrollMinSize();
            }
        }

        public float Zoom {
            get { return fZoom; }
            set {
                if (value != fZoom) {
                    fZoom = value;
                    Invalidate();
                    SetAutoScrollMinSize();
                }
            }
        }

        private void SetAutoScrollMinSize()
        {
            if (fBitmap != null)
                AutoScrollMinSize = new Size((int)(fBitmap.Width * fZoom), (int)(fBitmap.Height * fZoom));
            else
                AutoScrollMinSize = new Size(0, 0);
        }

		private void ImageView_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if (fBitmap != null) {
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
				e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				
				int left = 0;
				if (ClientSize.Width > AutoScrollMinSize.Width)
					left = (ClientSize.Width - AutoScrollMinSize.Width) / 2;

				int top = 0;
				if (ClientSize.Height > AutoScrollMinSize.Height)
					top = (ClientSize.Height - AutoScrollMinSize.Height) / 2;

                System.Drawing.Drawing2D.Matrix lMatrix = new System.Drawing.Drawing2D.Matrix();
                // AutoScrollPosition is negative once scrolled, so adding it moves the image up or
                // left. Scale is prepended, so the translation stays in device pixels.
                lMatrix.Translate(AutoScrollPosition.X + left, AutoScrollPosition.Y + top);
                lMatrix.Scale(fZoom, fZoom);
                e.Graphics.Transform = lMatrix;
                lMatrix.Dispose();

                // Drawn at the source size because the transform applies the zoom.
                e.Graphics.DrawImage(fBitmap, new RectangleF(0, 0, fBitmap.Width, fBitmap.Height));
			}
		}
		
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.SuspendLayout();
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ImageView";
			this.Size = new System.Drawing.Size(88, 77);

			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageView_Paint);
			this.ResumeLayout(false);
		}
	}
}
