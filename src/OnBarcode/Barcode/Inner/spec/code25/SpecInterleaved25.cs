using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.code25
{
	/// <summary>
	/// Interleaved 2 of 5: pairs of digits, the first in the bars and the second in the spaces.
	/// The optional check digit is modulo 10 with the weights 3 and 1 from the right; an odd
	/// number of digits gets a leading zero.
	/// </summary>
	public class SpecInterleaved25 : BasicSpec
	{
		/// <summary>
		/// Narrow (1) and wide (2) elements of the digits 0 to 9.
		/// </summary>
		internal static readonly int[][] DIGITS = {
			new[] { 1, 1, 2, 2, 1 }, new[] { 2, 1, 1, 1, 2 }, new[] { 1, 2, 1, 1, 2 }, new[] { 2, 2, 1, 1, 1 },
			new[] { 1, 1, 2, 1, 2 }, new[] { 2, 1, 2, 1, 1 }, new[] { 1, 2, 2, 1, 1 }, new[] { 1, 1, 1, 2, 2 },
			new[] { 2, 1, 1, 2, 1 }, new[] { 1, 2, 1, 2, 1 }
		};
		private static readonly int[] START = { 1, 1, 1, 1 };
		private static readonly int[] STOP = { 2, 1, 1 };

		/// <summary>
		/// Create the specification of Interleaved 2 of 5.
		/// </summary>
		public SpecInterleaved25()
		{
			type = IBarcode.INTERLEAVED25;
			featureChecksum = BasicSpec.FEATURE_OPTIONAL;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		/// <summary>
		/// Accept digits only.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		/// <summary>
		/// Drop the function values from the message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		/// <summary>
		/// The digits' values 0 to 9.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			int[] values = userInput.getValidMsgValSeq(true);
			int[] codewords = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				codewords[i] = values[i] - '0';
			}
			return codewords;
		}

		/// <summary>
		/// Append the check digit.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return ConvertUtil.appendChecksum(codewordSeq, checkDigit(codewordSeq));
		}

		/// <summary>
		/// Modulo 10 check digit, weights 3 and 1 from the rightmost digit.
		/// </summary>
		protected virtual int checkDigit(int[] digits)
		{
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				sum += digits[digits.Length - 1 - i] * (i % 2 == 0 ? 3 : 1);
			}
			return (10 - sum % 10) % 10;
		}

		/// <summary>
		/// Start, the digit pairs interleaved, stop.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			int[] digits = codewordSeq;
			if (digits.Length % 2 != 0)
			{
				digits = new int[codewordSeq.Length + 1];
				System.Array.Copy(codewordSeq, 0, digits, 1, codewordSeq.Length);
			}
			int[] widths = new int[START.Length + digits.Length * 5 + STOP.Length];
			START.CopyTo(widths, 0);
			int pt = START.Length;
			for (int i = 0; i < digits.Length; i += 2)
			{
				for (int k = 0; k < 5; k++)
				{
					widths[pt++] = DIGITS[digits[i]][k];
					widths[pt++] = DIGITS[digits[i + 1]][k];
				}
			}
			STOP.CopyTo(widths, pt);
			return toBars(widths);
		}

		/// <summary>
		/// Bars and spaces, bar first, of the given widths in modules.
		/// </summary>
		protected static AbstractBar[] toBars(int[] widths)
		{
			AbstractBar[] bars = new AbstractBar[widths.Length];
			for (int i = 0; i < widths.Length; i++)
			{
				bars[i] = new AbstractBar();
				bars[i].setType(i % 2 == 0 ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
				bars[i].setModuleWidth(widths[i]);
			}
			return bars;
		}

		/// <summary>
		/// The digits as encoded, the check digit shown as ShowCheckSumChar says; an odd number of
		/// Interleaved 2 of 5 digits shows its leading zero.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string text = ConvertUtil.convertToString(msgSeqVal);
			if (hasChecksum)
			{
				int[] codewords = new int[msgSeqVal.Length];
				for (int i = 0; i < msgSeqVal.Length; i++)
				{
					codewords[i] = msgSeqVal[i] - '0';
				}
				text += showCheckSumChar ? checkDigit(codewords).ToString() : "";
			}
			if (type == IBarcode.INTERLEAVED25 && (msgSeqVal.Length + (hasChecksum ? 1 : 0)) % 2 != 0)
			{
				text = "0" + text;
			}
			PaintableText[] hri = new PaintableText[1];
			hri[0] = new PaintableText();
			hri[0].textStr = text;
			hri[0].distanceY = textMarginInPixel;
			return hri;
		}
	}
}
