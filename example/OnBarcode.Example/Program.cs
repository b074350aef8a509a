/*
 * Either shows barcode controls in a window or writes seven sample barcodes as PNG files,
 * depending on the single command-line argument. Main checks for --window before anything else, so
 * a folder literally named that cannot be used; any other single argument is taken as the output
 * folder. Each sample gets its type where needed, its data and X before drawBarcode writes its
 * file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OnBarcode.Barcode;
using OnBarcode.Barcode.WinForms;

namespace OnBarcode.Example
{
	/// <summary>
	/// Renders one barcode of each public class to PNG files in a folder, or, with --window,
	/// shows the WinForms controls in a window.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// WinForms needs a single-threaded apartment on the thread that calls Application.Run.
		/// </summary>
		[STAThread]
		private static int Main(string[] args)
		{
			if (args.Length == 1 && args[0] == "--window")
			{
				Application.Run(createWindow());
				return 0;
			}
			// Zero arguments or two or more end here with exit code 2, and no folder is created.
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: OnBarcode.Example.exe OUTPUT-FOLDER | --window");
				return 2;
			}
			string folder = args[0];
			// CreateDirectory also creates missing parent folders and does nothing if the folder
			// already exists, so reruns overwrite the same file names.
			Directory.CreateDirectory(folder);

			Linear code11 = new Linear();
			code11.Type = BarcodeType.CODE11;
			code11.Data = "0123-4567";
			code11.X = 2;
			code11.drawBarcode(Path.Combine(folder, "code11.png"));

			Linear ean13 = new Linear();
			ean13.Type = BarcodeType.EAN13;
			ean13.Data = "400638133393";
			ean13.X = 2;
			ean13.drawBarcode(Path.Combine(folder, "ean13.png"));

			QRCode qr = new QRCode();
			qr.Data = "https://example.com/qr";
			qr.X = 4;
			qr.drawBarcode(Path.Combine(folder, "qrcode.png"));

			DataMatrix dataMatrix = new DataMatrix();
			dataMatrix.Data = "Data Matrix 2024";
			dataMatrix.X = 4;
			dataMatrix.drawBarcode(Path.Combine(folder, "datamatrix.png"));

			PDF417 pdf417 = new PDF417();
			pdf417.Data = "PDF417 example text";
			pdf417.X = 2;
			pdf417.drawBarcode(Path.Combine(folder, "pdf417.png"));

			MicroPDF417 microPdf417 = new MicroPDF417();
			microPdf417.Data = "MicroPDF417";
			microPdf417.X = 2;
			microPdf417.drawBarcode(Path.Combine(folder, "micropdf417.png"));

			MicroQRCode microQr = new MicroQRCode();
			microQr.Data = "12345";
			microQr.X = 4;
			microQr.drawBarcode(Path.Combine(folder, "microqrcode.png"));

			// GetFullPath resolves a relative folder against the current directory, so the message
			// shows where the files actually went.
			Console.WriteLine("PNG files written to " + Path.GetFullPath(folder));
			return 0;
		}

		/// <summary>
		/// A window with the five WinForms controls, each with its own data.
		/// </summary>
		private static Form createWindow()
		{
			LinearWinForm linear = new LinearWinForm();
			linear.Type = BarcodeType.EAN13;
			linear.Data = "400638133393";
			linear.X = 2;

			DataMatrixWinForm dataMatrix = new DataMatrixWinForm();
			dataMatrix.Data = "Data Matrix 2024";
			dataMatrix.X = 4;

			PDF417WinForm pdf417 = new PDF417WinForm();
			pdf417.Data = "PDF417 example text";
			pdf417.X = 2;

			MicroPDF417WinForm microPdf417 = new MicroPDF417WinForm();
			microPdf417.Data = "MicroPDF417";
			microPdf417.X = 2;

			MicroQRCodeWinForm microQr = new MicroQRCodeWinForm();
			microQr.Data = "12345";
			microQr.X = 4;

			// Docked to fill the form, the panel lays the controls out in array order and wraps
			// them to new rows inside the 760 by 520 client area.
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.Controls.AddRange(new Control[] { linear, dataMatrix, pdf417, microPdf417, microQr });
			Form form = new Form();
			form.Text = "OnBarcode WinForms controls";
			form.BackColor = Color.White;
			form.ClientSize = new Size(760, 520);
			form.Controls.Add(panel);
			return form;
		}
	}
}
