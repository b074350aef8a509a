/*
 * Drives the library's web image streams and web-form controls inside a hosted HttpContext and
 * checks the images they write. Get builds a request from a page name and query, passes it to the
 * matching static stream, flushes the response into PageRequest's buffer and loads that buffer as
 * a Bitmap after checking the content type. GetImageOf renders a control to HTML, pulls the query
 * out of its img tag and hands it to Get, so each web-form test checks both the address the
 * control emits and the image drawn from it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using OnBarcode.Barcode;
using OnBarcode.Barcode.ASPNET;
using Xunit;
using ZXing;

namespace OnBarcode.Tests
{
	/// <summary>
	/// The web streams and web-form controls, called as a page of the site calls them.
	/// </summary>
	public class WebTests
	{
		/// <summary>A request to a page of the site that keeps the response body.</summary>
		private class PageRequest : SimpleWorkerRequest
		{
			/// <summary>
			/// Collects the raw response bytes; Get rewinds it before loading the image.
			/// </summary>
			public readonly MemoryStream Body = new MemoryStream();

			/// <summary>
			/// The application path "/" maps to the temp directory, and query is the raw text after
			/// the question mark.
			/// </summary>
			public PageRequest(string page, string query) : base("/", Path.GetTempPath(), page, query, TextWriter.Null)
			{
			}

			public override void SendResponseFromMemory(byte[] data, int length)
			{
				Body.Write(data, 0, length);
			}
		}

		/// <summary>Request the page with the query and return the image it answers with.</summary>
		private static Bitmap Get(string page, string query, string contentType)
		{
			PageRequest request = new PageRequest(page, query);
			HttpContext context = new HttpContext(request);
			// An unrecognised page name draws nothing, and the Bitmap constructor below then fails
			// on the empty body.
			switch (page)
			{
				case "linear.aspx": LinearWebStream.drawBarcode(context.Request, context.Response); break;
				case "qrcode.aspx": QRCodeWebStream.drawBarcode(context.Request, context.Response); break;
				case "datamatrix.aspx": DataMatrixWebStream.drawBarcode(context.Request, context.Response); break;
				case "pdf417.aspx": PDF417WebStream.drawBarcode(context.Request, context.Response); break;
				case "micro-pdf417.aspx": MicroPDF417WebStream.drawBarcode(context.Request, context.Response); break;
				case "micro-qrcode.aspx": MicroQRCodeWebStream.drawBarcode(context.Request, context.Response); break;
			}
			// Flush hands the buffered output to the worker request, which is how it reaches Body.
			context.Response.Flush();
			Assert.Equal(contentType, context.Response.ContentType);
			request.Body.Position = 0;
			return new Bitmap(request.Body);
		}

		/// <summary>Render the web-form control and request the address of its image.</summary>
		private static Bitmap GetImageOf(Control control, string page)
		{
			StringWriter html = new StringWriter();
			control.RenderControl(new HtmlTextWriter(html));
			// The HTML must be exactly one img tag pointing at the page, with everything after the
			// question mark captured; the assertion message shows the HTML when it is not.
			Match img = Regex.Match(html.ToString(), "^<img src=\"" + page + "\\?([^\"]*)\" />$");
			Assert.True(img.Success, html.ToString());
			return Get(page, img.Groups[1].Value, "image/png");
		}

		private static void AssertSameImage(Bitmap expected, Bitmap actual)
		{
			Assert.Equal(expected.Size, actual.Size);
			// Every second pixel in each direction is compared only as dark or light around
			// brightness 0.5, so compression shading passes but moved bars or a size change do
			// not.
			for (int y = 0; y < expected.Height; y += 2)
			{
				for (int x = 0; x < expected.Width; x += 2)
				{
					Assert.Equal(expected.GetPixel(x, y).GetBrightness() < 0.5f, actual.GetPixel(x, y).GetBrightness() < 0.5f);
				}
			}
		}

		[Theory]
		[InlineData("linear.aspx", "TYPE=10&DATA=400638133393&X=2&FORMAT=gif", "image/gif", BarcodeFormat.EAN_13, "4006381333931")]
		[InlineData("qrcode.aspx", "DATA=Web+QR&X=4&IMAGE-FORMAT=bmp", "image/bmp", BarcodeFormat.QR_CODE, "Web QR")]
		[InlineData("datamatrix.aspx", "DATA=Web+Data+Matrix&X=4&IMAGE-FORMAT=png", "image/png", BarcodeFormat.DATA_MATRIX, "Web Data Matrix")]
		[InlineData("pdf417.aspx", "DATA=Web+PDF417&X=2&IMAGE-FORMAT=jpg", "image/jpeg", BarcodeFormat.PDF_417, "Web PDF417")]
		public void StreamAnswersWithItsBarcodeInTheAskedFormat(string page, string query, string contentType, BarcodeFormat format, string data)
		{
			// Plus signs in the queries decode to spaces, and the EAN-13 text gains check digit 1
			// on the twelve queried digits.
			Assert.Equal(data, Reader.Read(Get(page, query, contentType), format).Text);
		}

		[Fact]
		public void MicroPDF417StreamDrawsTheQueriedSymbol()
		{
			MicroPDF417 expected = new MicroPDF417();
			expected.Data = "Web MicroPDF417";
			expected.X = 3;
			// The stream's output is compared with the same symbol drawn directly rather than
			// decoded.
			AssertSameImage(expected.drawBarcode(), Get("micro-pdf417.aspx", "DATA=Web+MicroPDF417&X=3&IMAGE-FORMAT=gif", "image/gif"));
		}

		[Fact]
		public void MicroQRCodeStreamAnswersWithItsBarcode()
		{
			// Micro QR is read through ZXingCpp and the Text field of its report is compared.
			string report = ZXingCpp.Read(Get("micro-qrcode.aspx", "DATA=12345&X=5&IMAGE-FORMAT=bmp", "image/bmp"), "MicroQRCode");
			Assert.Equal("12345", ZXingCpp.Field(report, "Text"));
		}

		[Fact]
		public void BadQueryValuesFallBackToTheDefaults()
		{
			Bitmap expected = Get("linear.aspx", "TYPE=1&DATA=123", "image/png");
			// Each added value (non-numeric X, a 45 degree rotation, an unknown format, an unknown
			// colour, a font by name) must leave the image identical to the plain request's, still
			// PNG.
			AssertSameImage(expected, Get("linear.aspx", "TYPE=1&DATA=123&X=wide&ROTATE=45&FORMAT=svg&FORE-COLOR=nope&TEXT-FONT=Arial", "image/png"));
		}

		[Fact]
		public void LinearWebFormPointsItsImageAtLinearAspxWithItsSettings()
		{
			LinearWebForm control = new LinearWebForm();
			control.Type = BarcodeType.CODE11;
			control.Data = "12-34";
			control.X = 3;
			control.Rotate = Rotate.Rotate90;
			// The control's property is ForegroundColor while Linear's is ForeColor; both get the
			// same colour.
			control.ForegroundColor = Color.Navy;
			control.TextFont = new Font("DejaVu Sans", 12, FontStyle.Bold);
			Linear expected = new Linear();
			expected.Type = BarcodeType.CODE11;
			expected.Data = "12-34";
			expected.X = 3;
			expected.Rotate = Rotate.Rotate90;
			expected.ForeColor = Color.Navy;
			// Sharing the Font object keeps text metrics identical on both sides.
			expected.TextFont = control.TextFont;
			AssertSameImage(expected.drawBarcode(), GetImageOf(control, "linear.aspx"));
		}

		[Fact]
		public void MicroPDF417WebFormPointsItsImageAtMicroPdf417AspxWithItsSettings()
		{
			MicroPDF417WebForm control = new MicroPDF417WebForm();
			control.Data = "Form";
			control.X = 3;
			control.ForeColor = Color.DarkGreen;
			MicroPDF417 expected = new MicroPDF417();
			expected.Data = "Form";
			expected.X = 3;
			expected.ForeColor = Color.DarkGreen;
			AssertSameImage(expected.drawBarcode(), GetImageOf(control, "micro-pdf417.aspx"));
		}
	}
}
