using System.Drawing;
using OnBarcode.Barcode;
using Xunit;
using ZXing;

namespace OnBarcode.Tests
{
	/// <summary>
	/// MSI and its check digit variants through Linear, read back with ZXing.Net.
	/// </summary>
	public class MsiTests
	{
		[Theory]
		[InlineData(BarcodeType.MSI, "80523", false, "80523")]
		[InlineData(BarcodeType.MSI, "80523", true, "805234")]
		[InlineData(BarcodeType.MSI10, "80523", false, "805234")]
		[InlineData(BarcodeType.MSI11, "80523", false, "805238")]
		[InlineData(BarcodeType.MSI11, "300", false, "30010")]
		[InlineData(BarcodeType.MSI1010, "80523", false, "8052342")]
		[InlineData(BarcodeType.MSI1110, "80523", false, "8052383")]
		public void MsiReadsBackWithItsCheckDigits(BarcodeType type, string data, bool addCheckSum, string expected)
		{
			Linear linear = new Linear();
			linear.Type = type;
			linear.Data = data;
			linear.AddCheckSum = addCheckSum;
			linear.X = 2;
			Bitmap image = linear.drawBarcode();

			Result result = Reader.Read(image, BarcodeFormat.MSI);
			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}
	}
}
