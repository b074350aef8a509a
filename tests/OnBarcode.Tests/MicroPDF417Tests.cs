using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using OnBarcode.Barcode;
using Xunit;

namespace OnBarcode.Tests
{
	/// <summary>
	/// MicroPDF417 symbols read module by module and checked against ISO/IEC 24728: codeword
	/// patterns, row address patterns and error correction codewords.
	/// </summary>
	public class MicroPDF417Tests
	{
		// left and right row address patterns 1 to 21 (ISO/IEC 24728 Table 2)
		private static readonly int[] RapSide = {
			0x322, 0x3A2, 0x3B2, 0x332, 0x372, 0x37A, 0x33A, 0x3BA, 0x39A, 0x3DA,
			0x3CA, 0x38A, 0x30A, 0x31A, 0x312, 0x392, 0x3D2, 0x3D6, 0x3D4, 0x394, 0x3B4 };

		private static readonly MethodInfo GetCodeword = typeof(ZXing.BarcodeReader).Assembly
			.GetType("ZXing.PDF417.PDF417Common").GetMethod("getCodeword", BindingFlags.Static | BindingFlags.Public);

		[Fact]
		public void KnownSymbolMatchesTheStandard()
		{
			// "ABC123": text latch (data starts in byte compaction), A B C ML 1 2 3 PS = 900, 1,
			// 88, 32, 119, two pads; 1X11 holds 4 data codewords, so the size grows to 1X14 with
			// 7 error correction codewords (coefficients of Annex F, k = 7): 418, 327, 835, 712,
			// 523, 464, 716. Rows from cluster 3 on, left and right RAP from 8 on.
			int[] patterns = { 0x17eb0, 0x1d5f8, 0x1a338, 0x1eb9c, 0x1f43a, 0x10c64, 0x17eb0,
				0x173bc, 0x1b088, 0x10df2, 0x11c46, 0x1c42e, 0x1e2d8, 0x10c2e };
			List<string> rows = Draw("ABC123", PDF417DataMode.Text, MicroPDF417Version.Version_1X11, false);

			Assert.Equal(14, rows.Count);
			for (int r = 0; r < rows.Count; r++)
			{
				string expected = Bits(RapSide[7 + r], 10) + Bits(patterns[r], 17) + Bits(RapSide[7 + r], 10) + "1";
				Assert.Equal(expected, rows[r]);
			}
		}

		[Theory]
		[InlineData(PDF417DataMode.Numeric, "0123456789", false, MicroPDF417Version.Version_4X06, 12, "902,13,798,85,289")]
		[InlineData(PDF417DataMode.Byte, "ab\u00e9", false, MicroPDF417Version.Version_3X06, 12, "901,97,98,233")]
		[InlineData(PDF417DataMode.Auto, "ABCDEFGH1234567890123456", false, MicroPDF417Version.Version_2X11, 9, "900,1,63,125,187,902,19,23,229,801,348,256")]
		[InlineData(PDF417DataMode.Text, "A", true, MicroPDF417Version.Version_2X11, 9, "900,29,900,900,900,900,928,111,101,17,923,1,13")]
		public void CompactionAndMacroGiveTheStandardCodewords(PDF417DataMode mode, string data, bool macro,
			MicroPDF417Version version, int ecc, string expected)
		{
			// the sizes hold the data as asked and start in cluster 0; the rest of the data
			// codewords are pads; the macro block: segment 1 as 00001, file 17, count 3
			List<string> rows = Draw(data, mode, version, macro);
			int columns = version.ToString()[8] - '0';
			int[] codewords = Codewords(rows, columns, 0);

			int[] want = expected.Split(',').Select(int.Parse).ToArray();
			Assert.Equal(want, codewords.Take(want.Length).ToArray());
			Assert.All(codewords.Skip(want.Length).Take(codewords.Length - ecc - want.Length), c => Assert.Equal(900, c));
			AssertReedSolomon(codewords, ecc);
		}

