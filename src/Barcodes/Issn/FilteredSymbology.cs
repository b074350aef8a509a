/*
 * Accepts seven main digits, the two-digit supplement marker and two supplement digits. The
 * constructor sets the UPCE_2 type with an add-on, validate checks that shape after filtering
 * function characters, and translate hands the whole codeword string to the inherited
 * translateSupplementary2.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
using OnBarcode.Barcode.Inner.spec.upcean;
using System;

namespace Barcodes.Issn
{
	internal class FilteredSymbology : BarcodeUPCE
	{
		// the number system digit that Linear puts before the six data digits, and those digits
		private static int MainLength = 7;

		private static int AddOnLength = 2;

		public FilteredSymbology()
		{
			type = IBarcode.UPCE_2;
			typeWithAddOn = true;
		}

		public sealed override int[] validate(int[] srcValSeq)
		{
			srcValSeq = UserInput.filterFunctionCharacter(srcValSeq, UserInput.ENCODE_SUPPLEMENTARY_MSG_2);
			int[] result = null;
			// Exactly 7 + 1 + 2 = 10 values, with the marker at index 7, pass; any other input
			// yields null.
			if (srcValSeq.Length == MainLength + 1 + AddOnLength && srcValSeq[MainLength] == UserInput.ENCODE_SUPPLEMENTARY_MSG_2)
			{
				result = new int[MainLength + 1 + AddOnLength];
				Array.Copy(srcValSeq, 0, result, 0, result.Length);
			}
			return result;
		}

		public AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return translateSupplementary2(ConvertUtil.convertToString(codewordSeq));
		}
	}
}
