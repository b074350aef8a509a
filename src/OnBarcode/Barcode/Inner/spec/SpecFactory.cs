/*
 * Maps an integer type code to a newly created specification object for that symbology, typed as
 * the common base BasicSpec. Each matching call builds a fresh instance, so options set on one,
 * such as Codabar's start and stop characters, stay with that one object. An unknown code yields
 * null, so callers must check the result before using it.
 */
using OnBarcode.Barcode.Inner.core;

namespace OnBarcode.Barcode.Inner.spec
{
	/// <summary>
	/// Specification factory: the barcode specification of each type code.
	/// </summary>
	public class SpecFactory
	{
		/// <summary>
		/// Get a new specification for a barcode type code.
		/// </summary>
		/// <param name="type">Type code, as IBarcode numbers them.</param>
		/// <returns>The specification, or null for a type with none.</returns>
		public static BasicSpec GetBarcodeEncode(int type)
		{
			// Case labels must be compile-time constants, and C# rejects two labels with the same
			// value, so every IBarcode code used here must be distinct.
			switch (type)
			{
				case IBarcode.CODE11: return new Code11.Code11Symbology();
				case IBarcode.RM4SCC: return new Symbologies.AlphanumericSymbology();

				// UPC/EAN family
				case IBarcode.EAN8: return new upcean.Barcode2();
				case IBarcode.EAN8_2: return new upcean.Barcode2_2();
				case IBarcode.EAN8_5: return new upcean.Barcode2_5();
				case IBarcode.EAN13: return new upcean.Barcode13();
				case IBarcode.EAN13_2: return new upcean.Barcode13_2();
				case IBarcode.EAN13_5: return new upcean.Barcode5();
				case IBarcode.ISBN: return new upcean.Barcode13(IBarcode.ISBN);
				case IBarcode.ISBN_2: return new Barcodes.Issn.ValidatingSymbology();
				case IBarcode.ISBN_5: return new upcean.Barcode5(IBarcode.ISBN_5);
				case IBarcode.ISSN: return new Barcodes.Issn.IssnBarcode();
				case IBarcode.ISSN_2: return new upcean.Barcode5_2();
				case IBarcode.ISSN_5: return new Barcodes.Issn.IssnSupplementBarcode();
				case IBarcode.UPCA: return new upcean.BarcodeUPCA();
				case IBarcode.UPCA_2: return new upcean.BarcodeUPCA_2();
				case IBarcode.UPCA_5: return new upcean.BarcodeUPCA_5();
				case IBarcode.UPCE: return new upcean.BarcodeUPCE();
				case IBarcode.UPCE_2: return new Barcodes.Issn.FilteredSymbology();
				case IBarcode.UPCE_5: return new upcean.BarcodeUPCE_2();

				// A new Codabar spec starts with 'A' as both start and stop character; its
				// translate returns null unless both are A to D.
				case IBarcode.CODABAR: return new codabar.SpecCodabar();
				case IBarcode.CODE128: return new code128.SpecCode128();
				case IBarcode.CODE128A: return new Code128.Code128Symbology();
				case IBarcode.CODE128B: return new code128.SpecCode128B();
				// Code set C gives null codewords when the message has an odd number of digits, so
				// callers must handle null here.
				case IBarcode.CODE128C: return new code128.SpecCode128C();
				case IBarcode.EAN128: return new Code128.Code128Encoder();
				// SSCC-18 accepts exactly 17 digits and turns any other length into an empty
				// message.
				case IBarcode.SSCC18: return new code128.SpecSSCC18();
				case IBarcode.CODE2OF5: return new code25.SpecCode2of5();
				case IBarcode.INTERLEAVED25: return new code25.SpecInterleaved25();
				// ITF-14 keeps only 13-digit messages; any other length gives an empty message.
				case IBarcode.ITF14: return new code25.SpecITF14();
				// Identcode needs 11 digits and Leitcode needs 13; any other length is emptied.
				case IBarcode.IDENTCODE: return new code25.SpecIdentcode();
				case IBarcode.LEITCODE: return new code25.SpecLeitcode();
				case IBarcode.CODE39: return new code39.SpecCode39();
				case IBarcode.CODE39EX: return new code39.SpecCode39Ex();
				case IBarcode.CODE93: return new code93.SpecCode93();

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
				case 104: return new pdf417.SpecMicroPDF417();
				case 105: return new qrcode.SpecMicroQRCode();

				// Any code without a case returns null, not an exception.
				default: return null;
			}
		}
	}
}
