/*
 * Tests Linear's rendering by drawing symbols and reading pixels back out of the Bitmap. Scanned
 * bar rows are compared with patterns built here from the Code 11 and RM4SCC tables, and with each
 * other across outputs, sizes, rotations and margins. Most helpers find the symbol from the bottom
 * of the image: its top is the image height less getGeneratedImageHeightInPixel, so any rows above
 * it are skipped. Those are the rows where the trial message test looks for red ink. Code11 fixes
 * X at 2 px and Y at 40 px, and the offsets and run widths below depend on those values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using OnBarcode.Barcode;
using Xunit;

namespace OnBarcode.Tests
{
	/// <summary>
	/// The rendering core through Linear: Code 11, RM4SCC, output targets, sizes, rotation,
	/// margins, colours, the trial message and the error image.
	/// </summary>
	public class CoreTests
	{
		// Code 11 characters of the standard as wide (1) and narrow (0) elements, bar first.
		private static readonly Dictionary<char, string> Code11Table = new Dictionary<char, string>
		{
			{ '0', "00001" }, { '1', "10001" }, { '2', "01001" }, { '3', "11000" }, { '4', "00101" },
			{ '5', "10100" }, { '6', "01100" }, { '7', "00011" }, { '8', "10010" }, { '9', "10000" },
			{ '-', "00100" }, { '*', "00110" }
		};

		/// <summary>
		/// Narrow elements come out 2 px wide and wide ones 4 px, matching Code11Pattern. A bar
		/// height of 40 is what Ink takes as the start of the text rows.
		/// </summary>
		private static Linear Code11(string data)
		{
			Linear linear = new Linear();
			linear.Type = BarcodeType.CODE11;
			linear.Data = data;
			linear.X = 2;
			linear.Y = 40;
			return linear;
		}

		/// <summary>The row of the symbol through its bars, as '#' for dark and '.' for light.</summary>
		internal static string ScanBars(Bitmap image, Linear linear)
		{
			// Reads five rows below the symbol's top, inside the bars. The offset is counted from
			// the image bottom, so it holds only while nothing is added below the symbol;
			// MarginsAndColoursShow subtracts its bottom margin itself.
			int y = image.Height - linear.getGeneratedImageHeightInPixel() + 5;
			StringBuilder row = new StringBuilder();
			for (int x = 0; x < image.Width; x++)
			{
				row.Append(image.GetPixel(x, y).GetBrightness() < 0.5f ? '#' : '.');
			}
			// Trimming light pixels at both ends drops the quiet zones, so images of different
			// widths or margins compare on their bars alone.
			return row.ToString().Trim('.');
		}

		/// <summary>
		/// Weights run 1 up to maxWeight from the rightmost character, then restart at 1; '-'
		/// counts as 10, and a remainder of 10 becomes '-'. For "123-45" with maxWeight 10 the sum
		/// is 5·1 + 4·2 + 10·3 + 3·4 + 2·5 + 1·6 = 71, and 71 % 11 = 5, so C is '5'.
		/// </summary>
		private static char Code11Check(string data, int maxWeight)
		{
			int sum = 0;
			for (int i = 0; i < data.Length; i++)
			{
				int weight = i % maxWeight + 1;
				char c = data[data.Length - 1 - i];
				sum += weight * (c == '-' ? 10 : c - '0');
			}
			return sum % 11 == 10 ? '-' : (char) ('0' + sum % 11);
		}

		/// <summary>
		/// Elements alternate bar and space, starting with a bar. Wide elements become 4 characters
		/// and narrow ones 2, and each symbol character is followed by a 2-wide gap. The final gap
		/// is trimmed so the pattern ends on the stop character's last bar, as ScanBars does.
		/// </summary>
		private static string Code11Pattern(string symbolChars)
		{
			StringBuilder row = new StringBuilder();
			foreach (char c in symbolChars)
			{
				string elements = Code11Table[c];
				for (int i = 0; i < 5; i++)
				{
					row.Append(i % 2 == 0 ? '#' : '.', elements[i] == '1' ? 4 : 2);
				}
				row.Append("..");
			}
			return row.ToString().TrimEnd('.');
		}

		[Theory]
		[InlineData("123-45")]
		[InlineData("1234567890")]
		public void Code11DrawsTheStandardBarsWithItsCheckCharacters(string data)
		{
			// one check character C, and a second one K from ten data characters on
			string symbol = data + Code11Check(data, 10);
			// K is computed over the data plus C, with weights that restart after 9.
			if (data.Length >= 10)
			{
				symbol += Code11Check(symbol, 9);
			}
			Linear linear = Code11(data);
			Bitmap image = linear.drawBarcode();

			// The '*' start and stop frame the data and check characters, so the expected row
			// covers the whole symbol from first bar to last.
			Assert.Equal(Code11Pattern("*" + symbol + "*"), ScanBars(image, linear));
		}

		[Fact]
		public void Code11CheckCharacterShowsInTheTextOnlyWhenAsked()
		{
			Linear shown = Code11("123-45");
			Linear hidden = Code11("123-45");
			hidden.ShowCheckSumChar = false;
			Bitmap withCheck = shown.drawBarcode();
			Bitmap withoutCheck = hidden.drawBarcode();

			// Hiding the check character must leave the bars unchanged and change only the dark
			// pixel count in the text rows.
			Assert.Equal(ScanBars(withCheck, shown), ScanBars(withoutCheck, hidden));
			Assert.NotEqual(Ink(withCheck, shown, true), Ink(withoutCheck, hidden, true));
		}

		/// <summary>Dark pixels below the bars (the text) or in the band above the symbol.</summary>
		private static int Ink(Bitmap image, Linear linear, bool text)
		{
			// With text true, Ink counts from 40 rows below the symbol's top (Code11's bar height)
			// down to the image bottom. With text false it counts every row above the symbol's
			// top.
			int top = image.Height - linear.getGeneratedImageHeightInPixel();
			int from = text ? top + 40 : 0, to = text ? image.Height : top;
			int count = 0;
			for (int y = from; y < to; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					count += image.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
				}
			}
			return count;
		}

		[Fact]
		public void Rm4sccDrawsFourStateBarsWithItsCheckCharacter()
		{
			Linear linear = new Linear();
			linear.Type = BarcodeType.RM4SCC;
			linear.Data = "SN34RD1A";
			linear.X = 2;
			linear.Y = 30;
			Bitmap image = linear.drawBarcode();

			// each character is a row (ascenders) and a column (descenders) of the 6 x 6 table
			const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			// Each half sets exactly two of four bars. The row index i / 6 picks the ascender half
			// and the column index i % 6 picks the descender half.
			string[] halves = { "0011", "0101", "0110", "1001", "1010", "1100" };
			int rows = 0, columns = 0;
			// The expected states open with the start bar 'A' and close with the stop bar 'F'.
			StringBuilder expected = new StringBuilder("A");
			foreach (char c in linear.Data)
			{
				int i = chars.IndexOf(c);
				rows += i / 6 + 1;
				columns += i % 6 + 1;
				expected.Append(States(halves[i / 6], halves[i % 6]));
			}
			// Rows and columns are summed 1-based; (sum % 6 + 5) % 6 maps a remainder of 1..5 to
			// 0..4 and a remainder of 0 to 5. For SN34RD1A the rows sum to 22 and the columns to
			// 33, giving check index 3·6 + 2 = 20, the character K.
			int check = ((rows % 6 + 5) % 6) * 6 + (columns % 6 + 5) % 6;
			expected.Append(States(halves[check / 6], halves[check % 6])).Append('F');

			Assert.Equal(expected.ToString(), ScanStates(image, linear));
		}

		private static string States(string ascenders, string descenders)
		{
			StringBuilder states = new StringBuilder();
			for (int i = 0; i < 4; i++)
			{
				states.Append(ascenders[i] == '1' ? (descenders[i] == '1' ? 'F' : 'A') : (descenders[i] == '1' ? 'D' : 'T'));
			}
			return states.ToString();
		}

		/// <summary>Each bar as F(ull), A(scender), D(escender) or T(racker), from its dark rows.</summary>
		private static string ScanStates(Bitmap image, Linear linear)
		{
			int top = image.Height - linear.getGeneratedImageHeightInPixel();
			int barHeight = (int) linear.Y;
			StringBuilder states = new StringBuilder();
			bool inBar = false;
			for (int x = 0; x < image.Width; x++)
			{
				// A new bar is counted where the middle row turns dark. Its state then comes from
				// the row just under the top and the row just above the bottom of the Y-high bars.
				bool dark = image.GetPixel(x, top + barHeight / 2).GetBrightness() < 0.5f;
				if (dark && !inBar)
				{
					bool up = image.GetPixel(x, top + 1).GetBrightness() < 0.5f;
					bool down = image.GetPixel(x, top + barHeight - 2).GetBrightness() < 0.5f;
					states.Append(up ? (down ? 'F' : 'A') : (down ? 'D' : 'T'));
				}
				inBar = dark;
			}
			return states.ToString();
		}

		[Fact]
		public void EveryOutputGivesTheSameImage()
		{
			Linear linear = Code11("0123-4567");
			Bitmap bitmap = linear.drawBarcode();
			string file = Path.Combine(Path.GetTempPath(), "onbarcode-core-test.png");
			linear.drawBarcode(file);
			MemoryStream stream = new MemoryStream();
			linear.drawBarcode(stream);
			byte[] bytes = linear.drawBarcodeAsBytes();
			// The Graphics target draws into a blank bitmap of the same size, so its bars scan at
			// the same offsets as the Bitmap output.
			Bitmap drawn = new Bitmap(bitmap.Width, bitmap.Height);
			using (Graphics graphics = Graphics.FromImage(drawn))
			{
				linear.drawBarcode(graphics);
			}

			string expected = ScanBars(bitmap, linear);
			Assert.Equal(expected, ScanBars(new Bitmap(file), linear));
			Assert.Equal(expected, ScanBars(new Bitmap(new MemoryStream(stream.ToArray())), linear));
			Assert.Equal(expected, ScanBars(new Bitmap(new MemoryStream(bytes)), linear));
			Assert.Equal(expected, ScanBars(drawn, linear));
			// The file name ends in .png, and the saved file must decode as PNG.
			Assert.Equal(ImageFormat.Png.Guid, new Bitmap(file).RawFormat.Guid);
		}

		/// <summary>
		/// A stream that only goes forward, as a web response does.
		/// </summary>
		private class ForwardOnlyStream : MemoryStream
		{
			/// <summary>
			/// Reporting CanSeek false, with a Seek that throws, makes the draw fail if the encoder
			/// seeks back in the stream. The test therefore passes only when the image is written
			/// forward.
			/// </summary>
			public override bool CanSeek
			{
				get { return false; }
			}

			public override long Seek(long offset, SeekOrigin loc)
			{
				throw new System.NotSupportedException();
			}
		}

		[Fact]
		public void TiffGoesIntoAStreamThatCannotSeek()
		{
			Linear linear = Code11("0123-4567");
			linear.Format = ImageFormat.Tiff;
			ForwardOnlyStream stream = new ForwardOnlyStream();
			linear.drawBarcode(stream);
			// ToArray still works because the stream is a MemoryStream underneath.
			Bitmap tiff = new Bitmap(new MemoryStream(stream.ToArray()));

			Assert.Equal(ImageFormat.Tiff.Guid, tiff.RawFormat.Guid);
			Assert.Equal(ScanBars(linear.drawBarcode(), linear), ScanBars(tiff, linear));
		}

		// A draw to a file that throws (here with no data) still closes the file it opened.
		[Theory]
		[InlineData(typeof(Linear))]
		[InlineData(typeof(QRCode))]
		[InlineData(typeof(MicroQRCode))]
		[InlineData(typeof(DataMatrix))]
		[InlineData(typeof(PDF417))]
		[InlineData(typeof(MicroPDF417))]
		public void AFailedDrawToAFileClosesTheFile(System.Type symbol)
		{
			string file = Path.Combine(Path.GetTempPath(), "onbarcode-failed-" + symbol.Name + ".png");
			object barcode = System.Activator.CreateInstance(symbol);
			// Data is set to null through reflection so the same draw-to-file call fails on each
			// symbol type.
			symbol.GetProperty("Data").SetValue(barcode, null);

			Assert.ThrowsAny<System.Exception>(() => symbol.GetMethod("drawBarcode", new[] { typeof(string) }).Invoke(barcode, new object[] { file }));
			// Opening with FileShare.None fails while any handle to the file is still open, so
			// this open proves the failed draw released it.
			using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
			}
		}

		/// <summary>
		/// In PIXEL mode, X and Y are taken as pixels. 0.05 cm at 254 dpi is 0.05 / 2.54 · 254 = 5
		/// px, and 1 cm is 100 px. 0.03 in at 254 dpi is 7.62 px, which is expected as 7, so the
		/// fraction is dropped; 0.5 in is 127 px.
		/// </summary>
		[Theory]
		[InlineData(UnitOfMeasure.PIXEL, 72, 3f, 50f, 3, 50)]
		[InlineData(UnitOfMeasure.CM, 254, 0.05f, 1f, 5, 100)]
		[InlineData(UnitOfMeasure.INCH, 254, 0.03f, 0.5f, 7, 127)]
		public void SizesFollowTheUnitOfMeasureAndResolution(UnitOfMeasure uom, int resolution, float x, float y, int pixelX, int pixelY)
		{
			Linear linear = Code11("7");
			linear.UOM = uom;
			linear.Resolution = resolution;
			linear.X = x;
			linear.Y = y;
			linear.ShowText = false;
			Bitmap image = linear.drawBarcode();

			// start, 7, check and stop: 4 characters of 5 elements, 3 gaps, 10 modules each side
			int modules = 4 * (2 * 2 + 3 * 1) + 3 + 20;
			// That is 4 · 7 + 3 + 20 = 51 modules, so 153 px at 3 px and 255 px at 5 px.
			Assert.Equal(modules * pixelX, linear.getGeneratedImageWidthInPixel());
			Assert.Equal(pixelY, linear.getGeneratedImageHeightInPixel());
			Assert.Equal(linear.getGeneratedImageWidthInPixel(), image.Width);
		}

		[Fact]
		public void BarcodeWidthFitsTheModulesOrAlignsTheSymbol()
		{
			Linear natural = Code11("12-3");
			int naturalBars = ScanBars(natural.drawBarcode(), natural).Length;
			Linear fitted = Code11("12-3");
			fitted.BarcodeWidth = 400;
			fitted.AutoResize = true;
			Bitmap fittedImage = fitted.drawBarcode();
			Linear right = Code11("12-3");
			right.BarcodeWidth = 400;
			right.BarAlignment = AlignmentHori.Right;
			Bitmap rightImage = right.drawBarcode();

			Assert.Equal(400, fittedImage.Width);
			// AutoResize widens the modules to fill 400 px, so the bars must span more than half
			// again their natural length.
			Assert.True(ScanBars(fittedImage, fitted).Length > naturalBars * 3 / 2);
			Assert.Equal(400, rightImage.Width);
			string row = ScanBars(rightImage, right);
			Assert.Equal(naturalBars, row.Length);
			// Without AutoResize the bars keep their length and, right-aligned, end 20 px before
			// the edge: a 10-module quiet zone at X = 2.
			Assert.Equal(400 - 20, RowStart(rightImage, right) + row.Length);
		}

		private static int RowStart(Bitmap image, Linear linear)
		{
			int y = image.Height - linear.getGeneratedImageHeightInPixel() + 5;
			int x = 0;
			// The loop has no bound, so it expects a dark pixel somewhere on the scanned row.
			while (image.GetPixel(x, y).GetBrightness() >= 0.5f)
			{
				x++;
			}
			return x;
		}

		[Theory]
		[InlineData(Rotate.Rotate90)]
		[InlineData(Rotate.Rotate180)]
		[InlineData(Rotate.Rotate270)]
		public void RotationTurnsTheSymbol(Rotate rotate)
		{
			Linear straight = Code11("12-3");
			Bitmap original = straight.drawBarcode();
			Linear turned = Code11("12-3");
			turned.Rotate = rotate;
			Bitmap image = turned.drawBarcode();
			int w = turned.getGeneratedImageWidthInPixel(), h = turned.getGeneratedImageHeightInPixel();
			int top0 = original.Height - h;
			bool sideways = rotate != Rotate.Rotate180;
			// Both images keep the symbol at the bottom, so its top is the image height less the
			// rotated height: w when turned sideways, h when turned 180.
			int top = image.Height - (sideways ? w : h);

			Assert.Equal(sideways ? h : w, image.Width);
			for (int x = 0; x < w; x += 3)
			{
				for (int y = 0; y < h; y += 3)
				{
					Color expected = original.GetPixel(x, top0 + y);
					// Every third pixel is mapped. At 90 degrees (x, y) moves to (y, w − 1 − x),
					// at 270 to (h − 1 − y, x), and at 180 to (w − 1 − x, h − 1 − y), each offset
					// by top.
					Color actual = rotate == Rotate.Rotate90 ? image.GetPixel(y, top + w - 1 - x)
						: rotate == Rotate.Rotate270 ? image.GetPixel(h - 1 - y, top + x)
						: image.GetPixel(w - 1 - x, top + h - 1 - y);
					Assert.Equal(expected.ToArgb(), actual.ToArgb());
				}
			}
		}

		[Fact]
		public void MarginsAndColoursShow()
		{
			Linear linear = Code11("12-3");
			linear.LeftMargin = 7;
			linear.RightMargin = 9;
			linear.TopMargin = 4;
			linear.BottomMargin = 6;
			linear.ForeColor = Color.Blue;
			linear.BackColor = Color.Yellow;
			Bitmap image = linear.drawBarcode();
			int symbolWidth = linear.getGeneratedImageWidthInPixel();

			Assert.Equal(7 + symbolWidth + 9, image.Width);
			// The bar row skips the 6 px bottom margin. x = 3 lies in the left margin, and 7 + 20
			// passes the margin and the 20 px quiet zone onto the start character's first bar.
			int barRow = image.Height - 6 - linear.getGeneratedImageHeightInPixel() + 5;
			Assert.Equal(Color.Yellow.ToArgb(), image.GetPixel(3, barRow).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(7 + 20, barRow).ToArgb());
		}

		[Fact]
		public void TrialMessageShowsAboveTheSymbol()
		{
			Linear linear = Code11("12-3");
			Bitmap image = linear.drawBarcode();
			int band = image.Height - linear.getGeneratedImageHeightInPixel();
			int red = 0;
			for (int y = 0; y < band; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					Color c = image.GetPixel(x, y);
					// A pixel counts as red when R exceeds both G and B by more than 100.
					red += c.R - c.G > 100 && c.R - c.B > 100 ? 1 : 0;
				}
			}

			Assert.True(band > 5);
			Assert.True(red > 20);
		}

		[Fact]
		public void InvalidDataGivesTheErrorImage()
		{
			Linear linear = Code11("12A");
			Bitmap image = linear.drawBarcode();

			Assert.NotNull(image);
			Assert.Equal(0, linear.getGeneratedImageWidthInPixel());
			// 'A' is not a Code 11 character, so the draw still returns an image but reports a
			// width of 0. More than 50 dark pixels must appear in the rows Ink counts above the
			// reported symbol height.
			Assert.True(Ink(image, linear, false) > 50);
		}
	}
}
