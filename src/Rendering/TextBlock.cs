using System.Drawing;
using System.Drawing.Imaging;
using OnBarcode.Barcode.Inner.core;
using Rectangle = OnBarcode.Barcode.Inner.core.Rectangle;

namespace Rendering
{
	/// <summary>
	/// Text element which support basic location, size, style and color.
	/// </summary>
	internal class TextBlock : PaintableRect
	{
		/// <summary>
		/// Text.
		/// </summary>
		public PaintableText[] textStrs;

		/// <summary>
		/// Font.
		/// </summary>
		public Font textFont;

		/// <summary>
		/// Color.
		/// </summary>
		public Color textColor;

		/// <summary>
		/// Minor text font.
		/// </summary>
		public Font minorTextFont1;

		/// <summary>
		/// Minor text color 1.
		/// </summary>
		public Color minorTextColor1;

		/// <summary>
		/// Enclosing boundary of the text.
		/// </summary>
		public Rectangle boundary;

		/// <summary>
		/// Constructs a new instance of TextBlock.
		/// </summary>
		public TextBlock() : base()
		{
			// With null textStrs, updateDimension returns false and updateLocation and paint do
			// nothing.
			boundary = null;
			textStrs = null;
			textFont = new Font("Arial", 12, FontStyle.Regular);
			textColor = Color.Black;

			// Items with textType 1 use the minor font and color; every other textType uses
			// textFont and textColor.
			minorTextFont1 = new Font("Arial", 10, FontStyle.Regular);
			minorTextColor1 = Color.Black;
		}

		/// <summary>
		/// Update dimension of each text element.
		/// </summary>
		/// <returns>Return true if element dimennsion has been successfully updated, return false otherwise.</returns>
		public bool updateDimension()
		{
			if (textStrs == null)
			{
				return false;
			}

			for (int i = 0; i < textStrs.Length; i++)
			{
				// A scratch bitmap per item, used only to get a Graphics for measuring.
				using (Image m_Image = new Bitmap(100, 100, PixelFormat.Format32bppArgb))
				using (Graphics g = Graphics.FromImage(m_Image))
				{
					SizeF sizeF;
					if (textStrs[i].textType == 1)
					{
						sizeF = g.MeasureString(textStrs[i].textStr, minorTextFont1);
					}
					else
					{
						sizeF = g.MeasureString(textStrs[i].textStr, textFont);
					}
					// Adding 0.5 and truncating rounds these non-negative sizes half up: 23.5
					// becomes 24 and 23.4 becomes 23.
					textStrs[i].width = (int) (sizeF.Width + 0.5);
					textStrs[i].height = (int) (sizeF.Height + 0.5);
				}
			}

			return true;
		}


		/// <summary>
		/// Calculate and update current location of each element.
		/// </summary>
		public void updateLocation()
		{
            // Sentinels, so the first item sets both the minimum and the maximum.
            int xMin = 65535;
            int yMin = 65535;
            int xMax = -65535;
            int yMax = -65535;
            if (textStrs == null)
            {
                return;
            }

			for (int i = 0; i < textStrs.Length; i++)
			{
                // Each item's position is refreshed before it is read.
                textStrs[i].updateLocation();
                
                if (textStrs[i].x < xMin)
                {
                    xMin = textStrs[i].x;
                }
                if (textStrs[i].x > xMax)
                {
                    xMax = textStrs[i].x;
                }
                if (textStrs[i].y < yMin)
                {
                    yMin = textStrs[i].y;
                }
                if (textStrs[i].y > yMax)
                {
                    yMax = textStrs[i].y;
                }
			}
            
            // The checks are strict, so a single item, or items sharing a row or column, leave
            // boundary as it was (null if never set). Only item positions count, not item sizes.
            if (xMin < xMax && yMin < yMax)
            {
                boundary = new Rectangle(xMin, yMin, xMax - xMin, yMax - yMin);
			}
		}

		/// <summary>
		/// Paint each text elment.
		/// </summary>
		public void paint(Graphics graphics, int x, int y)
		{
			if (textStrs == null)
			{
				return;
			}

			for (int i = 0; i < textStrs.Length; i++)
			{
				if (textStrs[i].textType == 1)
				{
					// The block's colors overwrite each item's color on every paint.
					textStrs[i].color = minorTextColor1;
					textStrs[i].paint(graphics, x, y, minorTextFont1);
				}
				else
				{
					textStrs[i].color = textColor;
					textStrs[i].paint(graphics, x, y, textFont);
				}
			}
		}
	}
}
