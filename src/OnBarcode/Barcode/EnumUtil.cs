/*
 * Turns text settings into the enum values the barcode classes use. Every method is static, keeps
 * no state, and never throws: bad input returns a fallback instead. Numeric parsers run
 * Int32.Parse, check the number against a fixed range and cast it to the enum. Any failure, or a
 * value outside that range, returns the caller's default. The unit, rotation, FNC1 and Codabar
 * parsers compare against fixed strings instead. parseBarcodeType takes no default and falls back
 * to CODE128.
 */
using System;
namespace OnBarcode.Barcode
{
	/// <summary> Utility of class for parsing String to Enum</summary>
	public class EnumUtil
	{
		/// <summary> Parse String to <c>BarcodeType</c> </summary>    
		public static BarcodeType parseBarcodeType(String strType)
		{
			// Int32.Parse throws on null, non-numeric or overflowing text such as "abc" or
			// "99999999999". The catch turns each of these failures into CODE128.
			try
			{
				int typeCode = Int32.Parse(strType);
				
				// Accepted codes run from 0 to 47 inclusive, so "48" or "-1" parse but still fall
				// back to CODE128.
				if (typeCode < 0 || typeCode > 47)
				{
					return BarcodeType.CODE128;
				}
				else
				{
					// The number is cast straight to the enum, so it is read as the underlying
					// value of BarcodeType.
					return (BarcodeType) typeCode;
				}
			}
			catch (System.Exception)
			{
				return BarcodeType.CODE128;
			}
		}
		
		/// <summary> Parse String to <c>UnitOfMeasure</c> </summary>    
		public static UnitOfMeasure parseUnitOfMeasure(String strUOM, UnitOfMeasure defaultUOM)
		{
			// Only null is handled here. An empty string matches none of the tests below and
			// returns defaultUOM.
			if (strUOM == null)
			{
				return defaultUOM;
			}
			
			// Names match case-insensitively through ToUpper, so "cm" gives CM. Digit codes must
			// match exactly, so " 1" with a leading space returns the default.
			if (strUOM.ToUpper().Equals("PIXEL") || strUOM.Equals("0"))
			{
				return UnitOfMeasure.PIXEL;
			}
			else if (strUOM.ToUpper().Equals("CM") || strUOM.Equals("1"))
			{
				return UnitOfMeasure.CM;
			}
			else if (strUOM.ToUpper().Equals("INCH") || strUOM.Equals("2"))
			{
				return UnitOfMeasure.INCH;
			}
			else
			{
				return defaultUOM;
			}
		}
		
		/// <summary> Parse String to <c>Rotate</c> </summary>    
		public static Rotate parseRotate(String strRotate, Rotate defaultRotate)
		{
			if (strRotate == null)
			{
				return defaultRotate;
			}
			
			// Rotation is given as a count of quarter turns, not degrees. "1" gives Rotate90,
			// while "90" matches nothing and returns defaultRotate.
			if (strRotate.Equals("0"))
			{
				return Rotate.Rotate0;
			}
			else if (strRotate.Equals("1"))
			{
				return Rotate.Rotate90;
			}
			else if (strRotate.Equals("2"))
			{
				return Rotate.Rotate180;
			}
			else if (strRotate.Equals("3"))
			{
				return Rotate.Rotate270;
			}
			else
			{
				return defaultRotate;
			}
		}
		
		/// <summary> Parse String to <c>FNC1</c> </summary>    
		public static FNC1 parseFNC1(String strFNC1, FNC1 defaultFNC1)
		{
			if (strFNC1 == null)
			{
				return defaultFNC1;
			}
			
			// Only the exact strings "0", "1" and "2" are recognised, so a name such as
			// "FNC1_NONE" returns defaultFNC1.
			if (strFNC1.Equals("0"))
			{
				return FNC1.FNC1_NONE;
			}
			else if (strFNC1.Equals("1"))
			{
				return FNC1.FNC1_1ST_POS;
			}
			else if (strFNC1.Equals("2"))
			{
				return FNC1.FNC1_2ND_POS;
			}
			else
			{
				return defaultFNC1;
			}
		}
		
		/// <summary> Parse String to <c>CodabarStartStopChar</c> </summary>    
		public static CodabarStartStopChar parseCodabarStartStop(String text, CodabarStartStopChar defaultValue)
		{
			if (text == null)
			{
				return defaultValue;
			}
			else
			{
				// Letters compare case-insensitively, so "a" gives A. Longer text such as "AB"
				// returns defaultValue.
				if (text.ToUpper().Equals("A"))
				{
					return CodabarStartStopChar.A;
				}
				else if (text.ToUpper().Equals("B"))
				{
					return CodabarStartStopChar.B;
				}
				else if (text.ToUpper().Equals("C"))
				{
					return CodabarStartStopChar.C;
				}
				else if (text.ToUpper().Equals("D"))
				{
					return CodabarStartStopChar.D;
				}
				else
				{
					return defaultValue;
				}
			}
		}
		
