using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.upcean
{
	/// <summary>
	/// UPC-E: the number system digit (0 or 1, put before the data by Linear), six data digits,
	/// and the check digit of the UPC-A number they stand for.
	/// </summary>
	internal class BarcodeUPCE : Barcode13
	{
		/// <summary>
		/// Parity sets of the six digits under number system 0, one row per check digit; number
		/// system 1 takes the other set.
		/// </summary>
		private static int[][] PARITY = new int[][]
		{
			new int[] { SET_B, SET_B, SET_B, SET_A, SET_A, SET_A },
			new int[] { SET_B, SET_B, SET_A, SET_B, SET_A, SET_A },
			new int[] { SET_B, SET_B, SET_A, SET_A, SET_B, SET_A },
			new int[] { SET_B, SET_B, SET_A, SET_A, SET_A, SET_B },
			new int[] { SET_B, SET_A, SET_B, SET_B, SET_A, SET_A },
			new int[] { SET_B, SET_A, SET_A, SET_B, SET_B, SET_A },
			new int[] { SET_B, SET_A, SET_A, SET_A, SET_B, SET_B },
			new int[] { SET_B, SET_A, SET_B, SET_A, SET_B, SET_A },
			new int[] { SET_B, SET_A, SET_B, SET_A, SET_A, SET_B },
			new int[] { SET_B, SET_A, SET_A, SET_B, SET_A, SET_B }
		};

		public BarcodeUPCE()
		{
			type = IBarcode.UPCE;
			mainLength = 7;
		}

		/// <summary>
		/// The check digit of the UPC-A number: for last digit 0-2 it is number system, d1 d2, the
		/// last digit, 0000, d3 d4 d5; for 3 it is number system, d1 d2 d3, 00000, d4 d5; for 4
		/// number system, d1-d4, 00000, d5; else number system, d1-d5, 0000, the last digit.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			string digits = ConvertUtil.convertToString(codewordSeq);
			char last = digits[6];
			string upca;
			if (last <= '2')
			{
				upca = digits.Substring(0, 3) + last + "0000" + digits.Substring(3, 3);
			}
			else if (last == '3')
			{
				upca = digits.Substring(0, 4) + "00000" + digits.Substring(4, 2);
			}
			else if (last == '4')
			{
				upca = digits.Substring(0, 5) + "00000" + digits[5];
			}
			else
			{
				upca = digits.Substring(0, 6) + "0000" + last;
			}
			return ConvertUtil.appendChecksum(codewordSeq, '0' + checkDigit(upca));
		}

		/// <summary>
		/// Start guard, six digits in the parity sets of the check digit and number system, end
		/// guard: 33 elements. A number system other than 0 or 1 gives null.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			if (codewordSeq.Length != 8 || (codewordSeq[0] != '0' && codewordSeq[0] != '1'))
			{
				return null;
			}
			AbstractBar[] target = createBars(33);
			int barIndex = assignBarValue(target, 0, NORMAL_GUARD, false, true);
			int[] parity = PARITY[codewordSeq[7] - '0'];
			for (int i = 1; i <= 6; i++)
			{
				int set = codewordSeq[0] == '0' ? parity[i - 1] : SET_B - parity[i - 1];
				barIndex = assignDigit(target, barIndex, codewordSeq[i], set);
			}
			assignBarValue(target, barIndex, SPECIAL_GUARD, false, false);
			return target;
		}

		/// <summary>
		/// The number system digit left of the symbol, six digits under it, the check digit right
		/// of it.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string str = ConvertUtil.convertToString(appendCheckSum(msgSeqVal));
			PaintableText[] texts = new PaintableText[3];
			texts[0] = createText(str.Substring(1, 6), 3, 27, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			texts[1] = createText(str.Substring(0, 1), 0, 3, PaintableText.TEXT_POSITION_BOTTOMLEFT);
			texts[2] = createText(str.Substring(7, 1), 27, 32, PaintableText.TEXT_POSITION_BOTTOMRIGHT);
			return texts;
		}
	}

	/// <summary>
	/// UPC-E with a 5-digit add-on (the 2-digit one is Barcodes.Issn.FilteredSymbology).
	/// </summary>
	internal class BarcodeUPCE_2 : BarcodeUPCE
	{
		public BarcodeUPCE_2()
		{
			type = IBarcode.UPCE_5;
			addOnLength = 5;
			typeWithAddOn = true;
		}
	}
}
