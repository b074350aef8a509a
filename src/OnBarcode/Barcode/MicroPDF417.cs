/*
 * Configures and renders a MicroPDF417 barcode by keeping every setting in plain fields and
 * copying them onto a fresh TrialWatermark renderer each time a draw method runs. Property setters
 * only store values, except UOM, which rescales the length fields into the new unit. Nothing
 * reaches the renderer until a draw method calls ApplySettings. The draw overloads differ only in
 * output: a Graphics surface, a returned Bitmap, a stream, a file, or a byte array built on the
 * stream overload. Constructor values come from the public static Default fields, so changing
 * those affects only instances created afterward.
 */
using System;
using System.IO;
using OnBarcode.Barcode;
using System.Drawing.Imaging;
using System.Drawing;
using Trial;

namespace OnBarcode.Barcode
{
	public class MicroPDF417
	{
		private string data;
		private bool processTilde;
		private PDF417DataMode dataMode;
		private MicroPDF417Version version;
		private bool macro;
		private int macroSegmentIndex;
		private int macroSegmentCount;
		private int macroFileIndex;
		private ImageFormat imageFormat;
		private bool autoResize;
		private AlignmentHori barAlignment;
		private UnitOfMeasure uom;
		private float x;
		private float xToYRatio;
		private float leftMargin;
		private float rightMargin;
		private float topMargin;
		private float bottomMargin;
		private int resolution;
		private Rotate rotate;
		private float barcodeWidth;
		private float barcodeHeight;
		private Color backColor;
		private Color foreColor;
		private ExceptionMode exceptionMode;
		/// <summary>
		/// Renderer the settings are copied into. ApplySettings replaces it on every call, so after
		/// a draw it holds that draw's configuration and generated size.
		/// </summary>
		private TrialWatermark barcodeInstance;

		/// <summary>
		/// Copies each public static default into its field when the object is built, so later
		/// edits to the defaults do not reach instances that already exist.
		/// </summary>
		public MicroPDF417()
		{
			this.data = DefaultData;
			this.processTilde = DefaultProcessTilde;
			this.dataMode = DefaultDataMode;
			this.version = DefaultVersion;
			this.macro = DefaultMacro;
			this.macroSegmentIndex = DefaultMacroSegmentIndex;
			this.macroSegmentCount = DefaultMacroSegmentCount;
			this.macroFileIndex = DefaultMacroFileIndex;
			this.imageFormat = DefaultImageFormat;
			this.autoResize = DefaultAutoResize;
			this.barAlignment = DefaultBarAlignment;
			this.uom = DefaultUOM;
			this.x = DefaultX;
			this.xToYRatio = DefaultXtoYRatio;
			this.leftMargin = DefaultLeftMargin;
			this.rightMargin = DefaultRightMargin;
			this.topMargin = DefaultTopMargin;
			this.bottomMargin = DefaultBottomMargin;
			this.resolution = DefaultResolution;
			this.rotate = DefaultRotate;
			this.barcodeWidth = DefaultBarcodeWidth;
			this.barcodeHeight = DefaultBarcodeHeight;
			this.foreColor = DefaultForeColor;
			this.backColor = DefaultBackColor;
			this.exceptionMode = DefaultExceptionMode;
			this.barcodeInstance = new TrialWatermark();
		}

		/// <summary>
		/// Builds a new renderer and pushes every field into it, so no state from an earlier draw
		/// carries over. Enums are passed as their integer values, while UOM and Rotate go through
		/// BarcodeUtils conversions.
		/// </summary>
		internal void ApplySettings()
		{
			this.barcodeInstance = new TrialWatermark();
			this.barcodeInstance.setType(104);
			this.barcodeInstance.setData(this.data);
			this.barcodeInstance.setProcessTilde(this.processTilde);
			// PDF417
			this.barcodeInstance.setDataMode((int) this.dataMode);
			this.barcodeInstance.setVersion((int) this.version);
			this.barcodeInstance.setMacro(this.macro);
			this.barcodeInstance.setMacroSegmentIndex(this.macroSegmentIndex);
			this.barcodeInstance.setMacroSegmentCount(this.macroSegmentCount);
			this.barcodeInstance.setMacroFileIndex(this.macroFileIndex);
			this.barcodeInstance.setAutoResizing(this.autoResize);
			this.barcodeInstance.setBarAlignment((int) this.barAlignment);
			this.barcodeInstance.setUOM(BarcodeUtils.getIntUOM(this.uom));
			this.barcodeInstance.setBarWidth(this.x);
			// Bar height is derived from module width and ratio: with the defaults X = 2 and
			// XtoYRatio = 0.3333333 it is 2 / 0.3333333, about 6 units. A ratio of 0 is a float
			// division by zero, which yields infinity rather than throwing.
			this.barcodeInstance.setBarHeight(this.x / this.xToYRatio);
			this.barcodeInstance.setLeftMargin(this.leftMargin);
			this.barcodeInstance.setRightMargin(this.rightMargin);
			this.barcodeInstance.setTopMargin(this.topMargin);
			this.barcodeInstance.setBottomMargin(this.bottomMargin);
			this.barcodeInstance.setResolution(this.resolution);
			this.barcodeInstance.setRotate(BarcodeUtils.getIntRotate(this.rotate));
			this.barcodeInstance.setBarcodeWidth(this.barcodeWidth);
			this.barcodeInstance.setBarcodeHeight(this.barcodeHeight);
			this.barcodeInstance.setForeColor(this.foreColor);
			this.barcodeInstance.setBackgroundColor(this.backColor);
			this.barcodeInstance.setExceptionMode((int) this.exceptionMode);
			// Exception area
			this.barcodeInstance.setExceptionMessage("Invalid Barcode Settings");
			this.barcodeInstance.setExceptionPosition(0);
		}