		[Fact]
		public void DataGrowsTheSizeOrFails()
		{
			// 30 letters need 16 data codewords: from 1X11 on, the first size that holds them is
			// 1X24 (24 codewords, 8 for error correction, first row in cluster 6)
			List<string> rows = Draw(new string('A', 30), PDF417DataMode.Text, MicroPDF417Version.Version_1X11, false);
			Assert.Equal(24, rows.Count);
			AssertReedSolomon(Codewords(rows, 1, 2), 8);

			MicroPDF417 tooLong = new MicroPDF417();
			tooLong.Data = new string('A', 300);
			Bitmap image = tooLong.drawBarcode();
			Assert.NotNull(image);
			Assert.Equal(0, tooLong.getGeneratedImageWidthInPixel());
		}

		private static List<string> Draw(string data, PDF417DataMode mode, MicroPDF417Version version, bool macro)
		{
			MicroPDF417 barcode = new MicroPDF417();
			barcode.Data = data;
			barcode.DataMode = mode;
			barcode.Version = version;
			barcode.Macro = macro;
			barcode.MacroSegmentIndex = 1;
			barcode.MacroSegmentCount = 3;
			barcode.MacroFileIndex = 17;
			barcode.X = 2;
			return ModuleRows(barcode.drawBarcode(), 2);
		}

		/// <summary>
		/// The symbol's rows of modules, '1' for a bar, from the bounding box of the black pixels.
		/// </summary>
		private static List<string> ModuleRows(Bitmap image, int x)
		{
			int left = image.Width, right = -1, top = image.Height, bottom = -1;
			for (int py = 0; py < image.Height; py++)
			{
				for (int px = 0; px < image.Width; px++)
				{
					if (Dark(image.GetPixel(px, py)))
					{
						left = Math.Min(left, px);
						right = Math.Max(right, px);
						top = Math.Min(top, py);
						bottom = Math.Max(bottom, py);
					}
				}
			}
			List<string> rows = new List<string>();
			for (int py = top; py <= bottom; py++)
			{
				char[] row = new char[(right - left + 1) / x];
				for (int m = 0; m < row.Length; m++)
				{
					row[m] = Dark(image.GetPixel(left + m * x + x / 2, py)) ? '1' : '0';
				}
				string s = new string(row);
				if (rows.Count == 0 || rows[rows.Count - 1] != s)
				{
					rows.Add(s);
				}
			}
			return rows;
		}

		private static bool Dark(Color c)
		{
			return c.R < 100 && c.G < 100 && c.B < 100;
		}

		private static string Bits(int value, int length)
		{
			return Convert.ToString(value, 2).PadLeft(length, '0');
		}

		/// <summary>
		/// Codewords of the rows, each checked to be in the cluster of its row; the centre row
		/// address pattern stands before the last two columns of 3 and 4 column sizes.
		/// </summary>
		private static int[] Codewords(List<string> rows, int columns, int startCluster)
		{
			List<int> result = new List<int>();
			for (int r = 0; r < rows.Count; r++)
			{
				for (int c = 0; c < columns; c++)
				{
					string pattern = rows[r].Substring(10 + 17 * c + (columns >= 3 && c >= columns - 2 ? 10 : 0), 17);
					int[] widths = System.Text.RegularExpressions.Regex.Matches(pattern, "1+|0+")
						.Cast<System.Text.RegularExpressions.Match>().Select(m => m.Length).ToArray();
					Assert.Equal((startCluster + r) % 3 * 3, (widths[0] - widths[2] + widths[4] - widths[6] + 9) % 9);
					result.Add((int)GetCodeword.Invoke(null, new object[] { Convert.ToInt64(pattern, 2) }));
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// The codewords, first the highest power, are a multiple of the generator with the roots
		/// 3^1 .. 3^k over GF(929).
		/// </summary>
		private static void AssertReedSolomon(int[] codewords, int k)
		{
			for (int i = 1; i <= k; i++)
			{
				long root = 1;
				for (int j = 0; j < i; j++)
				{
					root = root * 3 % 929;
				}
				long sum = 0;
				foreach (int c in codewords)
				{
					sum = (sum * root + c) % 929;
				}
				Assert.Equal(0, sum);
			}
		}
	}
}
