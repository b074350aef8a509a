using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OnBarcode.Barcode.Inner;

namespace Trial
{
	/// <summary>
	/// Trial edition of the symbology: renders through BarcodeSymbologyInner and paints the trial
	/// message on every image it gives, in a band of its own so that the symbol stays readable.
	/// </summary>
	internal abstract class TrialMessageBase : BarcodeSymbologyInner
	{
		/// <summary>
		/// Smallest text size, in pixels, the message is shrunk to.
		/// </summary>
		private const float MIN_MESSAGE_SIZE = 6f;

		/// <summary>
		/// Space, in pixels, kept between copies of the message.
		/// </summary>
		private const float MESSAGE_SPACING = 24f;

		private bool trial = true;
		private int frequency = 1;
		private string content = "";
		private Font font;
		private string fontName = "Arial";
		private FontStyle fontStyle = FontStyle.Regular;
		private Color color = Color.Red;
		private int position = 0;

		/// <summary>
		/// Mark the edition as trial. The message is painted whatever the flag says.
		/// </summary>
		protected void isTrial(bool trial)
		{
			this.trial = trial;
		}

		/// <summary>
		/// Set how many times the message is repeated across the image.
		/// </summary>
		protected void displayFrequency(int frequency)
		{
			this.frequency = Math.Max(1, frequency);
		}

		/// <summary>
		/// Set the message text.
		/// </summary>
		protected void messageContent(string content)
		{
			this.content = content;
		}

		/// <summary>
		/// Set the message font.
		/// </summary>
		protected void messageFontStyle(Font font)
		{
			this.font = font;
			this.fontName = font.Name;
			this.fontStyle = font.Style;
		}

		/// <summary>
		/// Set the message font by name, size and style. A size of 0 or less fits the message to
		/// the image.
		/// </summary>
		protected void messageFontStyle(string name, float size, FontStyle style)
		{
			this.fontName = name;
			this.fontStyle = style;
			this.font = size > 0 ? new Font(name, size, style) : null;
		}

		/// <summary>
		/// Set the message colour.
		/// </summary>
		protected void messageColor(Color color)
		{
			this.color = color;
		}

		/// <summary>
		/// Set where the message band goes: 1 below the symbol, any other value above it.
		/// </summary>
		protected void messagePosition(int position)
		{
			this.position = position;
		}

		/// <summary>
		/// Render the barcode, or the error image, with the trial message.
		/// </summary>
		/// <returns>The image, or null when the render failed and no error image is wanted.</returns>
		public new Bitmap renderBarcode()
		{
			Bitmap image = base.renderBarcode();
			if (image == null)
			{
				image = this.createErrorImage();
			}
			if (image == null)
			{
				return null;
			}
			return this.paintMessage(image);
		}

		/// <summary>
		/// Render the barcode with the trial message into <paramref name="graphics"/>.
		/// </summary>
		public new bool renderBarcode(Graphics graphics)
		{
			Bitmap image = this.renderBarcode();
			if (image == null)
			{
				return false;
			}
			graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			return true;
		}

		/// <summary>
		/// Render the barcode with the trial message into <paramref name="stream"/>.
		/// </summary>
		public new void renderBarcode(Stream stream, ImageFormat format)
		{
			Bitmap image = this.renderBarcode();
			if (image != null && stream.CanSeek)
			{
				image.Save(stream, format);
			}
			else if (image != null)
			{
				// GDI+ encoders such as TIFF's seek back in what they write
				using (MemoryStream buffer = new MemoryStream())
				{
					image.Save(buffer, format);
					buffer.WriteTo(stream);
				}
			}
		}

		/// <summary>
		/// Render the barcode with the trial message into a GIF or JPEG file.
		/// </summary>
		public new bool renderBarcode(string imageFile)
		{
			string name = imageFile.ToLower();
			ImageFormat format = name.EndsWith(".gif") ? ImageFormat.Gif : (name.EndsWith(".jpg") ? ImageFormat.Jpeg : null);
			Bitmap image = format == null ? null : this.renderBarcode();
			if (image == null)
			{
				return false;
			}
			using (FileStream file = File.Open(imageFile, FileMode.Create, FileAccess.ReadWrite))
			{
				image.Save(file, format);
			}
			return true;
		}

		/// <summary>
		/// Add the message band to the image, with the message repeated as the frequency says.
		/// </summary>
		private Bitmap paintMessage(Bitmap image)
		{
			int copies = this.frequency;
			Font textFont = this.font;
			using (Bitmap scratch = new Bitmap(1, 1))
			using (Graphics measure = Graphics.FromImage(scratch))
			{
				Font smallest = new Font(this.fontName, MIN_MESSAGE_SIZE, this.fontStyle, GraphicsUnit.Pixel);
				float smallestWidth = measure.MeasureString(this.content, smallest).Width + MESSAGE_SPACING;
				// Fewer copies when even the smallest text does not fit a share of the width.
				while (copies > 1 && smallestWidth * copies > image.Width)
				{
					copies--;
				}
				if (textFont == null || (measure.MeasureString(this.content, textFont).Width + MESSAGE_SPACING) * copies > image.Width)
				{
					float fit = MIN_MESSAGE_SIZE * (image.Width / copies - MESSAGE_SPACING) / (smallestWidth - MESSAGE_SPACING);
					textFont = new Font(this.fontName, Math.Max(MIN_MESSAGE_SIZE, Math.Min(fit, 16f)), this.fontStyle, GraphicsUnit.Pixel);
				}
				// A message wider than its share of the image wraps onto more lines.
				float slot = (float) image.Width / copies;
				SizeF text = measure.MeasureString(this.content, textFont, (int) slot);
				int band = (int) Math.Ceiling(text.Height) + 2;
				Bitmap result = new Bitmap(image.Width, image.Height + band, PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(result))
				using (SolidBrush brush = new SolidBrush(this.color))
				using (StringFormat centred = new StringFormat())
				{
					centred.Alignment = StringAlignment.Center;
					g.Clear(this.getBackgroundColor());
					int imageY = this.position == 1 ? 0 : band;
					int bandY = this.position == 1 ? image.Height : 0;
					g.DrawImage(image, 0, imageY, image.Width, image.Height);
					for (int i = 0; i < copies; i++)
					{
						g.DrawString(this.content, textFont, brush, new RectangleF(i * slot, bandY + 1, slot, band), centred);
					}
				}
				return result;
			}
		}
	}
}
