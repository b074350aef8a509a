namespace OnBarcode.Barcode.Inner.spec.msi
{
	/// <summary>
	/// MSI with a mod 10 check digit.
	/// </summary>
	public class SpecMSI10 : ChecksumSymbologyBase
	{
		public SpecMSI10()
		{
			type = IBarcode.MSI10;
			featureChecksum = FEATURE_REQUIRED;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendMod10(codewordSeq);
		}
	}
}
