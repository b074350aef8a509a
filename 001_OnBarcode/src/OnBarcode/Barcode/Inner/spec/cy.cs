using OnBarcode.Barcode.Inner.core;

namespace OnBarcode.Barcode.Inner.spec
{
	/// <summary>
	/// Specification factory: the barcode specification of each type code.
	/// </summary>
	public class cy
	{
		/// <summary>
		/// Get a new specification for a barcode type code.
		/// </summary>
		/// <param name="type">Type code, as IBarcode numbers them.</param>
		/// <returns>The specification, or null for a type with none.</returns>
		public static BasicSpec GetBarcodeEncode(int type)
		{
			switch (type)
			{
				// Code 11 and RM4SCC
				case IBarcode.CODE11: return new Code11.Code11Symbology();
				case IBarcode.RM4SCC: return new Symbologies.AlphanumericSymbology();

				// UPC/EAN family

				// Code 128, 2 of 5, Code 39, Code 93 and Codabar
				case IBarcode.CODABAR: return new codabar.cq();

				// MSI, postal symbologies and GS1 DataBar
				case IBarcode.MSI: return new msi.SpecMSI();
				case IBarcode.MSI10: return new msi.SpecMSI10();
				case IBarcode.MSI11: return new msi.SpecMSI11();
				case IBarcode.MSI1010: return new Checksum.ChecksumSymbology();
				case IBarcode.MSI1110: return new msi.SpecMSI1110();
				case IBarcode.POSTNET: return new postal.SpecPostnet();
				case IBarcode.PLANET: return new postal.SpecPlanet();
				case IBarcode.ONECODE: return new postal.SpecOneCode();
				case IBarcode.DATABAR: return new databar.SpecDataBar();

				// 2D symbologies
				case IBarcode.PDF417: return new pdf417.SpecPDF417();
				case IBarcode.DATAMATRIX: return new datamatrix.SpecDataMatrix();
				case IBarcode.QRCODE: return new qrcode.SpecQRCode();

				// MicroPDF417 and Micro QR Code

				default: return null;
			}
		}
	}
}
