namespace OnBarcode.Barcode.Inner
{
	/// <summary>
	/// The class IBarcode defines the constants used when creating barcode images.
	/// </summary>
	public abstract class IBarcode{
		/// <summary>
		/// Barcode identifier of Codabar.
		/// </summary>
		public const int CODABAR = 0;
		/// <summary>
		/// Barcode identifier of USD-8 for short.
		/// USD-8, CODE 11, Code 11 or USS-8.
		/// </summary>
		public const int CODE11 = 1;
		/// <summary>
		/// Barcode identifier of Code 2 of 5.
		/// </summary>
		public const int CODE2OF5 = 2;
		/// <summary>
		/// Barcode identifier of Code 39. 
		/// </summary>
		public const int CODE39 = 3;
		/// <summary>
		/// Barcode identifier of Full ASCII Code 39.
		/// </summary>
		public const int CODE39EX = 4;
		/// <summary>
		/// Barcode identifier of Code 93.
		/// </summary>
		public const int CODE93 = 5;
		/// <summary>
		/// Barcode identifier of EAN-8.
		/// </summary>
		public const int EAN8 = 7;
		/// <summary>
		/// Barcode identifier of EAN-8 with 2 supplements.
		/// </summary>
		public const int EAN8_2 = 8;
		/// <summary>
		/// Barcode identifier of EAN-8 with 5 supplements.
		/// </summary>
		public const int EAN8_5 = 9;
		/// <summary>
		/// Barcode identifier of EAN-13.
		/// </summary>
		public const int EAN13 = 10;
		/// <summary>
		/// Barcode identifier of EAN-13 with 2 supplements.
		/// </summary>
		public const int EAN13_2 = 11;
		/// <summary>
		/// Barcode identifier of EAN-13 with 5 supplements.
		/// </summary>
		public const int EAN13_5 = 12;
		/// <summary>
		/// Barcode identifier of ISBN.
		/// </summary>
		public const int ISBN = 13;
		/// <summary>
		/// Barcode identifier of ISBN with 5 supplements.
		/// </summary>
		public const int ISBN_5 = 14;
		/// <summary>
		/// Barcode identifier of ISSN.
		/// </summary>
		public const int ISSN = 15;
		/// <summary>
		/// Barcode identifier of ISSN with 2 supplements.
		/// </summary>
		public const int ISSN_2 = 16;
		/// <summary>
		/// Barcode identifier of GTIN-14, DUN-14 or ITF-14.
		/// </summary>
		public const int ITF14 = 18;
		/// <summary>
		/// Barcode identifier of Interleaved 2 of 5.
		/// </summary>
		public const int INTERLEAVED25 = 19;
		/// <summary>
		/// Barcode identifier of Identcode.
		/// </summary>
		public const int IDENTCODE = 20;
		/// <summary>
		/// Barcode identifier of Leitcode.
		/// </summary>
		public const int LEITCODE = 21;
		/// <summary>
		/// Barcode identifier of Code 128.
		/// </summary>
		public const int CODE128 = 22;
		/// <summary>
		/// Barcode identifier of Code 128 A.
		/// </summary>
		public const int CODE128A = 23;
		/// <summary>
		/// Barcode identifier of Code 128 B.
		/// </summary>
		public const int CODE128B = 24;
		/// <summary>
		/// Barcode identifier of Code 128 C.
		/// </summary>
		public const int CODE128C = 25;
		/// <summary>
		/// Barcode identifier of EAN-128 (Code 128 with FNC1 characters).
		/// </summary>
		public const int EAN128 = 26;
		/// <summary>
		/// Barcode identifier of SSCC-18.
		/// </summary>
		public const int SSCC18 = 30;
		/// <summary>
		/// Barcode identifier of MSI (Plessey).
		/// </summary>
		public const int MSI = 31;
		/// <summary>
		/// Barcode identifier of MSI Variant 1.
		/// </summary>
		public const int MSI10 = 32;
		/// <summary>
		/// Barcode identifier of MSI Variant 2.
		/// </summary>
		public const int MSI11 = 33;
		/// <summary>
		/// Barcode identifier of MSI Variant 3.
		/// </summary>
		public const int MSI1010 = 34;
		/// <summary>
		/// Barcode identifier of MSI Variant 4.
		/// </summary>
		public const int MSI1110 = 35;
		/// <summary>
		/// Barcode identifier of OneCode.
		/// </summary>
		public const int ONECODE = 36;
		/// <summary>
		/// Barcode identifier of Planet.
		/// </summary>
		public const int PLANET = 37;
		/// <summary>
		/// Barcode identifier of Postnet.
		/// </summary>
		public const int POSTNET = 38;
		/// <summary>
		/// Barcode identifier of RM 4 SCC.
		/// </summary>
		public const int RM4SCC = 39;
		/// <summary>
		/// Barcode identifier of UPC-A.
		/// </summary>
		public const int UPCA = 40;
		/// <summary>
		/// Barcode identifier of UPC-A with 2 supplements.
		/// </summary>
		public const int UPCA_2 = 41;
		/// <summary>
		/// Barcode identifier of UPC-A with 5 supplements.
		/// </summary>
		public const int UPCA_5 = 42;
		/// <summary>
		/// Barcode identifier of UPC-E.
		/// </summary>
		public const int UPCE = 43;
		/// <summary>
		/// Barcode identifier of UPC-E with 2 supplements.
		/// </summary>
		public const int UPCE_2 = 44;
		/// <summary>
		/// Barcode identifier of UPC-E with 5 supplements.
		/// </summary>
		public const int UPCE_5 = 45;
		/// <summary>
		/// Barcode identifier of ISBN with 2 supplements.
		/// </summary>
		public const int ISBN_2 = 46;
		/// <summary>
		/// Barcode identifier of ISSN with 5 supplements.
		/// </summary>
		public const int ISSN_5 = 47;
		/// <summary>
		/// Barcode identifier of GS1 DataBar-14, RSS-14 or RSS.
		/// </summary>
		public const int DATABAR = 48;
		/// <summary>
		/// Barcode identifier of PDF417 (2-dimensional).
		/// </summary>
		public const int PDF417 = 101;
		/// <summary>
		/// Barcode identifier of DataMatrix (2-dimensional).
		/// </summary>
		public const int DATAMATRIX = 102;
		/// <summary>
		/// Barcode identifier of QRCode (2-dimensional).
		/// </summary>
		public const int QRCODE = 103;

