using System.Collections.Generic;
using System.Drawing;
using System.Text;
using OnBarcode.Barcode;
using Xunit;
using ZXing;

namespace OnBarcode.Tests
{
	/// <summary>
	/// POSTNET, PLANET, the Intelligent Mail barcode (ONECODE) and GS1 DataBar through Linear.
	/// </summary>
	public class PostalTests
	{
		// POSTNET digits 0-9 as full (F) and half (D) bars; PLANET swaps the two
		private static readonly string[] PostnetTable =
		{
			"FFDDD", "DDDFF", "DDFDF", "DDFFD", "DFDDF", "DFDFD", "DFFDD", "FDDDF", "FDDFD", "FDFDD"
		};

		private static Linear Postal(BarcodeType type, string data)
		{
			Linear linear = new Linear();
			linear.Type = type;
			linear.Data = data;
			linear.X = 2;
			linear.Y = 40;
			return linear;
		}

		/// <summary>
		/// Each bar from left to right as its top and height in pixels within the bar height.
		/// </summary>
		private static List<int[]> Bars(Bitmap image, Linear linear)
		{
			int top = image.Height - linear.getGeneratedImageHeightInPixel();
			List<int[]> bars = new List<int[]>();
			bool inBar = false;
			for (int x = 0; x < image.Width; x++)
			{
				int first = -1, last = -1;
				for (int y = 0; y < (int) linear.Y; y++)
				{
					if (image.GetPixel(x, top + y).GetBrightness() < 0.5f)
					{
						first = first < 0 ? y : first;
						last = y;
					}
				}
				if (first >= 0 && !inBar)
				{
					bars.Add(new[] { first, last - first + 1 });
				}
				inBar = first >= 0;
			}
			return bars;
		}

		/// <summary>
		/// The bars as F (full), A (ascender), D (descender) and T (tracker).
		/// </summary>
		private static string States(List<int[]> bars, int height)
		{
			StringBuilder states = new StringBuilder();
			foreach (int[] bar in bars)
			{
				bool fromTop = bar[0] == 0, toBottom = bar[0] + bar[1] == height;
				states.Append(fromTop && toBottom ? 'F' : fromTop ? 'A' : toBottom ? 'D' : 'T');
			}
			return states.ToString();
		}

		[Theory]
		[InlineData(BarcodeType.POSTNET, "555551237", '2')]
		[InlineData(BarcodeType.PLANET, "12345678901", '4')]
		public void PostnetAndPlanetDrawFullAndHalfBarsWithTheCheckDigit(BarcodeType type, string data, char check)
		{
			StringBuilder expected = new StringBuilder("F");
			foreach (char c in data + check)
			{
				string digit = PostnetTable[c - '0'];
				expected.Append(type == BarcodeType.PLANET ? digit.Replace('F', 'x').Replace('D', 'F').Replace('x', 'D') : digit);
			}
			expected.Append('F');
			Linear linear = Postal(type, data);
			linear.ShortTallRatio = 0.5f;
			List<int[]> bars = Bars(linear.drawBarcode(), linear);

			Assert.Equal(expected.ToString(), States(bars, 40));
			Assert.All(bars, bar => Assert.True(bar[1] == 40 || bar[1] == 20));
		}

		[Theory]
		[InlineData("01234567094987654321")]
		[InlineData("0123456709498765432101234")]
		[InlineData("01234567094987654321012345678")]
		[InlineData("0123456709498765432101234567891")]
		public void OneCodeReadsBackWithEachRoutingCodeLength(string data)
		{
			Linear linear = Postal(BarcodeType.ONECODE, data);
			Result result = Reader.Read(linear.drawBarcode(), BarcodeFormat.IMB);

			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Fact]
		public void OneCodeDrawsTheBarsOfTheStandardExample()
		{
			// USPS-B-3200 example: tracking code 01234567094987654321, routing code 01234567891
			Linear linear = Postal(BarcodeType.ONECODE, "0123456709498765432101234567891");
			List<int[]> bars = Bars(linear.drawBarcode(), linear);

			Assert.Equal("AADTFFDFTDADTAADAATFDTDDAAADDTDTTDAFADADDDTFFFDDTTTADFAAADFTDAADA", States(bars, 40));
		}

		[Theory]
		[InlineData("2001234567890", "20012345678909")]
		[InlineData("12345", "00000000123457")]
		public void DataBarReadsBackAsRss14WithItsCheckDigit(string data, string expected)
		{
			Linear linear = Postal(BarcodeType.DATABAR, data);
			Result result = Reader.Read(linear.drawBarcode(), BarcodeFormat.RSS_14);

			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		[Fact]
		public void DataBarCompositeSymbolAddsTheLinkageFlagToTheValue()
		{
			// ZXing.Net reads the value of the pairs, 4537077 * left + right, as the digits before
			// its own check digit: with the linkage flag it is 10^13 plus the 13 digits.
			Linear linear = Postal(BarcodeType.DATABAR, "2609117300458");
			linear.CompositeSymbol = true;
			Result result = Reader.Read(linear.drawBarcode(), BarcodeFormat.RSS_14);

			Assert.NotNull(result);
			Assert.Equal("12609117300458", result.Text.Substring(0, 14));
		}

		[Theory]
		[InlineData(BarcodeType.POSTNET, "5555A", 4)]
		[InlineData(BarcodeType.POSTNET, "123456", 4)]
		[InlineData(BarcodeType.ONECODE, "05234567094987654321", 4)]
		[InlineData(BarcodeType.DATABAR, "12345678901234", 4)]
		[InlineData(BarcodeType.DATABAR, "2001234567890", 2)]
		public void InvalidDataGivesTheErrorImage(BarcodeType type, string data, int segmentWidth)
		{
			Linear linear = Postal(type, data);
			linear.SegmentWidth = segmentWidth;
			Bitmap image = linear.drawBarcode();

			Assert.NotNull(image);
			Assert.Equal(0, linear.getGeneratedImageWidthInPixel());
		}
	}
}
