using System;

using F;

namespace Barcodes.Issn
{
	
	/// <summary>
	/// ISSN with a 5-digit add-on, separated from the main data by the marker value 2752514.
	/// </summary>
	internal class IssnSupplementBarcode : IssnBarcode
	{
		public IssnSupplementBarcode()
		{
			this.jm = 47;
			this.jy = true;
		}
		
		public sealed override int[] validate(int[] srcValSeq)
		{
			srcValSeq = global::Elements.BarcodeInput.filterFunctionCharacter(srcValSeq, 2752514);
			int[] retCode = null;
			
			// Accepts exactly 9 digits, then the marker, then 5 add-on digits, and returns null
			// otherwise. The marker is kept in the output after the 977 prefix.
			if (srcValSeq.Length == excepDataLen + 1 + addonCodeLen && srcValSeq[excepDataLen] == 2752514)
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
		
		public Rendering.BarElement[] translate(int[] codewordSeq, int index)
		{
			return li(F.CodewordTextConverter.convertToString(codewordSeq));
		}
		
		private static int excepDataLen = 9;

		private static int addonCodeLen = 5;
	}
}
