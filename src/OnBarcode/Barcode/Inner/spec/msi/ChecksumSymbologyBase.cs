using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.msi
{
	/// <summary>
	/// MSI (Modified Plessey): digits only, each digit four bits, the most significant first; a 1
	/// is a wide bar and a narrow space, a 0 a narrow bar and a wide space. The start is a wide
	/// bar and a narrow space, the stop a narrow bar, a wide space and a narrow bar.
	/// </summary>
	public abstract class ChecksumSymbologyBase : BasicSpec
	{
		private static int[] StartPattern = { 2, 1 };
		private static int[] StopPattern = { 1, 2, 1 };

		public ChecksumSymbologyBase()
		{
			featureQuietZone = FEATURE_OPTIONAL;
			featureBearerBar = FEATURE_UNSUPPORTED;
			featureHRI = FEATURE_OPTIONAL;
			quietZoneType = IBarcode.QUIETZONE_LEFTRIGHT;
		}

		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		public override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return userInput.getValidMsgValSeq(true);
		}

		/// <summary>
		/// Append the mod 10 check digit: the digits at odd places from the right are doubled,
		/// the digits of all the products and of the other digits summed, and the check digit
		/// brings the sum to a multiple of 10.
		/// </summary>
		protected int[] appendMod10(int[] codewordSeq)
		{
			int sum = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				int digit = codewordSeq[codewordSeq.Length - 1 - i] - '0';
				if (i % 2 == 0)
				{
					digit *= 2;
					digit = digit / 10 + digit % 10;
				}
				sum += digit;
			}
			return ConvertUtil.appendChecksum(codewordSeq, '0' + (10 - sum % 10) % 10);
		}

		/// <summary>
		/// Append the mod 11 check (IBM weights 2 to 7 repeating from the right); a check value of
		/// 10 is appended as the two digits 1 and 0.
		/// </summary>
		protected int[] appendMod11(int[] codewordSeq)
		{
			int sum = 0;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				sum += (codewordSeq[codewordSeq.Length - 1 - i] - '0') * (i % 6 + 2);
			}
			int check = (11 - sum % 11) % 11;
			if (check == 10)
			{
				return ConvertUtil.appendChecksum(ConvertUtil.appendChecksum(codewordSeq, '1'), '0');
			}
			return ConvertUtil.appendChecksum(codewordSeq, '0' + check);
		}

		public override AbstractBar[] translate(int[] codewordSeq)
		{
			AbstractBar[] bars = new AbstractBar[StartPattern.Length + codewordSeq.Length * 8 + StopPattern.Length];
			int count = appendPattern(bars, 0, StartPattern);
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				int digit = codewordSeq[i] - '0';
				for (int bit = 3; bit >= 0; bit--)
				{
					int one = (digit >> bit) & 1;
					count = appendPattern(bars, count, new int[] { 1 + one, 2 - one });
				}
			}
			appendPattern(bars, count, StopPattern);
			return bars;
		}

		/// <summary>
		/// Append elements of the given widths (1 narrow, 2 wide), bar first.
		/// </summary>
		private int appendPattern(AbstractBar[] bars, int count, int[] widths)
		{
			for (int i = 0; i < widths.Length; i++)
			{
				bars[count] = new AbstractBar();
				bars[count].setType(i % 2 == 0 ? AbstractBar.TYPE_BAR : AbstractBar.TYPE_SPACE);
				bars[count].setModuleWidth(widths[i]);
				count++;
			}
			return count;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			if (hasChecksum && showCheckSumChar)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			PaintableText[] texts = new PaintableText[1];
			texts[0] = new PaintableText();
			texts[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			texts[0].distanceY = textMarginInPixel;
			return texts;
		}
	}
}
