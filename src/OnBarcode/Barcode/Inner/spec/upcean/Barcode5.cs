
namespace OnBarcode.Barcode.Inner.spec.upcean
{
	/// <summary>
	/// EAN-8 with a 5-digit add-on.
	/// </summary>
	internal class Barcode2_5 : Barcode2
	{
		public Barcode2_5()
		{
			type = IBarcode.EAN8_5;
			addOnLength = 5;
			typeWithAddOn = true;
		}
	}

	/// <summary>
	/// EAN-13 (and ISBN) with a 5-digit add-on.
	/// </summary>
	internal class Barcode5 : Barcode13
	{
		public Barcode5()
		{
			type = IBarcode.EAN13_5;
			addOnLength = 5;
			typeWithAddOn = true;
		}

		/// <summary>
		/// EAN-13 with a 5-digit add-on under another type code: ISBN_5.
		/// </summary>
		public Barcode5(int type) : this()
		{
			this.type = type;
		}
	}
}
