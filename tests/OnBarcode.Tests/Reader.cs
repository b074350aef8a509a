using System.Drawing;
using ZXing;
using ZXing.Common;
using Xunit;

// GDI+ objects such as the symbol classes' default fonts are not safe to share between threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
