using System.Drawing;
using System.Text;
using OnBarcode.Barcode;
using Xunit;
using ZXing;
using ZXing.Common;

namespace OnBarcode.Tests
{
	/// <summary>
	/// Code 128 and GS1-128, the 2 of 5 codes, Code 39, Code 93 and Codabar drawn through Linear.
	/// </summary>
	public class Code128FamilyTests
	{
		private static readonly string[] TwoOfFive = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };

		private static Linear Draw(BarcodeType type, string data, bool checksum, out Bitmap image)
		{
			Linear linear = new Linear();
			linear.Type = type;
			linear.Data = data;
			linear.AddCheckSum = checksum;
			linear.X = 2;
			image = linear.drawBarcode();
			return linear;
		}

		private static Result Read(Bitmap image, BarcodeFormat format, bool extended = false)
		{
			BarcodeReader reader = new BarcodeReader();
			reader.Options = new DecodingOptions
			{
				TryHarder = true, PossibleFormats = new[] { format }, AssumeGS1 = true,
				UseCode39ExtendedMode = extended, ReturnCodabarStartEnd = true
			};
			return reader.Decode(image);
		}

		// Code sets A, B, C and automatic switching (set C for the digits, a shift for the tab).
		[Theory]
		[InlineData(BarcodeType.CODE128, "Ab\tc 1234567890x")]
		[InlineData(BarcodeType.CODE128A, "CODE\t128A")]
		[InlineData(BarcodeType.CODE128B, "Code 128b")]
		[InlineData(BarcodeType.CODE128C, "0123456789")]
		public void Code128ReadsBack(BarcodeType type, string data)
		{
			Bitmap image;
			Draw(type, data, false, out image);

			Result result = Read(image, BarcodeFormat.CODE_128);

			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Fact]
		public void Code128PacksDigitRunsInCodeSetC()
		{
			Bitmap image;
			int auto = Draw(BarcodeType.CODE128, "12345678", false, out image).getGeneratedImageWidthInPixel();
			int setB = Draw(BarcodeType.CODE128B, "12345678", false, out image).getGeneratedImageWidthInPixel();
			int setC = Draw(BarcodeType.CODE128C, "12345678", false, out image).getGeneratedImageWidthInPixel();

			Assert.Equal(setC, auto);
			Assert.Equal(setB - 4 * 11 * 2, auto);
		}

