namespace OnBarcode.Barcode
{
	/// <summary>
	/// Linear barcode symbologies, numbered as the type codes of the renderer.
	/// </summary>
	public enum BarcodeType
	{
		CODABAR = 0, CODE11 = 1, CODE2OF5 = 2, CODE39 = 3, CODE39EX = 4, CODE93 = 5,
		EAN8 = 7, EAN8_2 = 8, EAN8_5 = 9, EAN13 = 10, EAN13_2 = 11, EAN13_5 = 12,
		ISBN = 13, ISBN_5 = 14, ISSN = 15, ISSN_2 = 16, ITF14 = 18, INTERLEAVED25 = 19,
		IDENTCODE = 20, LEITCODE = 21, CODE128 = 22, CODE128A = 23, CODE128B = 24, CODE128C = 25,
		EAN128 = 26, SSCC18 = 30, MSI = 31, MSI10 = 32, MSI11 = 33, MSI1010 = 34, MSI1110 = 35,
		ONECODE = 36, PLANET = 37, POSTNET = 38, RM4SCC = 39, UPCA = 40, UPCA_2 = 41, UPCA_5 = 42,
		UPCE = 43, UPCE_2 = 44, UPCE_5 = 45, ISBN_2 = 46, ISSN_5 = 47, DATABAR = 48
	}

	/// <summary>Unit of measure of sizes and margins.</summary>
	public enum UnitOfMeasure { PIXEL = 0, CM = 1, INCH = 2 }

	/// <summary>Rotation of the generated image.</summary>
	public enum Rotate { Rotate0 = 0, Rotate90 = 1, Rotate180 = 2, Rotate270 = 3 }

	/// <summary>FNC1 mode of 2D symbols.</summary>
	public enum FNC1 { FNC1_NONE = 0, FNC1_1ST_POS = 1, FNC1_2ND_POS = 2 }

	/// <summary>Horizontal alignment of the symbol in a fixed barcode width.</summary>
	public enum AlignmentHori { Left = 0, Center = 1, Right = 2 }

	/// <summary>What a failed render gives.</summary>
	public enum ExceptionMode { ShowErrorImage = 0, ShowNothing = 1 }

	/// <summary>Start and stop characters of Codabar.</summary>
	public enum CodabarStartStopChar { A = 0, B = 1, C = 2, D = 3 }

	/// <summary>Data Matrix encodation modes.</summary>
	public enum DataMatrixDataMode { Auto = 0, ASCII = 1, C40 = 2, TEXT = 3, X12 = 4, EDIFACT = 5, Base256 = 6, Customer = 7 }

	/// <summary>Data Matrix symbol sizes, rows by columns.</summary>
	public enum DataMatrixFormatMode
	{
		Format_10X10 = 0, Format_12X12, Format_14X14, Format_16X16, Format_18X18, Format_20X20,
		Format_22X22, Format_24X24, Format_26X26, Format_32X32, Format_36X36, Format_40X40,
		Format_44X44, Format_48X48, Format_52X52, Format_64X64, Format_72X72, Format_80X80,
		Format_88X88, Format_96X96, Format_104X104, Format_120X120, Format_132X132, Format_144X144,
		Format_8X18, Format_8X32, Format_12X26, Format_12X36, Format_16X36, Format_16X48
	}

	/// <summary>PDF417 and MicroPDF417 compaction modes.</summary>
	public enum PDF417DataMode { Auto = 0, Text = 1, Numeric = 2, Byte = 3, Customer = 4 }

	/// <summary>PDF417 error correction levels.</summary>
	public enum PDF417ECL { Level_0 = 0, Level_1, Level_2, Level_3, Level_4, Level_5, Level_6, Level_7, Level_8 }

	/// <summary>MicroPDF417 sizes, columns by rows.</summary>
	public enum MicroPDF417Version
	{
		Version_1X11 = 0, Version_1X14, Version_1X17, Version_1X20, Version_1X24, Version_1X28,
		Version_2X08, Version_2X11, Version_2X14, Version_2X17, Version_2X20, Version_2X23, Version_2X26,
		Version_3X06, Version_3X08, Version_3X10, Version_3X12, Version_3X15, Version_3X20, Version_3X26,
		Version_3X32, Version_3X38, Version_3X44,
		Version_4X04, Version_4X06, Version_4X08, Version_4X10, Version_4X12, Version_4X15, Version_4X20,
		Version_4X26, Version_4X32, Version_4X38, Version_4X44
	}

	/// <summary>QR Code encodation modes.</summary>
	public enum QRCodeDataMode { Auto = 0, Numeric = 1, AlphaNumeric = 2, Byte = 3, Kanji = 4, Customer = 5 }

	/// <summary>QR Code error correction levels.</summary>
	public enum QRCodeECL { L = 0, M = 1, Q = 2, H = 3 }

	/// <summary>QR Code versions.</summary>
	public enum QRCodeVersion
	{
		V1 = 1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20,
		V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40
	}

	/// <summary>Micro QR Code versions with their error correction levels.</summary>
	public enum MicroQRCodeVersion { M1 = 0, M2_L = 1, M2_M = 2, M3_L = 3, M3_M = 4, M4_L = 5, M4_M = 6, M4_Q = 7 }
}
