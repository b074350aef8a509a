using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.databar
{
	/// <summary>
	/// GS1 DataBar Omnidirectional (ISO/IEC 24724): a GTIN given without its check digit (up to
	/// 13 digits, zeros put in front), its check digit computed, drawn in one row of 96 modules:
	/// a guard, four data characters and two finder patterns, and a guard.
	/// </summary>
	public class SpecDataBar : BasicSpec
	{
		// per group, outside characters 0 to 4 and inside characters 5 to 8
		private static int[] GroupSum = { 0, 161, 961, 2015, 2715, 0, 336, 1036, 1516 };
		private static int[] Combinations = { 1, 10, 34, 70, 126, 4, 20, 48, 81 };
		private static int[] ModulesOdd = { 12, 10, 8, 6, 4, 5, 7, 9, 11 };
		private static int[] ModulesEven = { 4, 6, 8, 10, 12, 10, 8, 6, 4 };
		private static int[] WidestOdd = { 8, 6, 4, 3, 1, 2, 4, 6, 8 };
		private static int[] WidestEven = { 1, 3, 5, 6, 8, 7, 5, 3, 1 };
		private static int[] ChecksumWeight = {
			1, 3, 9, 27, 2, 6, 18, 54,
			4, 12, 36, 29, 8, 24, 72, 58,
			16, 48, 65, 37, 32, 17, 51, 74,
			64, 34, 23, 69, 49, 68, 46, 59 };
		private static int[][] FinderPattern = {
			new int[] { 3, 8, 2, 1, 1 }, new int[] { 3, 5, 5, 1, 1 }, new int[] { 3, 3, 7, 1, 1 },
			new int[] { 3, 1, 9, 1, 1 }, new int[] { 2, 7, 4, 1, 1 }, new int[] { 2, 5, 6, 1, 1 },
			new int[] { 2, 3, 8, 1, 1 }, new int[] { 1, 5, 7, 1, 1 }, new int[] { 1, 3, 9, 1, 1 } };

		/// <summary>
		/// The symbol is the linear component of a composite symbol: its linkage flag is set.
		/// </summary>
		public bool compositeSymbol;
		/// <summary>
		/// Segments a row: the four data characters make one row of 4; fewer make the stacked
		/// forms.
		/// </summary>
		public int segmentWidth = 4;

		public SpecDataBar()
		{
			type = IBarcode.DATABAR;
			typeTwoWidth = false;
			featureChecksum = FEATURE_REQUIRED;
			featureQuietZone = FEATURE_OPTIONAL;
			featureBearerBar = FEATURE_UNSUPPORTED;
			featureHRI = FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		/// <summary>
		/// Returns null for more than 13 digits, otherwise the 13 digits with zeros in front.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] digits = UserInput.filterFunctionCharacter(srcValSeq);
			if (digits.Length == 0 || digits.Length > 13)
			{
				return null;
			}
			int[] gtin = new int[13];
			for (int i = 0; i < 13; i++)
			{
				gtin[i] = i < 13 - digits.Length ? '0' : digits[i - 13 + digits.Length];
			}
			return gtin;
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return userInput.getValidMsgValSeq(true);
		}

		/// <summary>
		/// Append the GTIN check digit (weights 3 and 1 from the right).
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int sum = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				sum += (codewordSeq[codewordSeq.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
			}
			return ConvertUtil.appendChecksum(codewordSeq, '0' + (10 - sum % 10) % 10);
		}

		/// <summary>
		/// The elements of the symbol, a space first. The stacked forms (fewer than 4 segments a
		/// row) are rows of modules, which a linear symbol cannot draw: they give null.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			if (segmentWidth < 4)
			{
				return null;
			}
			long value = 0;
			for (int i = 0; i < 13; i++)
			{
				value = value * 10 + codewordSeq[i] - '0';
			}
			value += compositeSymbol ? 10000000000000L : 0;
			long left = value / 4537077, right = value % 4537077;
			int[] characters = { (int) (left / 1597), (int) (left % 1597), (int) (right / 1597), (int) (right % 1597) };

			// eight element widths of each character, odd elements at even indexes
			int[][] widths = new int[4][];
			int checksum = 0;
			for (int c = 0; c < 4; c++)
			{
				bool outside = c % 2 == 0;
				int group = outside ? 0 : 5;
				while (group < (outside ? 4 : 8) && characters[c] >= GroupSum[group + 1])
				{
					group++;
				}
				int rest = characters[c] - GroupSum[group];
				int odd = outside ? rest / Combinations[group] : rest % Combinations[group];
				int even = outside ? rest % Combinations[group] : rest / Combinations[group];
				int[] oddWidths = getWidths(odd, ModulesOdd[group], WidestOdd[group], outside);
				int[] evenWidths = getWidths(even, ModulesEven[group], WidestEven[group], !outside);
				widths[c] = new int[8];
				for (int i = 0; i < 4; i++)
				{
					widths[c][2 * i] = oddWidths[i];
					widths[c][2 * i + 1] = evenWidths[i];
				}
				for (int i = 0; i < 8; i++)
				{
					checksum += ChecksumWeight[8 * c + i] * widths[c][i];
				}
			}
			checksum %= 79;
			if (checksum >= 8)
			{
				checksum++;
			}
			if (checksum >= 72)
			{
				checksum++;
			}

			// guard, character 1, left finder, character 2 reversed, character 4, right finder
			// reversed, character 3 reversed, guard
			int[] elements = new int[46];
			elements[0] = elements[1] = elements[44] = elements[45] = 1;
			for (int i = 0; i < 8; i++)
			{
				elements[2 + i] = widths[0][i];
				elements[15 + i] = widths[1][7 - i];
				elements[23 + i] = widths[3][i];
				elements[36 + i] = widths[2][7 - i];
			}
			for (int i = 0; i < 5; i++)
			{
				elements[10 + i] = FinderPattern[checksum / 9][i];
				elements[31 + i] = FinderPattern[checksum % 9][4 - i];
			}

			AbstractBar[] bars = new AbstractBar[elements.Length];
			for (int i = 0; i < elements.Length; i++)
			{
				bars[i] = new AbstractBar();
				bars[i].setType(i % 2 == 0 ? AbstractBar.TYPE_SPACE : AbstractBar.TYPE_BAR);
				bars[i].setModuleWidth(elements[i]);
			}
			return bars;
		}

		/// <summary>
		/// The widths of the four odd or even elements of a character from their value, n modules
		/// in all, none wider than maxWidth; with noNarrow unset, at least one is 1 module wide.
		/// </summary>
		private static int[] getWidths(int value, int n, int maxWidth, bool noNarrow)
		{
			int elements = 4;
			int[] widths = new int[elements];
			int narrowMask = 0;
			int bar;
			for (bar = 0; bar < elements - 1; bar++)
			{
				int width = 1, subValue;
				narrowMask |= 1 << bar;
				while (true)
				{
					subValue = combinations(n - width - 1, elements - bar - 2);
					if (!noNarrow && narrowMask == 0 && n - width - (elements - bar - 1) >= elements - bar - 1)
					{
						subValue -= combinations(n - width - (elements - bar), elements - bar - 2);
					}
					if (elements - bar - 1 > 1)
					{
						int lessValue = 0;
						for (int widest = n - width - (elements - bar - 2); widest > maxWidth; widest--)
						{
							lessValue += combinations(n - width - widest - 1, elements - bar - 3);
						}
						subValue -= lessValue * (elements - 1 - bar);
					}
					else if (n - width > maxWidth)
					{
						subValue--;
					}
					value -= subValue;
					if (value < 0)
					{
						break;
					}
					width++;
					narrowMask &= ~(1 << bar);
				}
				value += subValue;
				n -= width;
				widths[bar] = width;
			}
			widths[bar] = n;
			return widths;
		}

		/// <summary>
		/// The number of ways to choose r of n.
		/// </summary>
		private static int combinations(int n, int r)
		{
			long result = 1;
			for (int i = 1; i <= r; i++)
			{
				result = result * (n - r + i) / i;
			}
			return (int) result;
		}

		/// <summary>
		/// The text (01) and the 14 digits.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] texts = new PaintableText[1];
			texts[0] = new PaintableText();
			texts[0].textStr = "(01)" + ConvertUtil.convertToString(appendCheckSum(msgSeqVal));
			texts[0].distanceY = textMarginInPixel;
			return texts;
		}
	}
}