		// The leading FNC1 gives "]C1"; an FNC1 separator reads as GS (29).
		[Theory]
		[InlineData(BarcodeType.EAN128, "(01)12345678901231(10)ABC123[FNC1](21)XYZ", "]C1011234567890123110ABC123\u001d21XYZ")]
		[InlineData(BarcodeType.SSCC18, "12345678901234567", "]C100123456789012345675")]
		public void Gs1128ReadsBackWithItsApplicationIdentifiers(BarcodeType type, string data, string expected)
		{
			Bitmap image;
			Draw(type, data, false, out image);

			Result result = Read(image, BarcodeFormat.CODE_128);

			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		// The ITF check digit is modulo 10 with weights 3 and 1; an odd count gets a leading 0.
		[Theory]
		[InlineData(BarcodeType.INTERLEAVED25, "1234567890", false, "1234567890")]
		[InlineData(BarcodeType.INTERLEAVED25, "123456789", true, "1234567895")]
		[InlineData(BarcodeType.INTERLEAVED25, "12345678", true, "0123456784")]
		[InlineData(BarcodeType.ITF14, "1234567890123", false, "12345678901231")]
		public void InterleavedTwoOfFiveReadsBack(BarcodeType type, string data, bool checksum, string expected)
		{
			Bitmap image;
			Draw(type, data, checksum, out image);

			Result result = Read(image, BarcodeFormat.ITF);

			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		[Fact]
		public void Itf14IsFramedByBearerBars()
		{
			Bitmap image;
			Draw(BarcodeType.ITF14, "1234567890123", false, out image);
			int y = BarRow(image);

			Assert.Equal(Color.Black.ToArgb(), image.GetPixel(0, y).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), image.GetPixel(image.Width - 1, y).ToArgb());
		}

		// Bars against the standard's 2 of 5 table (narrow 2 px, wide 4 px); Identcode and Leitcode
		// check digits weigh the digits 4 and 9 from the left.
		[Theory]
		[InlineData(BarcodeType.CODE2OF5, "123456", true, "1234565")]
		[InlineData(BarcodeType.IDENTCODE, "56310243031", false, "563102430313")]
		[InlineData(BarcodeType.LEITCODE, "2134807501640", false, "21348075016401")]
		public void TwoOfFiveBarsFollowTheStandard(BarcodeType type, string data, bool checksum, string digits)
		{
			Bitmap image;
			Draw(type, data, checksum, out image);
			StringBuilder expected = new StringBuilder();
			if (type == BarcodeType.CODE2OF5)
			{
				expected.Append("wnwnnn");
				foreach (char c in digits)
				{
					foreach (char bar in TwoOfFive[c - '0'])
					{
						expected.Append(bar).Append('n');
					}
				}
				expected.Append("wnnnw");
			}
			else
			{
				expected.Append("nnnn");
				for (int i = 0; i < digits.Length; i += 2)
				{
					for (int k = 0; k < 5; k++)
					{
						expected.Append(TwoOfFive[digits[i] - '0'][k]).Append(TwoOfFive[digits[i + 1] - '0'][k]);
					}
				}
				expected.Append("wnn");
			}

			Assert.Equal(expected.ToString(), Runs(image));
		}

		// Code 39 shows its modulo 43 check character "G" as data; Code 93 checks C and K itself.
		[Theory]
		[InlineData(BarcodeType.CODE39, "CODE-39 $", true, BarcodeFormat.CODE_39, "CODE-39 $G")]
		[InlineData(BarcodeType.CODE39EX, "Code39 ext!~", false, BarcodeFormat.CODE_39, "Code39 ext!~")]
		[InlineData(BarcodeType.CODE93, "CODE-93 $/+%", false, BarcodeFormat.CODE_93, "CODE-93 $/+%")]
		public void Code39And93ReadBack(BarcodeType type, string data, bool checksum, BarcodeFormat format, string expected)
		{
			Bitmap image;
			Draw(type, data, checksum, out image);

			Result result = Read(image, format, type == BarcodeType.CODE39EX);

			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		// Start B, stop D, and the check character "." that makes the values' sum a multiple of 16.
		[Fact]
		public void CodabarTakesItsStartStopAndCheckCharacters()
		{
			Linear linear = new Linear();
			linear.Type = BarcodeType.CODABAR;
			linear.Data = "1234-5678";
			linear.AddCheckSum = true;
			linear.X = 2;
			linear.CodabarStartChar = CodabarStartStopChar.B;
			linear.CodabarStopChar = CodabarStartStopChar.D;

			Result result = Read(linear.drawBarcode(), BarcodeFormat.CODABAR);

			Assert.NotNull(result);
			Assert.Equal("B1234-5678.D", result.Text);
		}

		[Theory]
		[InlineData(BarcodeType.CODE128C, "12A4")]
		[InlineData(BarcodeType.CODE128C, "123")]
		[InlineData(BarcodeType.CODE128B, "tab\t")]
		[InlineData(BarcodeType.ITF14, "12345A7890123")]
		[InlineData(BarcodeType.ITF14, "123456789012")]
		[InlineData(BarcodeType.SSCC18, "1234567890123456")]
		[InlineData(BarcodeType.CODE39, "code39")]
		[InlineData(BarcodeType.CODE93, "code93")]
		[InlineData(BarcodeType.CODABAR, "12A34")]
		public void InvalidDataGivesTheErrorImage(BarcodeType type, string data)
		{
			Bitmap image;
			Linear linear = Draw(type, data, false, out image);

			Assert.NotNull(image);
			Assert.Equal(0, linear.getGeneratedImageWidthInPixel());
		}

		/// <summary>
		/// The row of the symbol that crosses the most bars.
		/// </summary>
		private static int BarRow(Bitmap image)
		{
			int best = 0, most = -1;
			for (int y = 0; y < image.Height; y++)
			{
				int changes = 0;
				for (int x = 1; x < image.Width; x++)
				{
					changes += Dark(image, x, y) != Dark(image, x - 1, y) ? 1 : 0;
				}
				if (changes > most)
				{
					most = changes;
					best = y;
				}
			}
			return best;
		}

		/// <summary>
		/// The bars and spaces of the symbol from its first to its last bar, "n" for 2 px and "w"
		/// for 4 px.
		/// </summary>
		private static string Runs(Bitmap image)
		{
			int y = BarRow(image);
			int x = 0;
			while (!Dark(image, x, y))
			{
				x++;
			}
			int last = image.Width - 1;
			while (!Dark(image, last, y))
			{
				last--;
			}
			StringBuilder text = new StringBuilder();
			for (int start = x; x <= last + 1; x++)
			{
				if (x > last || Dark(image, x, y) != Dark(image, start, y))
				{
					text.Append(x - start == 2 ? 'n' : (x - start == 4 ? 'w' : '?'));
					start = x;
				}
			}
			return text.ToString();
		}

		private static bool Dark(Bitmap image, int x, int y)
		{
			return image.GetPixel(x, y).GetBrightness() < 0.5f;
		}
	}
}
