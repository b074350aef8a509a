using Code128;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.code128
{
	/// <summary>
	/// Code 128 in code set B: the ASCII characters 32 to 127.
	/// </summary>
	internal class SpecCode128B : Code128SymbologyBase
	{
		/// <summary>
		/// Create the specification of Code 128 B.
		/// </summary>
		public SpecCode128B()
		{
			type = IBarcode.CODE128B;
		}

		/// <summary>
		/// Accept the characters of code set B.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= 32 && aCharVal <= 127;
		}

		/// <summary>
		/// Start B, then each character's value in code set B.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			int[] values = userInput.getValidMsgValSeq(true);
			int[] codewords = new int[values.Length + 1];
			codewords[0] = 104;
			for (int i = 0; i < values.Length; i++)
			{
				codewords[i + 1] = values[i] - 32;
			}
			return codewords;
		}
	}
}
