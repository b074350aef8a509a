using System;
using Barcodes.Issn;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec.util;

namespace OnBarcode.Barcode.Inner.spec.upcean
{
	/// <summary>
	/// ISSN with a 2-digit add-on: nine digits, the add-on marker and two add-on digits.
	/// </summary>
	internal class Barcode5_2 : IssnBarcode
	{
		public Barcode5_2()
		{
			type = IBarcode.ISSN_2;
			typeWithAddOn = true;
		}

		/// <summary>
		/// Returns 977, the nine digits, the marker and the add-on, or null.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] valSeq = UserInput.filterFunctionCharacter(srcValSeq, UserInput.ENCODE_SUPPLEMENTARY_MSG_2);
			if (valSeq.Length != 12 || valSeq[9] != UserInput.ENCODE_SUPPLEMENTARY_MSG_2)
			{
				return null;
			}
			int[] retValue = new int[valSeq.Length + 3];
			retValue[0] = '9';
			retValue[1] = '7';
			retValue[2] = '7';
			Array.Copy(valSeq, 0, retValue, 3, valSeq.Length);
			return retValue;
		}
	}

	/// <summary>
	/// UPC-A: eleven data digits and a check digit, drawn as EAN-13 with leading digit 0.
	/// </summary>
	internal class BarcodeUPCA : Barcode13
	{
		public BarcodeUPCA()
		{
			type = IBarcode.UPCA;
			mainLength = 11;
		}

		/// <summary>
		/// The EAN-13 bars of 0 and the twelve digits; the first and last digit reach down as far
		/// as the guards.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			if (codewordSeq.Length != 12)
			{
				return null;
			}
			int[] ean13 = new int[13];
			ean13[0] = '0';
			Array.Copy(codewordSeq, 0, ean13, 1, 12);
			AbstractBar[] target = base.translate(ean13);
			assignBarHeight(target, 3, 7, 0, 1.0f);
			assignBarHeight(target, 52, 56, 0, 1.0f);
			return target;
		}

		/// <summary>
		/// The number system digit left of the symbol, five digits under each half, the check
		/// digit right of the symbol.
		/// </summary>
		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string str = ConvertUtil.convertToString(appendCheckSum(msgSeqVal));
			PaintableText[] texts = new PaintableText[4];
			texts[0] = createText(str.Substring(1, 5), 7, 27, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			texts[1] = createText(str.Substring(6, 5), 31, 51, PaintableText.TEXT_POSITION_BOTTOMCENTER);
			texts[2] = createText(str.Substring(0, 1), 0, 3, PaintableText.TEXT_POSITION_BOTTOMLEFT);
			texts[3] = createText(str.Substring(11, 1), 56, 58, PaintableText.TEXT_POSITION_BOTTOMRIGHT);
			return texts;
		}
	}
}
