using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using OnBarcode.Barcode;
using Xunit;

namespace OnBarcode.Tests
{
	public class MicroQRCodeTests
	{
		private static Bitmap Draw(string data, QRCodeDataMode mode, MicroQRCodeVersion version)
		{
			MicroQRCode micro = new MicroQRCode();
			micro.Data = data;
			micro.DataMode = mode;
			micro.Version = version;
			return micro.drawBarcode();
		}

		[Fact]
		public void DrawsMicroQRCodeThatReadsBack()
		{
			MicroQRCode micro = new MicroQRCode();
			micro.Data = "Micro QR 2";
			string report = ZXingCpp.Read(micro.drawBarcode(), "MicroQRCode");
			Assert.Equal("Micro QR 2", ZXingCpp.Field(report, "Text"));
		}

		[Theory]
		[InlineData(MicroQRCodeVersion.M1, QRCodeDataMode.Numeric, "12345", 11, "")]
		[InlineData(MicroQRCodeVersion.M2_L, QRCodeDataMode.AlphaNumeric, "AB-12", 13, "L")]
		[InlineData(MicroQRCodeVersion.M2_M, QRCodeDataMode.Auto, "12345678", 13, "M")]
		[InlineData(MicroQRCodeVersion.M3_L, QRCodeDataMode.Byte, "micro", 15, "L")]
		[InlineData(MicroQRCodeVersion.M3_M, QRCodeDataMode.Kanji, "漢字点", 15, "M")]
		[InlineData(MicroQRCodeVersion.M4_L, QRCodeDataMode.Auto, "Mixed 漢字 12", 17, "L")]
		[InlineData(MicroQRCodeVersion.M4_M, QRCodeDataMode.AlphaNumeric, "MICRO QR CODE", 17, "M")]
		[InlineData(MicroQRCodeVersion.M4_Q, QRCodeDataMode.Numeric, "012345678901234567890", 17, "Q")]
		public void VersionsLevelsAndModesReadBack(MicroQRCodeVersion version, QRCodeDataMode mode, string data, int modules, string level)
		{
			Bitmap image = Draw(data, mode, version);
			string report = ZXingCpp.Read(image, "MicroQRCode");
			Assert.Equal(data, ZXingCpp.Field(report, "Text"));
			// At two pixels a module with a two-module quiet zone each side, M1's 11 modules give
			// (11 + 4) * 2 = 30 pixels.
			Assert.Equal((modules + 4) * 2, image.Width);
			// M1 rows pass an empty level and skip this comparison.
			if (level != "")
			{
				Assert.Equal(level, ZXingCpp.Field(report, "EC Level"));
			}
		}

		[Theory]
		[InlineData(MicroQRCodeVersion.M1, "MicroQRCode", 17, "L")]
		[InlineData(MicroQRCodeVersion.M2_M, "HELLO MICRO", 15, "M")]
		public void DataTooLargeGrowsAtTheSameLevel(MicroQRCodeVersion version, string data, int modules, string level)
		{
			// M1 data grows to M4 at level L, and M2_M data grows to M3 still at M.
			Bitmap image = Draw(data, QRCodeDataMode.Auto, version);
			string report = ZXingCpp.Read(image, "MicroQRCode");
			Assert.Equal(data, ZXingCpp.Field(report, "Text"));
			Assert.Equal((modules + 4) * 2, image.Width);
			Assert.Equal(level, ZXingCpp.Field(report, "EC Level"));
		}

		[Theory]
		[InlineData(QRCodeDataMode.Byte, "more bytes than M4-Q holds")]
		[InlineData(QRCodeDataMode.Numeric, "12A4")]
		public void DataThatNoVersionHoldsGivesTheErrorImage(QRCodeDataMode mode, string data)
		{
			Bitmap image = Draw(data, mode, MicroQRCodeVersion.M4_Q);
			Assert.NotNull(image);
			Assert.Null(ZXingCpp.Field(ZXingCpp.Read(image, "MicroQRCode"), "Text"));
		}
	}

	/// <summary>
	/// Reads images with zxing-cpp's command line reader, ZXingReader (Debian package
	/// zxing-cpp-tools), for the symbols that ZXing.Net does not read.
	/// </summary>
	internal static class ZXingCpp
	{
		public static string Read(Bitmap image, string format)
		{
			// A fresh name per call keeps concurrent reads apart. The finally block deletes the
			// file even when the reader fails.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			image.Save(file, ImageFormat.Png);
			try
			{
				ProcessStartInfo start = new ProcessStartInfo("ZXingReader", "-format " + format + " " + file);
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				// UTF-8 decoding keeps Kanji text intact for comparison.
				start.StandardOutputEncoding = Encoding.UTF8;
				using (Process reader = Process.Start(start))
				{
					// All output is read before WaitForExit so the reader process cannot block on
					// a full output pipe.
					string report = reader.StandardOutput.ReadToEnd();
					reader.WaitForExit();
					return report;
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// The value of a field of the report ("Text" without its quotes), or null.
		/// </summary>
		public static string Field(string report, string name)
		{
			foreach (string line in report.Split('\n'))
			{
				if (line.StartsWith(name + ":"))
				{
					string value = line.Substring(name.Length + 1).Trim();
					// Substring(1, Length - 2) drops the quotes around Text; Trim has already
					// removed any trailing '\r'.
					return name == "Text" ? value.Substring(1, value.Length - 2) : value;
				}
			}
			// Returns null when the report has no such line, as when nothing was decoded.
			return null;
		}
	}
}
