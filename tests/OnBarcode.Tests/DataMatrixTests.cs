/*
 * Tests DataMatrix by drawing symbols with 4 px modules and decoding them through Reader.Read,
 * which returns ZXing Results. Most tests compare the decoded text, and some also compare the
 * first raw codewords, where the choice of encoding shows. Create fixes the data, data mode,
 * format mode and module size; tests then set tilde, FNC1 and structured append options before
 * drawing. Sizes are checked from the image width: the symbol's columns plus one quiet module on
 * each side, times 4 px.
 */
using System.Drawing;
using OnBarcode.Barcode;
using ZXing;
using Xunit;

namespace OnBarcode.Tests
{
	public class DataMatrixTests
	{
		private static DataMatrix Create(string data, DataMatrixDataMode mode, DataMatrixFormatMode format)
		{
			DataMatrix dataMatrix = new DataMatrix();
			dataMatrix.Data = data;
			dataMatrix.DataMode = mode;
			dataMatrix.FormatMode = format;
			dataMatrix.X = 4;
			return dataMatrix;
		}

		[Fact]
		public void DataMatrixDrawsASymbolThatReadsBack()
		{
			DataMatrix dataMatrix = new DataMatrix();
			dataMatrix.Data = "Data Matrix ECC 200";
			dataMatrix.X = 4;
			Result result = Reader.Read(dataMatrix.drawBarcode(), BarcodeFormat.DATA_MATRIX);
			Assert.NotNull(result);
			Assert.Equal("Data Matrix ECC 200", result.Text);
		}

		// The first codeword is the mode's latch; 0 where the data starts in ASCII.
		[Theory]
		[InlineData(DataMatrixDataMode.ASCII, "Order 20240915 \u00e9", 0)]
		[InlineData(DataMatrixDataMode.C40, "HELLO WORLD 42 abc!", 230)]
		[InlineData(DataMatrixDataMode.TEXT, "hello world 42 ABC!", 239)]
		[InlineData(DataMatrixDataMode.X12, "ISA*00*12>AB\r", 238)]
		[InlineData(DataMatrixDataMode.EDIFACT, "UNB+UNOA:1+SENDER'", 240)]
		[InlineData(DataMatrixDataMode.Base256, "bytes \u00ff\u0001\u0080 end", 231)]
		[InlineData(DataMatrixDataMode.Auto, "A*B*C*D*E*F*G*H*I*J*", 238)]
		[InlineData(DataMatrixDataMode.Customer, "lower case words here", 239)]
		public void EveryDataModeReadsBack(DataMatrixDataMode mode, string data, int latch)
		{
			// ProcessTilde is off so that no character in these strings is taken as an escape.
			DataMatrix dataMatrix = Create(data, mode, DataMatrixFormatMode.Format_10X10);
			dataMatrix.ProcessTilde = false;
			Result result = Reader.Read(dataMatrix.drawBarcode(), BarcodeFormat.DATA_MATRIX);
			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
			if (latch != 0)
			{
				Assert.Equal(latch, result.RawBytes[0]);
			}
			else
			{
				// Latch codewords here start at 230, so for ASCII mode any first value below that
				// passes. Auto must choose X12 (238) for the '*'-separated capitals, and Customer
				// must choose Text (239) for the lower case.
				Assert.True(result.RawBytes[0] < 230);
			}
		}

