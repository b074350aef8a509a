/*
 * Encodes digits and dashes as Code 11 bars. Input is validated per character and function
 * characters are filtered, and the codewords are the message characters themselves. appendCheckSum
 * then adds one or two check characters before translate lays out a start pattern, five elements
 * per character and a stop pattern. convertToHRI builds the human-readable line, adding the check
 * characters when they are set to show.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;

namespace Code11
{
	internal class Code11Symbology : BasicSpec
	{
		private static int NarrowBar = 1;
		private static int NarrowSpace = 1;
		private static int WideBar = 2;
		private static int WideSpace = 2;
		private static int ElementsPerCharacter = 5;
		/// <summary>
		/// Widths are in modules: narrow is one, wide is two. Start and stop use the same sequence.
		/// </summary>
		private static int[] StartPattern = new int[5]
		{
			NarrowBar,
			NarrowSpace,
			WideBar,
			WideSpace,
			NarrowBar
		};
		private static int[] StopPattern = new int[5]
		{
			NarrowBar,
			NarrowSpace,
			WideBar,
			WideSpace,
			NarrowBar
		};
		/// <summary>
		/// Indexed by digit value, so entry 3 is the pattern for '3'; the dash has its own pattern
		/// below.
		/// </summary>
		private static int[][] DigitPatterns = new int[10][]
		{
			new int[5]
			{
				NarrowBar,
				NarrowSpace,
				NarrowBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				NarrowBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				NarrowBar,
				WideSpace,
				NarrowBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				WideSpace,
				NarrowBar,
				NarrowSpace,
				NarrowBar
			},
			new int[5]
			{
				NarrowBar,
				NarrowSpace,
				WideBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				WideBar,
				NarrowSpace,
				NarrowBar
			},
			new int[5]
			{
				NarrowBar,
				WideSpace,
				WideBar,
				NarrowSpace,
				NarrowBar
			},
			new int[5]
			{
				NarrowBar,
				NarrowSpace,
				NarrowBar,
				WideSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				NarrowBar,
				WideSpace,
				NarrowBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				NarrowBar,
				NarrowSpace,
				NarrowBar
			}
		};
		private static int[] DashPattern = new int[5]
		{
			NarrowBar,
			NarrowSpace,
			WideBar,
			NarrowSpace,
			NarrowBar
		};

		public Code11Symbology()
		{
			type = IBarcode.CODE11;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
			bearerBarType = IBarcode.BEARERBAR_NONE;
		}

		protected override bool validate(int aCharVal)
		{
			return (aCharVal >= '0' && aCharVal <= '9') || (aCharVal == '-');
		}

		public sealed override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return userInput.getValidMsgValSeq(true);
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			// The C check is always added. The K check is added only when the input has ten or
			// more characters, and it is computed over the input plus C.
			int[] codewords = ConvertUtil.appendChecksum(codewordSeq, ComputeCheckCharacter(codewordSeq, 'C'));
			if (codewordSeq.Length > 9)
			{
				codewords = ConvertUtil.appendChecksum(codewords, ComputeCheckCharacter(codewords, 'K'));
			}
			return codewords;
		}

		/// <summary>
		/// Weights run from the rightmost value, starting at 1 and wrapping back to 1 after 10 for
		/// C or after 9 for K. Digits count as their value and a dash as 10; anything else counts 0
		/// but still takes a weight. For "12": 2×1 + 1×2 = 4, and 4 mod 11 = 4, so '4' results.
		/// </summary>
		private int ComputeCheckCharacter(int[] values, char checkType)
		{
			int count = values.Length;
			int sum = 0;
			int weight = 1;
			for (int i = 0; i < count; i++)
			{
				int value = values[count - 1 - i];
				if (value >= '0' && value <= '9')
				{
					sum += (value - '0') * weight;
				}
				else if (value == '-')
				{
					sum += 10 * weight;
				}
				weight++;
				if ((checkType == 'C' && weight > 10) || (checkType == 'K' && weight > 9))
				{
					weight = 1;
				}
			}
			sum %= 11;
			// A remainder of 10 has no digit, so it is written as the dash.
			if (sum != 10)
			{
				return '0' + sum;
			}
			return '-';
		}

		public sealed override AbstractBar[] translate(int[] codewordSeq)
		{
			// For three codewords: 5 + 5 + 3 × 5 = 25 elements.
			AbstractBar[] bars = new AbstractBar[CountBarElements(codewordSeq)];
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i] = new AbstractBar();
			}
			int position = 0;
			position = AppendPattern(bars, position, StartPattern, isLast: false);
			for (int j = 0; j < codewordSeq.Length; j++)
			{
				int digit = codewordSeq[j] - '0';
				// Any codeword outside '0'–'9', not only '-', gets the dash pattern.
				if (digit < 0 || digit > 9)
				{
					position = AppendPattern(bars, position, DashPattern, isLast: false);
				}
				else
				{
					position = AppendPattern(bars, position, DigitPatterns[digit], isLast: false);
				}
			}
			// Only the stop pattern is passed isLast true, so its last bar is the one pattern end
			// left without an interval.
			AppendPattern(bars, position, StopPattern, isLast: true);
			return bars;
		}

		public override AbstractBar[][] translate2D(int[] codewordSeq)
		{
			return null;
		}

		private int CountBarElements(int[] codewordSeq)
		{
			int num = StartPattern.Length + StopPattern.Length;
			return num + codewordSeq.Length * ElementsPerCharacter;
		}

		/// <summary>
		/// Writes the pattern from position on, alternating bar and space and starting with a bar,
		/// and returns the next free index. The final element gets setInterval(true) unless isLast.
		/// </summary>
		private int AppendPattern(AbstractBar[] elements, int position, int[] pattern, bool isLast)
		{
			int index = position;
			for (int k = 0; k < pattern.Length; k++)
			{
				if (k % 2 == 0)
				{
					elements[index].setType(AbstractBar.TYPE_BAR);
				}
				else
				{
					elements[index].setType(AbstractBar.TYPE_SPACE);
				}
				elements[index].setModuleWidth(pattern[k]);
				elements[index].setInterval(k == pattern.Length - 1 && !isLast);
				index++;
			}
			return index;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] texts = new PaintableText[1]
			{
				new PaintableText()
			};
			// The text shows the check characters only when the caller passes hasChecksum and
			// showCheckSumChar is set.
			if (hasChecksum && showCheckSumChar)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			texts[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			texts[0].distanceY = textMarginInPixel;
			return texts;
		}
	}
}