		/// <summary>
		/// Draw this barcode as a byte array
		/// </summary>
		/// <returns>a byte array</returns>
		public byte[] drawBarcodeAsBytes()
		{
			// Any exception thrown while drawing, including one from the renderer, is swallowed
			// and reaches the caller only as a null return.
			try
			{
				MemoryStream ms = new MemoryStream();
				this.drawBarcode(ms);
				// ToArray copies everything written to the stream, whatever the stream's current
				// position is.
				return ms.ToArray();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Draw this barcode in an existing graphics control 
		/// </summary>
		/// <param name="graphics">the graphics object to draw on</param>
		public void drawBarcode(Graphics graphics)
		{
			// Settings are applied first so the Graphics surface receives the current property
			// values rather than those of an earlier draw.
			this.ApplySettings();
			this.barcodeInstance.renderBarcode(graphics);
		}

		/// <summary>
		/// Draw this barcode and return it as a Bitmap Object
		/// </summary>
		/// <returns>a Bitmap object</returns>
		public Bitmap drawBarcode()
		{
			this.ApplySettings();
			// The returned Bitmap reflects the properties as they stand at this call, because
			// ApplySettings runs first.
			return this.barcodeInstance.renderBarcode();
		}

		/// <summary>
		/// Draw this barcode and save it as a file
		/// </summary>
		/// <param name="filename">full filename, or full pathname\file name</param>
		public void drawBarcode(string filename)
		{
			// FileMode.Create truncates an existing file, so a failed render can leave an empty or
			// partial file behind.
			// The stream is closed whether drawBarcode returns normally or throws.
			using (FileStream fileStream = System.IO.File.Open(filename, FileMode.Create, FileAccess.ReadWrite))
			{
				this.drawBarcode(fileStream);
			}
		}

		/// <summary>
		/// Draw this barcode on a output stream
		/// </summary>
		/// <param name="fileStream">an output stream</param>
		public void drawBarcode(Stream fileStream)
		{
			this.ApplySettings();
			// The encoding follows the ImageFormat property, which is Png by default. This method
			// itself does not close the stream, and the file overload closes it through its using
			// block.
			this.barcodeInstance.renderBarcode(fileStream, this.imageFormat);
		}

		public string Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public bool ProcessTilde
		{
			get
			{
				return this.processTilde;
			}
			set
			{
				this.processTilde = value;
			}
		}

		public PDF417DataMode DataMode
		{
			get
			{
				return this.dataMode;
			}
			set
			{
				this.dataMode = value;
			}
		}

		public MicroPDF417Version Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		public bool Macro
		{
			get
			{
				return this.macro;
			}
			set
			{
				this.macro = value;
			}
		}

		public int MacroSegmentIndex
		{
			get
			{
				return this.macroSegmentIndex;
			}
			set
			{
				this.macroSegmentIndex = value;
			}
		}

		public int MacroSegmentCount
		{
			get
			{
				return this.macroSegmentCount;
			}
			set
			{
				this.macroSegmentCount = value;
			}
		}

		public int MacroFileIndex
		{
			get
			{
				return this.macroFileIndex;
			}
			set
			{
				this.macroFileIndex = value;
			}
		}

		public ImageFormat ImageFormat
		{
			get
			{
				return this.imageFormat;
			}
			set
			{
				this.imageFormat = value;
			}
		}

		public bool AutoResize
		{
			get
			{
				return this.autoResize;
			}
			set
			{
				this.autoResize = value;
			}
		}

		public AlignmentHori BarAlignment
		{
			get
			{
				return this.barAlignment;
			}
			set
			{
				this.barAlignment = value;
			}
		}

		public UnitOfMeasure UOM
		{
			get
			{
				return this.uom;
			}
			set
			{
				// Converting only on a real change avoids rescaling values that are already in the
				// target unit. The conversion runs before the assignment because it needs the old
				// unit as its source.
				if (this.uom != value)
				{
					this.convertUOM(this.uom, value);
				}
				this.uom = value;
			}
		}

		/// <summary>
		/// A unit-free ratio, so UOM conversion leaves it untouched. ApplySettings divides X by it
		/// to get the bar height.
		/// </summary>
		public float XtoYRatio
		{
			get
			{
				return this.xToYRatio;
			}
			set
			{
				this.xToYRatio = value;
			}
		}

		public float X
		{
			get
			{
				return this.x;
			}
			set
			{
				this.x = value;
			}
		}

		public float LeftMargin
		{
			get
			{
				return this.leftMargin;
			}
			set
			{
				this.leftMargin = value;
			}
		}

		public float RightMargin
		{
			get
			{
				return this.rightMargin;
			}
			set
			{
				this.rightMargin = value;
			}
		}

		public float TopMargin
		{
			get
			{
				return this.topMargin;
			}
			set
			{
				this.topMargin = value;
			}
		}

		public float BottomMargin
		{
			get
			{
				return this.bottomMargin;
			}
			set
			{
				this.bottomMargin = value;
			}
		}

		/// <summary>
		/// This value is passed to every conversion in convertUOM, so the resolution in place when
		/// UOM changes is the one used.
		/// </summary>
		public int Resolution
		{
			get
			{
				return this.resolution;
			}
			set
			{
				this.resolution = value;
			}
		}

		public Rotate Rotate
		{
			get
			{
				return this.rotate;
			}
			set
			{
				this.rotate = value;
			}
		}

		public float BarcodeWidth
		{
			get
			{
				return this.barcodeWidth;
			}
			set
			{
				this.barcodeWidth = value;
			}
		}

		public float BarcodeHeight
		{
			get
			{
				return this.barcodeHeight;
			}
			set
			{
				this.barcodeHeight = value;
			}
		}

		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}

		public Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				this.foreColor = value;
			}
		}
	
