using System;

namespace Barcodes.Issn
{
	internal class FilteredSymbology : TextSymbologyBase
	{
		private static int MainLength = 6;

		private static int AddOnLength = 2;

		public FilteredSymbology()
		{
			jm = 44;
			jy = true;
		}

		public sealed override int[] validate(int[] srcValSeq)
		{
			srcValSeq = global::Elements.BarcodeInput.filterFunctionCharacter(srcValSeq, 2752513);
			int[] array = null;
			if (srcValSeq.Length == MainLength + 1 + AddOnLength && srcValSeq[MainLength] == 2752513)
			{
				array = new int[MainLength + 1 + AddOnLength];
				Array.Copy(srcValSeq, 0, array, 0, array.Length);
			}
			return array;
		}

		public global::Rendering.BarElement[] translate(int[] codewordSeq, int index)
		{
			return lh(F.CodewordTextConverter.convertToString(codewordSeq));
		}
	}
}
