namespace OnBarcode.Barcode.Inner.spec.msi
{
	/// <summary>
	/// MSI with a mod 11 check digit.
	/// </summary>
	public class SpecMSI11 : ChecksumSymbologyBase
	{
		public SpecMSI11()
		{
			type = IBarcode.MSI11;
			featureChecksum = FEATURE_REQUIRED;
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendMod11(codewordSeq);
		}
	}
}
