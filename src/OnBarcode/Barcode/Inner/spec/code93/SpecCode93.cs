using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.code93
{
	/// <summary>
	/// Code 93: 43 data characters of three bars and three spaces in nine modules, between the
	/// start and stop character, with the two check characters C and K and a final bar.
	/// </summary>
	public class SpecCode93 : BasicSpec
	{
		private const string ALPHABET = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
		/// <summary>
		/// Widths in modules of the values 0 to 47: the 43 characters, the four shift characters
		/// and the start/stop character.
		/// </summary>
		private static readonly int[][] PATTERNS = {
			new[] { 1, 3, 1, 1, 1, 2 }, new[] { 1, 1, 1, 2, 1, 3 }, new[] { 1, 1, 1, 3, 1, 2 }, new[] { 1, 1, 1, 4, 1, 1 },
			new[] { 1, 2, 1, 1, 1, 3 }, new[] { 1, 2, 1, 2, 1, 2 }, new[] { 1, 2, 1, 3, 1, 1 }, new[] { 1, 1, 1, 1, 1, 4 },
			new[] { 1, 3, 1, 2, 1, 1 }, new[] { 1, 4, 1, 1, 1, 1 }, new[] { 2, 1, 1, 1, 1, 3 }, new[] { 2, 1, 1, 2, 1, 2 },
			new[] { 2, 1, 1, 3, 1, 1 }, new[] { 2, 2, 1, 1, 1, 2 }, new[] { 2, 2, 1, 2, 1, 1 }, new[] { 2, 3, 1, 1, 1, 1 },
			new[] { 1, 1, 2, 1, 1, 3 }, new[] { 1, 1, 2, 2, 1, 2 }, new[] { 1, 1, 2, 3, 1, 1 }, new[] { 1, 2, 2, 1, 1, 2 },
			new[] { 1, 3, 2, 1, 1, 1 }, new[] { 1, 1, 1, 1, 2, 3 }, new[] { 1, 1, 1, 2, 2, 2 }, new[] { 1, 1, 1, 3, 2, 1 },
			new[] { 1, 2, 1, 1, 2, 2 }, new[] { 1, 3, 1, 1, 2, 1 }, new[] { 2, 1, 2, 1, 1, 2 }, new[] { 2, 1, 2, 2, 1, 1 },
			new[] { 2, 1, 1, 1, 2, 2 }, new[] { 2, 1, 1, 2, 2, 1 }, new[] { 2, 2, 1, 1, 2, 1 }, new[] { 2, 2, 2, 1, 1, 1 },
			new[] { 1, 1, 2, 1, 2, 2 }, new[] { 1, 1, 2, 2, 2, 1 }, new[] { 1, 2, 2, 1, 2, 1 }, new[] { 1, 2, 3, 1, 1, 1 },
			new[] { 1, 2, 1, 1, 3, 1 }, new[] { 3, 1, 1, 1, 1, 2 }, new[] { 3, 1, 1, 2, 1, 1 }, new[] { 3, 2, 1, 1, 1, 1 },
			new[] { 1, 1, 2, 1, 3, 1 }, new[] { 1, 1, 3, 1, 2, 1 }, new[] { 2, 1, 1, 1, 3, 1 }, new[] { 1, 2, 1, 2, 2, 1 },
			new[] { 3, 1, 2, 1, 1, 1 }, new[] { 3, 1, 1, 1, 2, 1 }, new[] { 1, 2, 2, 2, 1, 1 }, new[] { 1, 1, 1, 1, 4, 1 }
		};
		private const int START_STOP = 47;

		/// <summary>
		/// Create the specification of Code 93.
		/// </summary>
		public SpecCode93()
		{
			type = IBarcode.CODE93;
			typeTwoWidth = false;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// Accept the 43 data characters.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal < 128 && ALPHABET.IndexOf((char) aCharVal) >= 0;
		}

		/// <summary>
		/// Drop the function values from the message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		/// <summary>
		/// The characters' values.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			int[] values = userInput.getValidMsgValSeq(true);
			int[] codewords = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				codewords[i] = ALPHABET.IndexOf((char) values[i]);
			}
			return codewords;
		}

		/// <summary>
		/// Append the check characters C (weights 1 to 20 from the right) and K (weights 1 to 15),
		/// each modulo 47.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int[] withC = ConvertUtil.appendChecksum(codewordSeq, checkValue(codewordSeq, 20));
			return ConvertUtil.appendChecksum(withC, checkValue(withC, 15));
		}

		private static int checkValue(int[] values, int maxWeight)
		{
			int sum = 0;
			for (int i = 0; i < values.Length; i++)
			{
				sum += values[values.Length - 1 - i] * (i % maxWeight + 1);
			}
			return sum % 47;
		}

		/// <summary>
		/// Start, the characters, stop and the final bar.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			AbstractBar[] bars = new AbstractBar[(codewordSeq.Length + 2) * 6 + 1];
			for (int i = 0; i < codewordSeq.Length + 2; i++)
			{
				int[] pattern = PATTERNS[(i == 0 || i == codewordSeq.Length + 1) ? START_STOP : codewordSeq[i - 1]];
				for (int k = 0; k < 6; k++)
				{
					bars[i * 6 + k] = new AbstractBar();
					bars[i * 6 + k].setType(k % 2 == 0 ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
					bars[i * 6 + k].setModuleWidth(pattern[k]);
				}
			}
			bars[bars.Length - 1] = new AbstractBar();
			return bars;
		}

		/// <summary>
		/// The message; the check characters of Code 93 are not shown.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] hri = new PaintableText[1];
			hri[0] = new PaintableText();
			hri[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			hri[0].distanceY = textMarginInPixel;
			return hri;
		}
	}
}