		/// <summary> Parse String to <c>DataMatrixDataMode</c> </summary>    
		public static DataMatrixDataMode parseDataMatrixDataMode(String strValue, DataMatrixDataMode defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				// Int32.Parse accepts surrounding whitespace and a sign, unlike the exact-string
				// parsers above, so " 3" is read as 3.
				int dataMode = Int32.Parse(strValue);
				// Valid modes run from 0 to 7. "8" parses but returns defaultValue instead of
				// being cast.
				if (dataMode < 0 || dataMode > 7)
				{
					return defaultValue;
				}
				
				return (DataMatrixDataMode) dataMode;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		/// <summary> Parse String to <c>DataMatrixFormatMode</c> </summary>    
		public static DataMatrixFormatMode parseDataMatrixFormatMode(String strValue, DataMatrixFormatMode defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int formatMode = Int32.Parse(strValue);
				// Thirty format modes are accepted, numbered 0 to 29. "30" returns defaultValue.
				if (formatMode < 0 || formatMode > 29)
				{
					return defaultValue;
				}
				
				return (DataMatrixFormatMode) formatMode;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		
		/// <summary> Parse String to <c>PDF417DataMode</c> </summary>    
		public static PDF417DataMode parsePDF417DataMode(String strValue, PDF417DataMode defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int dataMode = Int32.Parse(strValue);
				// Five data modes are accepted, 0 to 4.
				if (dataMode < 0 || dataMode > 4)
				{
					return defaultValue;
				}
				
				return (PDF417DataMode) dataMode;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		/// <summary> Parse String to <c>PDF417ECL</c> </summary>    
		public static PDF417ECL parsePDF417ECL(String strValue, PDF417ECL defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int ecl = Int32.Parse(strValue);
				// Error-correction levels 0 to 8 are accepted, nine in all.
				if (ecl < 0 || ecl > 8)
				{
					return defaultValue;
				}
				
				return (PDF417ECL) ecl;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		/// <summary> Parse String to <c>MicroPDF417Version</c> </summary>    
		public static MicroPDF417Version parseMicroPDF417Version(String strValue, MicroPDF417Version defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int version = Int32.Parse(strValue);
				// Versions 0 to 33 are accepted. Anything outside that range, or text that is not
				// a number, returns defaultValue.
				if (version < 0 || version > 33)
				{
					return defaultValue;
				}
				
				return (MicroPDF417Version) version;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		
		/// <summary> Parse String to <c>QRCodeDataMode</c> </summary>    
		public static QRCodeDataMode parseQRCodeDataMode(String strValue, QRCodeDataMode defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int dataMode = Int32.Parse(strValue);
				// Six data modes are accepted, 0 to 5.
				if (dataMode < 0 || dataMode > 5)
				{
					return defaultValue;
				}
				
				return (QRCodeDataMode) dataMode;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		/// <summary> Parse String to <c>QRCodeECL</c> </summary>    
		public static QRCodeECL parseQRCodeECL(String strValue, QRCodeECL defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int ecl = Int32.Parse(strValue);
				
				// Four levels are accepted, 0 to 3.
				if (ecl < 0 || ecl > 3)
				{
					return defaultValue;
				}
				
				return (QRCodeECL) ecl;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		/// <summary> Parse String to <c>QRCodeVersion</c> </summary>    
		public static QRCodeVersion parseQRCodeVersion(String strValue, QRCodeVersion defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int version = Int32.Parse(strValue);
				
				// This range starts at 1, not 0 as in the other parsers, so "0" and "41" both
				// return defaultValue.
				if (version < 1 || version > 40)
				{
					return defaultValue;
				}
				
				return (QRCodeVersion) version;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
		
		/// <summary> Parse String to <c>MicroQRCodeVersion</c> </summary>    
		public static MicroQRCodeVersion parseMicroQRCodeVersion(String strValue, MicroQRCodeVersion defaultValue)
		{
			if (strValue == null)
			{
				return defaultValue;
			}
			
			try
			{
				int version = Int32.Parse(strValue);
				
				// Versions 0 to 7 are accepted.
				if (version < 0 || version > 7)
				{
					return defaultValue;
				}
				
				return (MicroQRCodeVersion) version;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
	}
}
