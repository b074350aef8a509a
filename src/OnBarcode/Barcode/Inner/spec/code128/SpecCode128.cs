using Code128;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.code128
{
	/// <summary>
	/// Code 128 with the code sets A, B and C chosen automatically.
	/// </summary>
	internal class SpecCode128 : Code128SymbologyBase
	{
		/// <summary>
		/// Create the specification of Code 128.
		/// </summary>
		public SpecCode128()
		{
			type = IBarcode.CODE128;
		}

		/// <summary>
		/// The message as codewords, start value first.
		/// </summary>
		public override int[] convertCodeword(UserInput userInput)
		{
			return Code128Utils.convertToCodewords(userInput.getValidMsgValSeq(true), false);
		}
	}
}
