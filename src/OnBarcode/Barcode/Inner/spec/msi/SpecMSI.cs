namespace OnBarcode.Barcode.Inner.spec.msi
{
	/// <summary>
	/// MSI, with a mod 10 check digit when one is asked for.
	/// </summary>
	public class SpecMSI : ChecksumSymbologyBase
	{
		public SpecMSI()
		{
			type = IBarcode.MSI;
			featureChecksum = FEATURE_OPTIONAL;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendMod10(codewordSeq);
		}
	}
}
