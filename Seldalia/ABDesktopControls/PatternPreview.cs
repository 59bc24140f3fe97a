using System;
using System.Drawing;
using System.Windows.Forms;
using IxroVio;
using IxroVio.Patterns;
using ABPatternDrawing;

namespace ABDesktopControls
{
	/// <summary>
	/// Shows the whole pattern as it will look stitched, scaled to fit the control.
	/// </summary>
	public class PatternPreview : System.Windows.Forms.UserControl
	{
		private Pattern fPattern;
		private Bitmap fImage;

		public PatternPreview() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PatternPreview_Paint);
		}

		/// <summary>
		/// The picture is drawn on the next paint, so a hidden preview costs nothing. Null clears it.
		/// </summary>
		public Pattern Pattern {
			set {
				fPattern = value;
				if (fImage != null)
					fImage.Dispose();
				fImage = null;
				Invalidate();
			}
		}

		private void PatternPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if (fPattern == null || fPattern.Width < 1 || fPattern.Height < 1)
				return;
			// Cells as large as fit, at least 1 px; e.g. 100x50 cells in 332x331 give 3 px.
			int cell = Math.Max(1, Math.Min(ClientSize.Width / fPattern.Width, ClientSize.Height / fPattern.Height));
			if (fImage == null)
				fImage = PatternImage.GetPatternImage(fPattern, ABPatternRenderMode.Simulation, cell, cell);
			float scale = Math.Min((float)ClientSize.Width / fImage.Width, (float)ClientSize.Height / fImage.Height);
			float w = fImage.Width * scale;
			float h = fImage.Height * scale;
			e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			e.Graphics.DrawImage(fImage, (ClientSize.Width - w) / 2, (ClientSize.Height - h) / 2, w, h);
		}
	}
}
