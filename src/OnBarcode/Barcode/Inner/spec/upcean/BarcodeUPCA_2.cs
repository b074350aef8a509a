
namespace OnBarcode.Barcode.Inner.spec.upcean
{
	/// <summary>
	/// UPC-A with a 2-digit add-on.
	/// </summary>
	internal class BarcodeUPCA_2 : BarcodeUPCA
	{
		public BarcodeUPCA_2()
		{
			type = IBarcode.UPCA_2;
			addOnLength = 2;
			typeWithAddOn = true;
		}
	}

	/// <summary>
	/// UPC-A with a 5-digit add-on.
	/// </summary>
	internal class BarcodeUPCA_5 : BarcodeUPCA
	{
		public BarcodeUPCA_5()
		{
			type = IBarcode.UPCA_5;
			addOnLength = 5;
			typeWithAddOn = true;
		}
	}
}
