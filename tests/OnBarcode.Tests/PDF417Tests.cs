using System.Drawing;
using OnBarcode.Barcode;
using Xunit;
using ZXing;
using ZXing.PDF417;

namespace OnBarcode.Tests
{
	/// <summary>
	/// PDF417 symbols drawn through the public class and read back with ZXing.Net.
	/// </summary>
	public class PDF417Tests
	{
		[Fact]
		public void DrawsASymbolThatReadsBack()
		{
			PDF417 barcode = new PDF417();
			barcode.Data = "Hello PDF417, 2026!";

			Result result = Reader.Read(barcode.drawBarcode(), BarcodeFormat.PDF_417);

			Assert.NotNull(result);
			Assert.Equal("Hello PDF417, 2026!", result.Text);
		}

		[Theory]
		[InlineData(PDF417DataMode.Text, "mixed Case; text\twith PUNCT $1.00 \u00e9")]
		[InlineData(PDF417DataMode.Numeric, "0123456789012345678901234567890123456789012345678901")]
		[InlineData(PDF417DataMode.Byte, "bytes \u00ff\u0080\u0001 and 6n")]
		[InlineData(PDF417DataMode.Auto, "Order 12345678901234567890 \u00e9\u00e8 ab;CD~!")]
		[InlineData(PDF417DataMode.Customer, "Customer 1234567890123")]
		public void EachDataModeReadsBack(PDF417DataMode mode, string data)
		{
			PDF417 barcode = new PDF417();
			barcode.Data = data;
			barcode.ProcessTilde = false;
			barcode.DataMode = mode;

			Result result = Reader.Read(barcode.drawBarcode(), BarcodeFormat.PDF_417);

			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Theory]
		[InlineData(PDF417ECL.Level_0, 1, 3, false)]
		[InlineData(PDF417ECL.Level_3, 4, 20, false)]
		[InlineData(PDF417ECL.Level_5, 2, 3, true)]
		[InlineData(PDF417ECL.Level_8, 12, 3, false)]
		public void LevelsSizesAndTruncationReadBack(PDF417ECL ecl, int columns, int rows, bool truncated)
		{
			// 120 characters do not fit 1 x 3 nor 2 x 3: the rows grow to hold them
			string data = "The quick brown fox jumps over the lazy dog 0123456789 "
				+ "THE QUICK BROWN FOX JUMPS OVER THE LAZY DOG, again. 9876543210";
			PDF417 barcode = new PDF417();
			barcode.Data = data;
			barcode.ECL = ecl;
			barcode.ColumnCount = columns;
			barcode.RowCount = rows;
			barcode.Truncated = truncated;

			Result result = Reader.Read(barcode.drawBarcode(), BarcodeFormat.PDF_417);

			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Theory]
		[InlineData(0, false)]
		[InlineData(2, true)]
		public void MacroSegmentIsReported(int index, bool last)
		{
			PDF417 barcode = new PDF417();
			barcode.Data = "Segment of a file";
			barcode.Macro = true;
			barcode.MacroSegmentIndex = index;
			barcode.MacroSegmentCount = 3;
			barcode.MacroFileIndex = 17;

			Result result = Reader.Read(barcode.drawBarcode(), BarcodeFormat.PDF_417);

			Assert.NotNull(result);
			Assert.Equal("Segment of a file", result.Text);
			PDF417ResultMetadata macro = (PDF417ResultMetadata)result.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
			Assert.Equal(index, macro.SegmentIndex);
			Assert.Equal(3, macro.SegmentCount);
			Assert.Equal("017", macro.FileId);
			Assert.Equal(last, macro.IsLastSegment);
		}

		[Theory]
		[InlineData(PDF417DataMode.Byte, 1200)]
		[InlineData(PDF417DataMode.Numeric, 0)]
		public void DataThatNoSizeHoldsOrNoModeTakesGivesTheErrorImage(PDF417DataMode mode, int length)
		{
			PDF417 barcode = new PDF417();
			barcode.Data = length > 0 ? new string('x', length) : "12a4";
			barcode.DataMode = mode;

			Bitmap image = barcode.drawBarcode();

			Assert.NotNull(image);
			Assert.Equal(0, barcode.getGeneratedImageWidthInPixel());
			Assert.Null(Reader.Read(image, BarcodeFormat.PDF_417));
		}
	}
}
