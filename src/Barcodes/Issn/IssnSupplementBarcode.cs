/*
 * Variant of the ISSN symbol that also carries five supplement values. validate accepts the nine
 * ISSN values, a separator and the five supplement values, and translate hands a codeword
 * sequence, as a string, to translateSupplementary5.
 */
using OnBarcode.Barcode.Inner;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;
using System;


namespace Barcodes.Issn
{
	
	internal class IssnSupplementBarcode : IssnBarcode
	{
		public IssnSupplementBarcode()
		{
			this.type = IBarcode.ISSN_5;
			this.typeWithAddOn = true;
		}
		
		public sealed override int[] validate(int[] srcValSeq)
		{
			srcValSeq = UserInput.filterFunctionCharacter(srcValSeq, UserInput.ENCODE_SUPPLEMENTARY_MSG_5);
			int[] retCode = null;
			
			// Accepts exactly 15 values, with the separator at index 9. The separator is kept, so
			// after the 977 prefix the result holds 18 values.
			if (srcValSeq.Length == excepDataLen + 1 + addonCodeLen && srcValSeq[excepDataLen] == UserInput.ENCODE_SUPPLEMENTARY_MSG_5)
			{
				retCode = new int[excepDataLen + 1 + addonCodeLen];
				Array.Copy(srcValSeq, 0, retCode, 0, retCode.Length);
			}
			int[] retValue = null;
			if (retCode != null)
			{
				retValue = new int[retCode.Length + 3];
				retValue[0] = '9';
				retValue[1] = '7';
				retValue[2] = '7';
				Array.Copy(retCode, 0, retValue, 3, retCode.Length);
			}
			return retValue;
		}
		
		public AbstractBar[] translate(int[] codewordSeq, int index)
		{
			return translateSupplementary5(ConvertUtil.convertToString(codewordSeq));
		}
		
		private static int excepDataLen = 9;

		private static int addonCodeLen = 5;
	}
}
