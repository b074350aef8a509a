using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace OnBarcode.Barcode.Inner
{
	/// <summary>
	/// Appearance and error settings of the symbology, passed on to the renderer.
	/// </summary>
	public partial class BarcodeSymbologyInner
	{
		/// <summary>
		/// Exception mode that gives an image carrying the exception message.
		/// </summary>
		private const int EXCEPTION_SHOW_ERROR_IMAGE = 0;

		/// <summary>
		/// What a failed render gives: 0 an error image, any other value nothing.
		/// </summary>
		int exceptionMode;
		/// <summary>
		/// Message painted on the error image.
		/// </summary>
		string exceptionMessage = "Invalid Barcode Settings";
		/// <summary>
		/// Where the message goes on the error image: 0 top, 1 middle, 2 bottom.
		/// </summary>
		int exceptionPosition;
		/// <summary>
		/// Flag for composite symbols, whose secondary data is drawn above the linear symbol.
		/// </summary>
		bool compositeSymbol;
		/// <summary>
		/// Segments a row of a stacked symbol.
		/// </summary>
		int segmentWidth;

		/// <summary>
		/// Set whether the module size is fitted to the barcode width and height.
		/// </summary>
		public void setAutoResizing(bool autoResizing)
		{
			this.renderer.autoResize = autoResizing;
		}

		/// <summary>
		/// Set the horizontal alignment of the symbol in the barcode width: 0 left, 1 centre, 2 right.
		/// </summary>
		public void setBarAlignment(int barAlignment)
		{
			this.renderer.barAlignment = barAlignment;
		}

		/// <summary>
		/// Set the colour of the bars.
		/// </summary>
		public void setForeColor(Color foreColor)
		{
			this.renderer.foreColor = foreColor;
		}

		/// <summary>
		/// Set the colour of the spaces and the background.
		/// </summary>
		public void setBackgroundColor(Color backgroundColor)
		{
			this.renderer.backColor = backgroundColor;
		}

		/// <summary>
		/// Get the colour of the spaces and the background.
		/// </summary>
		public Color getBackgroundColor()
		{
			return this.renderer.backColor;
		}

		/// <summary>
		/// Set the colour of the human readable text.
		/// </summary>
		public void setTextColor(Color textColor)
		{
			this.renderer.textColor = textColor;
		}

		/// <summary>
		/// Set the font of the top text (ISBN and ISSN).
		/// </summary>
		public void setTopTextFont(Font topTextFont)
		{
			this.renderer.topTextFont = topTextFont;
		}

		/// <summary>
		/// Set the colour of the top text (ISBN and ISSN).
		/// </summary>
		public void setTopTextColor(Color topTextColor)
		{
			this.renderer.topTextColor = topTextColor;
		}

		/// <summary>
		/// Set whether the secondary data makes a composite symbol.
		/// </summary>
		public void setCompositeSymbol(bool compositeSymbol)
		{
			this.compositeSymbol = compositeSymbol;
		}

		/// <summary>
		/// Set the segments a row of a stacked symbol.
		/// </summary>
		public void setSegmentWidth(int segmentWidth)
		{
			this.segmentWidth = segmentWidth;
		}

		/// <summary>
		/// Set what a failed render gives: 0 an error image, any other value nothing.
		/// </summary>
		public void setExceptionMode(int exceptionMode)
		{
			this.exceptionMode = exceptionMode;
		}

		/// <summary>
		/// Set the message of the error image.
		/// </summary>
		public void setExceptionMessage(string exceptionMessage)
		{
			this.exceptionMessage = exceptionMessage;
		}

		/// <summary>
		/// Set where the message goes on the error image: 0 top, 1 middle, 2 bottom.
		/// </summary>
		public void setExceptionPosition(int exceptionPosition)
		{
			this.exceptionPosition = exceptionPosition;
		}

		/// <summary>
		/// Create the image that stands for a failed render, when the exception mode asks for one.
		/// </summary>
		/// <returns>The error image, or null.</returns>
		internal Bitmap createErrorImage()
		{
			if (this.exceptionMode != EXCEPTION_SHOW_ERROR_IMAGE)
			{
				return null;
			}
			SizeF textSize;
			using (Bitmap scratch = new Bitmap(1, 1))
			using (Graphics measure = Graphics.FromImage(scratch))
			{
				textSize = measure.MeasureString(this.exceptionMessage, this.textFont);
			}
			int width = Math.Max((int) Math.Ceiling(textSize.Width) + 10, this.getSizeInPixel(barcodeWidth, true));
			int height = Math.Max((int) Math.Ceiling(textSize.Height) + 10, this.getSizeInPixel(barcodeHeight, true));
			Bitmap errorImage = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(errorImage))
			using (SolidBrush brush = new SolidBrush(this.renderer.foreColor))
			{
				g.Clear(this.renderer.backColor);
				float y = 5;
				if (this.exceptionPosition == 1)
				{
					y = (height - textSize.Height) / 2;
				}
				else if (this.exceptionPosition == 2)
				{
					y = height - textSize.Height - 5;
				}
				g.DrawString(this.exceptionMessage, this.textFont, brush, 5, y);
			}
			this.image = errorImage;
			return errorImage;
		}
	}
}
