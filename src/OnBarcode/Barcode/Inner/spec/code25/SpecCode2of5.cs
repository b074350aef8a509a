using OnBarcode.Barcode.Inner.core;

namespace OnBarcode.Barcode.Inner.spec.code25
{
	/// <summary>
	/// Code 2 of 5 (Standard or Industrial 2 of 5): each digit in five bars, two of them wide,
	/// every space narrow. The optional check digit is modulo 10 with the weights 3 and 1 from
	/// the right.
	/// </summary>
	public class SpecCode2of5 : SpecInterleaved25
	{
		private static readonly int[] START = { 2, 1, 2, 1, 1, 1 };
		private static readonly int[] STOP = { 2, 1, 1, 1, 2 };

		/// <summary>
		/// Create the specification of Code 2 of 5.
		/// </summary>
		public SpecCode2of5()
		{
			type = IBarcode.CODE2OF5;
		}

		/// <summary>
		/// Start, each digit's bars with a narrow space after each, stop.
		/// </summary>
		public override AbstractBar[] translate(int[] codewordSeq)
		{
			int[] widths = new int[START.Length + codewordSeq.Length * 10 + STOP.Length];
			START.CopyTo(widths, 0);
			int pt = START.Length;
			for (int i = 0; i < codewordSeq.Length; i++)
			{
				for (int k = 0; k < 5; k++)
				{
					widths[pt++] = DIGITS[codewordSeq[i]][k];
					widths[pt++] = 1;
				}
			}
			STOP.CopyTo(widths, pt);
			return toBars(widths);
		}
	}
}
