using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.upcean
{
	/// <summary>
	/// EAN-8: seven data digits and a check digit.
	/// </summary>
	internal class Barcode2 : Barcode13
	{
		public Barcode2()
		{
			type = IBarcode.EAN8;
			mainLength = 7;
		}

		/// <summary>
		/// Start guard, four left digits in set A, centre guard, four right digits in set C, end
		/// guard: 43 elements.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			if (codewordSeq.Length != 8)
			{
				return null;
			}
			AbstractBar[] target = createBars(43);
			int barIndex = assignBarValue(target, 0, NORMAL_GUARD, false, true);
			for (int i = 0; i < 4; i++)
			{
				barIndex = assignDigit(target, barIndex, codewordSeq[i], SET_A);
			}
			barIndex = assignBarValue(target, barIndex, CENTRE_GUARD, false, false);
			for (int i = 4; i < 8; i++)
			{
				barIndex = assignDigit(target, barIndex, codewordSeq[i], SET_C);
			}
			assignBarValue(target, barIndex, NORMAL_GUARD, false, true);
			return target;
		}

		/// <summary>
		/// Four digits under each half.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string str = ConvertUtil.convertToString(appendCheckSum(msgSeqVal));
			PaintableText[] texts = new PaintableText[2];
			texts[0] = createText(str.Substring(0, 4), 3, 19, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			texts[1] = createText(str.Substring(4, 4), 24, 40, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			return texts;
		}
	}

	/// <summary>
	/// EAN-8 with a 2-digit add-on.
	/// </summary>
	internal class Barcode2_2 : Barcode2
	{
		public Barcode2_2()
		{
			type = IBarcode.EAN8_2;
			addOnLength = 2;
			typeWithAddOn = true;
		}
	}
}
