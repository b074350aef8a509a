using Code128;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.code128
{
	/// <summary>
	/// Code 128 in code set C: pairs of digits.
	/// </summary>
	internal class SpecCode128C : Code128SymbologyBase
	{
		/// <summary>
		/// Create the specification of Code 128 C.
		/// </summary>
		public SpecCode128C()
		{
			type = IBarcode.CODE128C;
		}

		/// <summary>
		/// Accept digits only.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		/// <summary>
		/// Start C, then one codeword for each pair of digits; an odd number of digits cannot be
		/// encoded and gives null.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			int[] values = userInput.getValidMsgValSeq(true);
			if (values.Length % 2 != 0)
			{
				return null;
			}
			int[] codewords = new int[values.Length / 2 + 1];
			codewords[0] = 105;
			for (int i = 0; i < values.Length; i += 2)
			{
				codewords[i / 2 + 1] = (values[i] - '0') * 10 + values[i + 1] - '0';
			}
			return codewords;
		}
	}
}
