/*
 * Draws UPC/EAN family symbols with the library's Linear class and reads them back with ZXing.Net
 * through Reader, checking the decoded text, which carries a computed check digit. Draw sets the
 * top text colour to blue so HasBluePixel can detect printed top text. Add-on rows also check the
 * extension ZXing reports, and invalid rows expect an image that reads as neither EAN-13 nor
 * UPC-E.
 */
using System.Drawing;
using OnBarcode.Barcode;
using Xunit;
using ZXing;

namespace OnBarcode.Tests
{
	public class UpcEanTests
	{
		private static Bitmap Draw(BarcodeType type, string data, string supData = "", int upceNumber = 0)
		{
			Linear linear = new Linear();
			linear.Type = type;
			linear.Data = data;
			linear.SupData = supData;
			linear.UPCENumber = upceNumber;
			linear.TopTextColor = Color.Blue;
			return linear.drawBarcode();
		}

		private static void AssertReads(string expected, Bitmap image, BarcodeFormat format)
		{
			Result result = Reader.Read(image, format);
			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		[Fact]
		public void Ean8AppendsItsCheckDigit()
		{
			AssertReads("12345670", Draw(BarcodeType.EAN8, "1234567"), BarcodeFormat.EAN_8);
		}

		[Fact]
		public void Ean13AppendsItsCheckDigit()
		{
			// The check digit 7 comes from weighting the twelve digits 1,3,1,3…: 5+0+2+4+2+4=17
			// plus 3×(9+1+3+1+3+5)=66 gives 83, and 7 brings it to 90.
			AssertReads("5901234123457", Draw(BarcodeType.EAN13, "590123412345"), BarcodeFormat.EAN_13);
		}

		[Fact]
		public void UpcAAppendsItsCheckDigit()
		{
			AssertReads("036000291452", Draw(BarcodeType.UPCA, "03600029145"), BarcodeFormat.UPC_A);
		}

		/// <summary>
		/// The expected text is number system, six digits and a check digit computed on the
		/// expanded UPC-A form: 654321 ends in 1, so it expands to 06510000432, weighted sum 43,
		/// check 7; rows ending 3, 4 and 8 reach the other expansion cases.
		/// </summary>
		[Theory]
		[InlineData(0, "654321", "06543217")]
		[InlineData(1, "654321", "16543214")]
		[InlineData(0, "123453", "01234531")]
		[InlineData(0, "123454", "01234543")]
		[InlineData(0, "123458", "01234589")]
		public void UpcETakesItsNumberSystemAndExpandsForTheCheckDigit(int numberSystem, string data, string expected)
		{
			AssertReads(expected, Draw(BarcodeType.UPCE, data, "", numberSystem), BarcodeFormat.UPC_E);
		}

		[Theory]
		[InlineData(BarcodeType.ISBN, "978030640615", "9780306406157")]
		[InlineData(BarcodeType.ISSN, "031743100", "9770317431002")]
		public void IsbnAndIssnReadAsEan13AndPrintTopText(BarcodeType type, string data, string expected)
		{
			// A blue pixel can only come from Draw's TopTextColor; the ISSN row's read text gains
			// the 977 prefix.
			Bitmap image = Draw(type, data);
			AssertReads(expected, image, BarcodeFormat.EAN_13);
			Assert.True(HasBluePixel(image));
		}

		[Theory]
		[InlineData(BarcodeType.EAN8_2, "1234567", "12", "12345670", BarcodeFormat.EAN_8)]
		[InlineData(BarcodeType.EAN8_5, "1234567", "12345", "12345670", BarcodeFormat.EAN_8)]
		[InlineData(BarcodeType.EAN13_2, "590123412345", "34", "5901234123457", BarcodeFormat.EAN_13)]
		[InlineData(BarcodeType.EAN13_5, "590123412345", "90000", "5901234123457", BarcodeFormat.EAN_13)]
		[InlineData(BarcodeType.ISBN_2, "979030640615", "12", "9790306406156", BarcodeFormat.EAN_13)]
		[InlineData(BarcodeType.ISBN_5, "978030640615", "51234", "9780306406157", BarcodeFormat.EAN_13)]
		[InlineData(BarcodeType.ISSN_2, "031743100", "05", "9770317431002", BarcodeFormat.EAN_13)]
		[InlineData(BarcodeType.ISSN_5, "031743100", "12345", "9770317431002", BarcodeFormat.EAN_13)]
		[InlineData(BarcodeType.UPCA_2, "03600029145", "12", "036000291452", BarcodeFormat.UPC_A)]
		[InlineData(BarcodeType.UPCA_5, "03600029145", "12345", "036000291452", BarcodeFormat.UPC_A)]
		[InlineData(BarcodeType.UPCE_2, "654321", "12", "06543217", BarcodeFormat.UPC_E)]
		[InlineData(BarcodeType.UPCE_5, "654321", "12345", "06543217", BarcodeFormat.UPC_E)]
		public void AddOnIsDrawnRightOfTheMainSymbol(BarcodeType type, string data, string supData, string expected, BarcodeFormat format)
		{
			Result result = Reader.Read(Draw(type, data, supData), format);
			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
			// ZXing returns the main symbol's text without the add-on and reports the add-on
			// digits separately, which must equal SupData exactly.
			Assert.Equal(supData, result.ResultMetadata[ResultMetadataType.UPC_EAN_EXTENSION]);
		}

		/// <summary>
		/// Rows cover a letter in the data, a caller-supplied check digit, an add-on on a plain
		/// type, a five-digit add-on on a two-digit type, a missing add-on, ISBN prefix 977 and
		/// UPC-E number system 2.
		/// </summary>
		[Theory]
		[InlineData(BarcodeType.EAN13, "59012341234A", "", 0)]
		[InlineData(BarcodeType.EAN13, "5901234123457", "", 0)]
		[InlineData(BarcodeType.EAN13, "590123412345", "12", 0)]
		[InlineData(BarcodeType.EAN13_2, "590123412345", "12345", 0)]
		[InlineData(BarcodeType.EAN8_5, "1234567", "", 0)]
		[InlineData(BarcodeType.ISBN, "977030640615", "", 0)]
		[InlineData(BarcodeType.UPCE, "654321", "", 2)]
		public void InvalidDataGivesTheErrorImage(BarcodeType type, string data, string supData, int upceNumber)
		{
			Bitmap image = Draw(type, data, supData, upceNumber);
			Assert.NotNull(image);
			Assert.Null(Reader.Read(image, BarcodeFormat.EAN_13));
			Assert.Null(Reader.Read(image, BarcodeFormat.UPC_E));
		}

		private static bool HasBluePixel(Bitmap image)
		{
			for (int y = 0; y < image.Height; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					Color c = image.GetPixel(x, y);
					// Loose thresholds accept anti-aliased text edges that are not pure blue.
					if (c.B > 200 && c.R < 100 && c.G < 100)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
