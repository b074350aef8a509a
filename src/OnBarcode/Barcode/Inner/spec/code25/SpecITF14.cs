using OnBarcode.Barcode.Inner.message;

namespace OnBarcode.Barcode.Inner.spec.code25
{
	/// <summary>
	/// ITF-14: Interleaved 2 of 5 of 13 digits and their check digit, framed by bearer bars.
	/// </summary>
	public class SpecITF14 : SpecInterleaved25
	{
		/// <summary>
		/// Create the specification of ITF-14.
		/// </summary>
		public SpecITF14()
		{
			type = IBarcode.ITF14;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureBearerBar = BasicSpec.FEATURE_REQUIRED;
			bearerBarType = IBarcode.BEARERBAR_FRAME;
		}

		/// <summary>
		/// Keep the digits when there are 13 of them; any other length gives an empty message.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			int[] digits = base.validate(srcValSeq);
			return digits.Length == 13 ? digits : new int[0];
		}
	}
}