		// Width in modules is the symbol's columns and one module of quiet zone each side; data
		// that does not fit grows to the smallest square that holds it.
		[Theory]
		[InlineData(DataMatrixFormatMode.Format_12X12, 4, 12)]
		[InlineData(DataMatrixFormatMode.Format_8X32, 9, 32)]
		[InlineData(DataMatrixFormatMode.Format_16X48, 40, 48)]
		[InlineData(DataMatrixFormatMode.Format_10X10, 40, 26)]
		[InlineData(DataMatrixFormatMode.Format_8X18, 20, 20)]
		[InlineData(DataMatrixFormatMode.Format_52X52, 200, 52)]
		[InlineData(DataMatrixFormatMode.Format_144X144, 1500, 144)]
		public void SizesHoldTheirData(DataMatrixFormatMode format, int length, int columns)
		{
			char[] chars = new char[length];
			for (int i = 0; i < length; i++)
			{
				// By precedence this is (i * 7) % 26, and since 7 and 26 share no factor it cycles
				// through all 26 letters.
				chars[i] = (char)('a' + i * 7 % 26);
			}
			string data = new string(chars);
			Bitmap image = Create(data, DataMatrixDataMode.ASCII, format).drawBarcode();
			// For example, Format_10X10 with 40 letters grows to 26 columns, giving (26 + 2) · 4 =
			// 112 px.
			Assert.Equal((columns + 2) * 4, image.Width);
			Result result = Reader.Read(image, BarcodeFormat.DATA_MATRIX);
			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		// A white square over the data area is repaired by the Reed-Solomon codewords, in one
		// block and in interleaved blocks.
		[Theory]
		[InlineData(DataMatrixFormatMode.Format_24X24, 60, 3)]
		[InlineData(DataMatrixFormatMode.Format_52X52, 400, 8)]
		[InlineData(DataMatrixFormatMode.Format_144X144, 3000, 16)]
		public void ErrorCorrectionRepairsDamagedModules(DataMatrixFormatMode format, int digits, int damage)
		{
			string data = new string('7', digits / 2) + new string('3', digits - digits / 2);
			Bitmap image = Create(data, DataMatrixDataMode.ASCII, format).drawBarcode();
			int x = image.Width / 3;
			// The white square's lower-left corner sits a third of the width in from the left and
			// a third of the width up from the bottom. Its sides are damage modules of 4 px each:
			// 3, 8 or 16.
			int y = image.Height - image.Width / 3;
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.FillRectangle(Brushes.White, x, y - damage * 4, damage * 4, damage * 4);
			}
			Result result = Reader.Read(image, BarcodeFormat.DATA_MATRIX);
			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		// FNC1 in first position; in second position after the application indicator 37;
		// structured append: symbol 2 of 3 ((2 - 1) << 4 | 17 - 3 = 30), file 300 as 2 and 47.
		[Theory]
		[InlineData(FNC1.FNC1_1ST_POS, 0, false, new byte[] { 232 })]
		[InlineData(FNC1.FNC1_2ND_POS, 37, false, new byte[] { 167, 232 })]
		[InlineData(FNC1.FNC1_NONE, 0, true, new byte[] { 233, 30, 2, 47 })]
		public void ControlItemsLeadTheCodewords(FNC1 fnc1, int indicator, bool append, byte[] lead)
		{
			DataMatrix dataMatrix = Create("0112345678901231", DataMatrixDataMode.ASCII, DataMatrixFormatMode.Format_10X10);
			dataMatrix.FNC1 = fnc1;
			dataMatrix.ApplicationIndicator = indicator;
			dataMatrix.StructuredAppend = append;
			dataMatrix.SymbolCount = 3;
			dataMatrix.SymbolIndex = 2;
			dataMatrix.FileId = 300;
			Result result = Reader.Read(dataMatrix.drawBarcode(), BarcodeFormat.DATA_MATRIX);
			Assert.NotNull(result);
			// EndsWith allows the text the control items put ahead of the data.
			Assert.EndsWith("0112345678901231", result.Text);
			byte[] start = new byte[lead.Length];
			System.Array.Copy(result.RawBytes, start, lead.Length);
			// 232 is FNC1. For second position, indicator 37 goes first as the ASCII digit-pair
			// codeword 130 + 37 = 167. 233 opens structured append.
			Assert.Equal(lead, start);
		}

		[Theory]
		[InlineData(true, "AB~067", "ABC")]
		[InlineData(true, "AB~600067", "ABC")]
		[InlineData(false, "AB~067", "AB~067")]
		public void TildeEscapesFollowProcessTilde(bool processTilde, string data, string expected)
		{
			DataMatrix dataMatrix = Create(data, DataMatrixDataMode.ASCII, DataMatrixFormatMode.Format_10X10);
			dataMatrix.ProcessTilde = processTilde;
			Result result = Reader.Read(dataMatrix.drawBarcode(), BarcodeFormat.DATA_MATRIX);
			Assert.NotNull(result);
			// Processed, ~067 stands for character 67, 'C'; unprocessed, both tilde forms stay in
			// the text as written.
			Assert.Equal(expected, result.Text);
		}

		// A character the mode refuses, data beyond 144x144, or a structured append count over
		// 16 gives the error image instead of a symbol.
		[Theory]
		[InlineData(DataMatrixDataMode.X12, "abc", 1, 0)]
		[InlineData(DataMatrixDataMode.EDIFACT, "edifact", 1, 0)]
		[InlineData(DataMatrixDataMode.ASCII, "x", 3200, 0)]
		[InlineData(DataMatrixDataMode.ASCII, "x", 1, 17)]
		public void RefusedDataGivesTheErrorImage(DataMatrixDataMode mode, string data, int repeat, int symbolCount)
		{
			// Insert(0, data, repeat) repeats data that many times, so 3200 'x' characters exceed
			// what 144x144 holds.
			DataMatrix dataMatrix = Create(new System.Text.StringBuilder().Insert(0, data, repeat).ToString(), mode, DataMatrixFormatMode.Format_10X10);
			dataMatrix.StructuredAppend = symbolCount > 0;
			dataMatrix.SymbolCount = symbolCount;
			dataMatrix.SymbolIndex = 1;
			Bitmap image = dataMatrix.drawBarcode();
			Assert.NotNull(image);
			// The error image is still a Bitmap, so the test asks that no symbol decodes from it
			// rather than that the draw fails.
			Assert.Null(Reader.Read(image, BarcodeFormat.DATA_MATRIX));
		}
	}
}
