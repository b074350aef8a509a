/*
 * Derives pixel font metrics: measuring a string on a scratch bitmap gives the line height, which
 * then scales the family's Regular-style design-unit metrics.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace OnBarcode.Barcode.Inner.images
{
	public class UtilFont
	{
		public static int GetFontHeight(Font font) 
		{ 
			
			float height = getFontHeight(font);

			FontFamily fontFamily = font.FontFamily; 
			FontStyle fontStyle = FontStyle.Regular; 
 
			// Dividing and then multiplying by the same line spacing returns the measured height,
			// rounded up: 18.4 gives 19.
			double scale = ( height / (double)fontFamily.GetLineSpacing(fontStyle) ); 

			return (int)Math.Ceiling(scale * fontFamily.GetLineSpacing(fontStyle)); 
		}

		public static int GetFontTopMargin(Font font) 
		{ 

			float height = getFontHeight(font);

			FontFamily fontFamily = font.FontFamily; 
			FontStyle fontStyle = FontStyle.Regular; 
 
			double scale = ( height / (double)fontFamily.GetLineSpacing(fontStyle) ); 

			// Gap above the em box in design units; spacing 2355, em 2048 and height 18.4 give
			// ceiling(2.40) = 3.
			double margin = fontFamily.GetLineSpacing(fontStyle) - fontFamily.GetEmHeight(fontStyle); 

			return (int)Math.Ceiling(scale * margin); 
		}

		private static float getFontHeight(Font font)
		{
			using (Image image = new Bitmap(100, 100, PixelFormat.Format24bppRgb))
			using (Graphics g = Graphics.FromImage(image))
			{
				SizeF sizeF = g.MeasureString("A", font);

				return sizeF.Height;
			}
		}
	}
}
