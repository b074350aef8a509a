using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Barcode.FontMetrics
{
	/// <summary>
	/// This class encapsulates property related to font functionalities.
	/// </summary>
	internal class FontMetrics2
	{      
		/// <summary>
		/// Get font show height.
		/// </summary>
		public static int GetFontHeight(Font font)
		{
			float fHeight = getPixelHeight(font);
			FontFamily ff = font.FontFamily;
			FontStyle fs = FontStyle.Regular;
			// Dividing and then multiplying by the same line spacing cancels, so the result is the
			// measured height rounded up, e.g. 18.4 becomes 19. Style is always read as Regular,
			// whatever the font's own style.
			double dHeight = (double) fHeight / ff.GetLineSpacing(fs);
			return (int) Math.Ceiling(dHeight * ff.GetLineSpacing(fs));
		}
			
		/// <summary>
		/// Get top margin of font.
		/// </summary>
		public static int GetFontTopMargin(Font font)
		{
			float fHeight = getPixelHeight(font);
			FontFamily ff = font.FontFamily;
			FontStyle fs = FontStyle.Regular;
			double dHeight = (double) fHeight / ff.GetLineSpacing(fs);
			// Design-unit gap above the em square, scaled to pixels. Example: spacing 2355, em
			// 2048, measured 18.4 gives 18.4 / 2355 * 307 ≈ 2.4, which rounds up to 3.
			double dTopMargin = ff.GetLineSpacing(fs) - ff.GetEmHeight(fs);
			return (int) Math.Ceiling(dHeight * dTopMargin);
		}

		/// <summary>
		/// Get the pixel height of specified font.
		/// </summary>
		private static float getPixelHeight(Font fnt)
		{
			// This surface exists only to obtain a Graphics for measuring; its size does not bound
			// the result.
			using (Image m_Image = new Bitmap(100, 100, PixelFormat.Format32bppArgb))
			using (Graphics g = Graphics.FromImage(m_Image))
			{
				SizeF sizeF = g.MeasureString("A", fnt);
				return sizeF.Height;
			}
		}
	}
}
