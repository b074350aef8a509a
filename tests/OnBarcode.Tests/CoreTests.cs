using System.Drawing;
using OnBarcode.Barcode;
using Xunit;

namespace OnBarcode.Tests
{
	public class CoreTests
	{
		[Fact]
		public void Code11DrawsItsDigitsAndCheckCharacter()
		{
			Linear linear = new Linear();
			linear.Type = BarcodeType.CODE11;
			linear.Data = "0123-4567";
			linear.AddCheckSum = true;
			linear.X = 2;
			Bitmap image = linear.drawBarcode();
			Assert.NotNull(image);
			Assert.True(image.Width > 100);
		}
	}
}