		/// <summary>
		/// Unit of format for measurement, pixel
		/// </summary>
		public const int UOM_PIXEL = 0;
		/// <summary>
		/// Unit of format for measurement, cm
		/// </summary>
		public const int UOM_CM = 1;
		/// <summary>
		/// Unit of format for measurement, inch
		/// </summary>
		public const int UOM_INCH = 2;

		/// <summary>
		/// Angle for barcode image
		/// </summary>
		public const int ANGLE_0 = 0;
		/// <summary>
		/// Angle for barcode image
		/// </summary>
		public const int ANGLE_90 = 1;
		/// <summary>
		/// Angle for barcode image
		/// </summary>
		public const int ANGLE_180 = 2;
		/// <summary>
		/// Angle for barcode image
		/// </summary>
		public const int ANGLE_270 = 3;

		/// <summary>
		/// Bearerbar unspecified, whatever it was.
		/// </summary>
		public const int BEARERBAR_UNSPECIFIED = -1;
		/// <summary>
		/// Bearerbar none.
		/// </summary>
		public const int BEARERBAR_NONE = 0;
		/// <summary>
		/// Bearerbar frame. Also named box.
		/// </summary>
		public const int BEARERBAR_FRAME = 1;
		/// <summary>
		/// Bearerbar top and bottom.
		/// </summary>
		public const int BEARERBAR_TOPBOTTOM = 2;

		/// <summary>
		/// Quiet zone unspecified, whatever it was.
		/// </summary>
		public const int QUIETZONE_UNSPECIFIED = -1;
		/// <summary>
		/// Quiet zone none.
		/// </summary>
		public const int QUIETZONE_NONE = 0;
		/// <summary>
		/// Quiet zone appendend on every direction.
		/// </summary>
		public const int QUIETZONE_ROUND = 1;
		/// <summary>
		/// Quiet zone left and right only. Also named OneDimension.
		/// </summary>
		public const int QUIETZONE_LEFTRIGHT = 2;

		/// <summary>
		/// Error flag. No error reported.
		/// </summary>
		public const int ERR_NONE = 0;
		/// <summary>
		/// Error flag. Unacceptable character found.
		/// usually the user input string can not be handled by the barcode.
		/// </summary>
		public const int ERR_UNACCEPTABLE_CHARACTER = 1;
		/// <summary>
		/// Error flag. Invalid data length.
		/// </summary>
		public const int ERR_INVALID_DATA_LENGTH = 2;
		/// <summary>
		/// Error flag. Invalid data input. 
		/// </summary>
		public const int ERR_INVALID_DATA_INPUT = 3;
		/// <summary>
		/// Error flag. Invalid configuration of width/height.
		/// </summary>
		public const int ERR_INVALID_DIMENSION_CFG = 16;
		/// <summary>
		/// Error flag. Invalid barcode image dimension.
		/// </summary>
		public const int ERR_INVALID_BARCODE_DIMENSION_INPUT = 32;
		/// <summary>
		/// Error flag. Data encoding failed.
		/// </summary>
		public const int ERR_DATA_ENCODE_FAILED = 256;
		/// <summary>
		/// Error flag. No valid barcode specifications found.
		/// </summary>
		public const int ERR_NO_VALID_SPEC = 4096;
		/// <summary>
		/// Error flag. Unsupported image format.
		/// </summary>
		public const int ERR_UNSUPPORT_IMAGE_FORMAT = 0x10000;
		/// <summary>
		/// Error flag. Failed to render image.
		/// </summary>
		public const int ERR_PRINT_IMAGE_FAILED = 0x10001;
		/// <summary>
		/// Error flag. Undefined/Unknown.
		/// </summary>
		public const int ERR_UNDEFINED = 0x3fffffff;

		/// <summary>
		/// ECI, unspecified
		/// </summary>
		public const int ECI_UNSPECIFIED = -1;
		/// <summary>
		/// ECI max value
		/// </summary>
		public const int ECI_MAX_VALUE   = 999999;

		/// <summary>
		/// default ECI.
		/// </summary>
		public const int ECI_DEFAULT = 3;

		/// <summary>
		/// FNC1, No fnc1 char
		/// </summary>
		public const int FNC1_NONE = 0;
		/// <summary>
		/// FNC1, GS1 AI Model char 
		/// gs1 first position or modulo 10 offset 5
		/// </summary>
		public const int FNC1_1ST_POS = 1;
		/// <summary>
		/// FNC1, AIM application identifier char
		/// gs1 second position or modulo 10 offset 8
		/// </summary>
		public const int FNC1_2ND_POS = 2;
	}
}
