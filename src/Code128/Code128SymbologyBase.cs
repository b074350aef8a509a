using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;

namespace Code128
{
	/// <summary>
	/// Base of the Code 128 symbologies: the bar patterns of the 106 symbol values, the start and
	/// stop patterns, the modulo 103 check character and the translation of codewords to bars.
	/// Codeword 0 of a sequence is its start value (103, 104 or 105).
	/// </summary>
	internal abstract class Code128SymbologyBase : BasicSpec
	{
		/// <summary>
		/// Bar and space widths, in modules, of the symbol values 0 to 105.
		/// </summary>
		internal static readonly int[][] Patterns = {
			new[] { 2, 1, 2, 2, 2, 2 }, new[] { 2, 2, 2, 1, 2, 2 }, new[] { 2, 2, 2, 2, 2, 1 }, new[] { 1, 2, 1, 2, 2, 3 }, new[] { 1, 2, 1, 3, 2, 2 },
			new[] { 1, 3, 1, 2, 2, 2 }, new[] { 1, 2, 2, 2, 1, 3 }, new[] { 1, 2, 2, 3, 1, 2 }, new[] { 1, 3, 2, 2, 1, 2 }, new[] { 2, 2, 1, 2, 1, 3 },
			new[] { 2, 2, 1, 3, 1, 2 }, new[] { 2, 3, 1, 2, 1, 2 }, new[] { 1, 1, 2, 2, 3, 2 }, new[] { 1, 2, 2, 1, 3, 2 }, new[] { 1, 2, 2, 2, 3, 1 },
			new[] { 1, 1, 3, 2, 2, 2 }, new[] { 1, 2, 3, 1, 2, 2 }, new[] { 1, 2, 3, 2, 2, 1 }, new[] { 2, 2, 3, 2, 1, 1 }, new[] { 2, 2, 1, 1, 3, 2 },
			new[] { 2, 2, 1, 2, 3, 1 }, new[] { 2, 1, 3, 2, 1, 2 }, new[] { 2, 2, 3, 1, 1, 2 }, new[] { 3, 1, 2, 1, 3, 1 }, new[] { 3, 1, 1, 2, 2, 2 },
			new[] { 3, 2, 1, 1, 2, 2 }, new[] { 3, 2, 1, 2, 2, 1 }, new[] { 3, 1, 2, 2, 1, 2 }, new[] { 3, 2, 2, 1, 1, 2 }, new[] { 3, 2, 2, 2, 1, 1 },
			new[] { 2, 1, 2, 1, 2, 3 }, new[] { 2, 1, 2, 3, 2, 1 }, new[] { 2, 3, 2, 1, 2, 1 }, new[] { 1, 1, 1, 3, 2, 3 }, new[] { 1, 3, 1, 1, 2, 3 },
			new[] { 1, 3, 1, 3, 2, 1 }, new[] { 1, 1, 2, 3, 1, 3 }, new[] { 1, 3, 2, 1, 1, 3 }, new[] { 1, 3, 2, 3, 1, 1 }, new[] { 2, 1, 1, 3, 1, 3 },
			new[] { 2, 3, 1, 1, 1, 3 }, new[] { 2, 3, 1, 3, 1, 1 }, new[] { 1, 1, 2, 1, 3, 3 }, new[] { 1, 1, 2, 3, 3, 1 }, new[] { 1, 3, 2, 1, 3, 1 },
			new[] { 1, 1, 3, 1, 2, 3 }, new[] { 1, 1, 3, 3, 2, 1 }, new[] { 1, 3, 3, 1, 2, 1 }, new[] { 3, 1, 3, 1, 2, 1 }, new[] { 2, 1, 1, 3, 3, 1 },
			new[] { 2, 3, 1, 1, 3, 1 }, new[] { 2, 1, 3, 1, 1, 3 }, new[] { 2, 1, 3, 3, 1, 1 }, new[] { 2, 1, 3, 1, 3, 1 }, new[] { 3, 1, 1, 1, 2, 3 },
			new[] { 3, 1, 1, 3, 2, 1 }, new[] { 3, 3, 1, 1, 2, 1 }, new[] { 3, 1, 2, 1, 1, 3 }, new[] { 3, 1, 2, 3, 1, 1 }, new[] { 3, 3, 2, 1, 1, 1 },
			new[] { 3, 1, 4, 1, 1, 1 }, new[] { 2, 2, 1, 4, 1, 1 }, new[] { 4, 3, 1, 1, 1, 1 }, new[] { 1, 1, 1, 2, 2, 4 }, new[] { 1, 1, 1, 4, 2, 2 },
			new[] { 1, 2, 1, 1, 2, 4 }, new[] { 1, 2, 1, 4, 2, 1 }, new[] { 1, 4, 1, 1, 2, 2 }, new[] { 1, 4, 1, 2, 2, 1 }, new[] { 1, 1, 2, 2, 1, 4 },
			new[] { 1, 1, 2, 4, 1, 2 }, new[] { 1, 2, 2, 1, 1, 4 }, new[] { 1, 2, 2, 4, 1, 1 }, new[] { 1, 4, 2, 1, 1, 2 }, new[] { 1, 4, 2, 2, 1, 1 },
			new[] { 2, 4, 1, 2, 1, 1 }, new[] { 2, 2, 1, 1, 1, 4 }, new[] { 4, 1, 3, 1, 1, 1 }, new[] { 2, 4, 1, 1, 1, 2 }, new[] { 1, 3, 4, 1, 1, 1 },
			new[] { 1, 1, 1, 2, 4, 2 }, new[] { 1, 2, 1, 1, 4, 2 }, new[] { 1, 2, 1, 2, 4, 1 }, new[] { 1, 1, 4, 2, 1, 2 }, new[] { 1, 2, 4, 1, 1, 2 },
			new[] { 1, 2, 4, 2, 1, 1 }, new[] { 4, 1, 1, 2, 1, 2 }, new[] { 4, 2, 1, 1, 1, 2 }, new[] { 4, 2, 1, 2, 1, 1 }, new[] { 2, 1, 2, 1, 4, 1 },
			new[] { 2, 1, 4, 1, 2, 1 }, new[] { 4, 1, 2, 1, 2, 1 }, new[] { 1, 1, 1, 1, 4, 3 }, new[] { 1, 1, 1, 3, 4, 1 }, new[] { 1, 3, 1, 1, 4, 1 },
			new[] { 1, 1, 4, 1, 1, 3 }, new[] { 1, 1, 4, 3, 1, 1 }, new[] { 4, 1, 1, 1, 1, 3 }, new[] { 4, 1, 1, 3, 1, 1 }, new[] { 1, 1, 3, 1, 4, 1 },
			new[] { 1, 1, 4, 1, 3, 1 }, new[] { 3, 1, 1, 1, 4, 1 }, new[] { 4, 1, 1, 1, 3, 1 }, new[] { 2, 1, 1, 4, 1, 2 }, new[] { 2, 1, 1, 2, 1, 4 },
			new[] { 2, 1, 1, 2, 3, 2 }
		};

