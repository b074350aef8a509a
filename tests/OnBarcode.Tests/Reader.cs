using System.Drawing;
using ZXing;
using ZXing.Common;

namespace OnBarcode.Tests
{
	/// <summary>
	/// Reads rendered images back with ZXing.Net.
	/// </summary>
	internal static class Reader
	{
		public static Result Read(Bitmap image, BarcodeFormat format)
		{
			BarcodeReader reader = new BarcodeReader();
			reader.Options = new DecodingOptions { TryHarder = true, PossibleFormats = new[] { format } };
			return reader.Decode(image);
		}
	}
}
