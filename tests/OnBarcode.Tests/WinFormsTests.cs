/*
 * Checks each WinForms barcode control by painting it onto a black 600×600 bitmap, saving it to a
 * stream in a chosen format, and comparing the two. PaintAndSave receives the control's own
 * drawBarcode and SaveAsImage as delegates; the saved image must have the expected format, the
 * control's size and the painted pixels' shades. Most tests then decode the saved image, the Micro
 * QR test through ZXingCpp.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using OnBarcode.Barcode;
using OnBarcode.Barcode.WinForms;
using Xunit;
using ZXing;

namespace OnBarcode.Tests
{
	/// <summary>
	/// Each WinForms control placed on a form: it paints on the Graphics it is handed, sizes itself
	/// to the image, and saves the same image in its format. Needs an X display (Xvfb).
	/// </summary>
	public class WinFormsTests
	{
		/// <summary>Paint the control and save its image; both must agree with the control's size, and the saved image with each pixel painted clearly dark or light.</summary>
		private static Bitmap PaintAndSave(UserControl control, Action<Graphics> draw, Action<Stream> save, ImageFormat format)
		{
			using (Form form = new Form())
			using (Bitmap painted = new Bitmap(600, 600))
			using (Graphics graphics = Graphics.FromImage(painted))
			{
				// Disposing the form at the end of the using block also disposes the control.
				form.Controls.Add(control);
				// Anything the control leaves unpainted stays black, so the saved image must be
				// dark there too.
				graphics.Clear(Color.Black);
				draw(graphics);
				MemoryStream saved = new MemoryStream();
				save(saved);
				Bitmap image = new Bitmap(saved);
				Assert.Equal(format.Guid, image.RawFormat.Guid);
				// The control must have sized itself to exactly the image it saves.
				Assert.Equal(image.Size, control.Size);
				for (int y = 0; y < image.Height; y += 3)
				{
					for (int x = 0; x < image.Width; x += 3)
					{
						float shade = painted.GetPixel(x, y).GetBrightness();
						// Mid-tones such as anti-aliased edges or JPEG blur are skipped; clearly
						// dark or light samples must keep their side of 0.5, and a saved image
						// wider or taller than 600 would make painted.GetPixel throw.
						if (shade < 0.25f || shade > 0.75f)
						{
							Assert.Equal(shade < 0.5f, image.GetPixel(x, y).GetBrightness() < 0.5f);
						}
					}
				}
				return image;
			}
		}

		[Fact]
		public void LinearWinFormPaintsAndSavesItsBarcode()
		{
			LinearWinForm control = new LinearWinForm();
			control.Type = BarcodeType.EAN13;
			control.Data = "400638133393";
			control.X = 2;
			control.Format = ImageFormat.Jpeg;
			// Twelve digits go in; the decoded text carries check digit 1.
			Assert.Equal("4006381333931", Reader.Read(PaintAndSave(control, control.drawBarcode, control.SaveAsImage, ImageFormat.Jpeg), BarcodeFormat.EAN_13).Text);
		}

		[Fact]
		public void LinearWinFormTurnsItsSidesAt90Degrees()
		{
			LinearWinForm control = new LinearWinForm();
			control.Type = BarcodeType.CODE11;
			control.Rotate = Rotate.Rotate90;
			Bitmap image = PaintAndSave(control, control.drawBarcode, control.SaveAsImage, ImageFormat.Png);
			// With default data, a taller-than-wide image shows the 90 degree rotation swapped the
			// sides.
			Assert.True(image.Height > image.Width);
		}

		[Fact]
		public void DataMatrixWinFormPaintsAndSavesItsBarcode()
		{
			DataMatrixWinForm control = new DataMatrixWinForm();
			control.Data = "WinForms Data Matrix";
			control.X = 4;
			Assert.Equal("WinForms Data Matrix", Reader.Read(PaintAndSave(control, control.drawBarcode, control.SaveAsImage, ImageFormat.Png), BarcodeFormat.DATA_MATRIX).Text);
		}

		[Fact]
		public void PDF417WinFormPaintsAndSavesItsBarcode()
		{
			PDF417WinForm control = new PDF417WinForm();
			control.Data = "WinForms PDF417";
			control.X = 2;
			control.ImageFormat = ImageFormat.Bmp;
			Assert.Equal("WinForms PDF417", Reader.Read(PaintAndSave(control, control.drawBarcode, control.SaveAsImage, ImageFormat.Bmp), BarcodeFormat.PDF_417).Text);
		}

		[Fact]
		public void MicroPDF417WinFormPaintsAndSavesItsBarcode()
		{
			MicroPDF417WinForm control = new MicroPDF417WinForm();
			control.Data = "MicroPDF417";
			control.X = 2;
			// No decode here; the test relies on PaintAndSave's format, size and pixel checks.
			PaintAndSave(control, control.drawBarcode, control.SaveAsImage, ImageFormat.Png);
		}

		[Fact]
		public void MicroQRCodeWinFormPaintsAndSavesItsBarcode()
		{
			MicroQRCodeWinForm control = new MicroQRCodeWinForm();
			control.Data = "12345";
			control.X = 4;
			string report = ZXingCpp.Read(PaintAndSave(control, control.drawBarcode, control.SaveAsImage, ImageFormat.Png), "MicroQRCode");
			Assert.Equal("12345", ZXingCpp.Field(report, "Text"));
		}
	}
}