		/// <summary>
		/// Start pattern of code set A (value 103).
		/// </summary>
		internal static readonly int[] StartPatternA = Patterns[103];

		/// <summary>
		/// Start pattern of code set B (value 104).
		/// </summary>
		internal static readonly int[] StartPatternB = Patterns[104];

		/// <summary>
		/// Start pattern of code set C (value 105).
		/// </summary>
		internal static readonly int[] StartPatternC = Patterns[105];

		/// <summary>
		/// Stop pattern with its final bar.
		/// </summary>
		internal static readonly int[] StopPattern = { 2, 3, 3, 1, 1, 1, 2 };

		/// <summary>
		/// Elements (bars and spaces) of one symbol character.
		/// </summary>
		internal const int ElementsPerCharacter = 6;

		/// <summary>
		/// Set the features common to Code 128: modules of one to four widths, a required check
		/// character and a quiet zone left and right.
		/// </summary>
		protected Code128SymbologyBase()
		{
			typeTwoWidth = false;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// Accept the ASCII characters 0 to 127.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= 0 && aCharVal <= 127;
		}

		/// <summary>
		/// Drop the function values from the message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		/// <summary>
		/// Append the modulo 103 check value: the start value plus each codeword times its
		/// position.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int checkSum = codewordSeq[0];
			for (int i = 1; i < codewordSeq.Length; i++)
			{
				checkSum += i * codewordSeq[i];
			}
			return ConvertUtil.appendChecksum(codewordSeq, checkSum % 103);
		}

		/// <summary>
		/// Translate the codewords, start value first, into bars followed by the stop pattern.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			AbstractBar[] ret = new AbstractBar[codewordSeq.Length * ElementsPerCharacter + StopPattern.Length];
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = new AbstractBar();
			}
			int pt = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				pt = appendPattern(ret, pt, Patterns[codewordSeq[i]], false);
			}
			appendPattern(ret, pt, StopPattern, true);
			return ret;
		}

		/// <summary>
		/// The message as text; the check character of Code 128 is never shown.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] text = new PaintableText[1];
			text[0] = new PaintableText();
			text[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			text[0].distanceY = textMarginInPixel;
			return text;
		}

		/// <summary>
		/// Write a pattern, bar first, into the elements from a position.
		/// </summary>
		/// <param name="ret">Elements of the symbol.</param>
		/// <param name="pt">Position of the pattern's first element.</param>
		/// <param name="pattern">Widths in modules, bars and spaces alternating.</param>
		/// <param name="last">Whether this pattern ends the symbol; in a symbology that is not
		/// continuous every other pattern is followed by the inter-character gap.</param>
		/// <returns>The position after the pattern.</returns>
		protected int appendPattern(AbstractBar[] ret, int pt, int[] pattern, bool last)
		{
			for (int k = 0; k < pattern.Length; k++)
			{
				ret[pt].setType(k % 2 == 0 ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
				ret[pt].setModuleWidth(pattern[k]);
				ret[pt].setInterval(!typeContinuous && !last && k == pattern.Length - 1);
				pt++;
			}
			return pt;
		}
	}
}
