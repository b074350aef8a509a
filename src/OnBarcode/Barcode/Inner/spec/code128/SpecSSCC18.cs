using Code128;
using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.code128
{
	/// <summary>
	/// SSCC-18: GS1-128 of the application identifier (00), 17 digits and their check digit.
	/// </summary>
	internal class SpecSSCC18 : Code128Encoder
	{
		/// <summary>
		/// Create the specification of SSCC-18.
		/// </summary>
		public SpecSSCC18()
		{
			type = IBarcode.SSCC18;
		}

		/// <summary>
		/// Accept digits only.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		/// <summary>
		/// Write 17 digits as "(00)", the digits and their modulo 10 check digit (weights 3 and 1
		/// from the right), and mark the identifier as GS1-128 does; function values are dropped
		/// and any other length gives an empty message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] digits = UserInput.filterFunctionCharacter(srcValSeq);
			if (digits.Length != 17)
			{
				return new int[0];
			}
			int[] val = new int[22];
			val[0] = '(';
			val[1] = '0';
			val[2] = '0';
			val[3] = ')';
			int sum = 0;
			for (int i = 0; i < 17; i++)
			{
				val[i + 4] = digits[i];
				sum += (digits[i] - '0') * (i % 2 == 0 ? 3 : 1);
			}
			val[21] = '0' + (10 - sum % 10) % 10;
			return base.validate(val);
		}
	}
}