		public ExceptionMode ExceptionMode
		{
			get
			{
				return this.exceptionMode;
			}
			set
			{
				this.exceptionMode = value;
			}
		}

		/// <summary>
		/// Reads from the renderer left by the last draw. Before any draw, it queries the renderer
		/// made in the constructor, which has received no settings.
		/// </summary>
		public int getGeneratedImageWidthInPixel()
		{
			return this.barcodeInstance.getGeneratedBarcodeImageWidthInPixel();
		}

		public int getGeneratedImageHeightInPixel()
		{
			return this.barcodeInstance.getGeneratedBarcodeImageHeightInPixel();
		}

		/// <summary>
		/// Rescales the length fields from one unit to the other at the current resolution. X is
		/// converted with the last argument false, and margins and overall sizes with true.
		/// XtoYRatio and resolution are left as they are.
		/// </summary>
		private void convertUOM(UnitOfMeasure fromUOM, UnitOfMeasure toUOM)
		{
			// Convert value
			this.x = BarcodeUtils.getSize(fromUOM, toUOM, this.x, this.resolution, false);
			this.leftMargin = BarcodeUtils.getSize(fromUOM, toUOM, this.leftMargin, this.resolution, true);
			this.rightMargin = BarcodeUtils.getSize(fromUOM, toUOM, this.rightMargin, this.resolution, true);
			this.topMargin = BarcodeUtils.getSize(fromUOM, toUOM, this.topMargin, this.resolution, true);
			this.bottomMargin = BarcodeUtils.getSize(fromUOM, toUOM, this.bottomMargin, this.resolution, true);

			this.barcodeWidth = BarcodeUtils.getSize(fromUOM, toUOM, this.barcodeWidth, this.resolution, true);
			this.barcodeHeight = BarcodeUtils.getSize(fromUOM, toUOM, this.barcodeHeight, this.resolution, true);
		}

		// Default values
		public static string DefaultData				= "MicroPDF417";
		public static bool DefaultProcessTilde			= true;

		// PDF417
		public static PDF417DataMode DefaultDataMode	= PDF417DataMode.Text;
		public static PDF417ECL DefaultECL				= PDF417ECL.Level_2;
		public static MicroPDF417Version DefaultVersion	= MicroPDF417Version.Version_3X08;
		public static bool DefaultMacro					= false;
		public static int DefaultMacroSegmentIndex		= 0;
		public static int DefaultMacroSegmentCount		= 0;
		public static int DefaultMacroFileIndex			= 0;

		public static ImageFormat DefaultImageFormat	= ImageFormat.Png;
		public static bool DefaultAutoResize			= false;
		public static AlignmentHori DefaultBarAlignment	= AlignmentHori.Center;

		public static UnitOfMeasure DefaultUOM			= UnitOfMeasure.PIXEL;
		public static float DefaultX					= 2f;
		/// <summary>
		/// Close to one third, which makes the default bar height about three times X.
		/// </summary>
		public static float DefaultXtoYRatio			= 0.3333333f;
		public static float DefaultLeftMargin			= 0f;
		public static float DefaultRightMargin			= 0f;
		public static float DefaultTopMargin			= 0f;
		public static float DefaultBottomMargin			= 0f;
		public static int DefaultResolution				= 72;
		public static Rotate DefaultRotate				= Rotate.Rotate0;
		public static float DefaultBarcodeWidth			= 0f;
		public static float DefaultBarcodeHeight		= 0f;
		public static Color DefaultForeColor			= Color.Black;
		public static Color DefaultBackColor			= Color.White;
		public static ExceptionMode DefaultExceptionMode= ExceptionMode.ShowErrorImage;
	}
}
