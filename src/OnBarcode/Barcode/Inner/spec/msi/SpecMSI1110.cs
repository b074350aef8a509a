namespace OnBarcode.Barcode.Inner.spec.msi
{
	/// <summary>
	/// MSI with a mod 11 check digit, then a mod 10 check digit over the data and the first check.
	/// </summary>
	public class SpecMSI1110 : ChecksumSymbologyBase
	{
		public SpecMSI1110()
		{
			type = IBarcode.MSI1110;
			featureChecksum = FEATURE_REQUIRED;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendMod10(appendMod11(codewordSeq));
		}
	}
}
