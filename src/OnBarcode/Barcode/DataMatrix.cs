using System;
using Trial;
namespace OnBarcode.Barcode
{
	/// <summary>
	/// Data Matrix Barcode Component, Support ImageFormat PNG, BMP
	/// </summary>
	public class DataMatrix
	{

		public static String DefaultData = "DataMatrix";
		public static bool DefaultProcessTilde = true; 
		
		public static DataMatrixDataMode DefaultDataMode = DataMatrixDataMode.ASCII;
		public static DataMatrixFormatMode DefaultFormatMode = DataMatrixFormatMode.Format_10X10;
		public static FNC1 DefaultFNC1 = FNC1.FNC1_NONE;
		public static int DefaultApplicationIndicator = 0;
		public static bool DefaultStructureAppend = false;
		public static int DefaultSymbolCount = 0;
		public static int DefaultSymbolIndex = 0;
		public static int DefaultFileId = 0;
		public static bool DefaultAutoResize = false;
		public static AlignmentHori DefaultBarAlignment = AlignmentHori.Center;
		public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
		public static float DefaultX = 3f;
		public static float DefaultLeftMargin = 0;
		public static float DefaultRightMargin = 0;
		public static float DefaultTopMargin = 0;
		public static float DefaultBottomMargin = 0;
		public static int DefaultResolution = 72;
		public static Rotate DefaultRotate = Rotate.Rotate0;
		public static float DefaultBarcodeWidth = 0.0f;
		public static float DefaultBarcodeHeight = 0.0f;
		public static System.Drawing.Color DefaultForeColor = System.Drawing.Color.Black;
		public static System.Drawing.Color DefaultBackColor = System.Drawing.Color.White;
		public static System.Drawing.Imaging.ImageFormat DefaultImageFormat = System.Drawing.Imaging.ImageFormat.Png;
		public static ExceptionMode DefaultExceptionMode = ExceptionMode.ShowErrorImage;
		
		//Codewords data
		private String _data;
		private bool _processTilde;
		//encodation mode
		private DataMatrixDataMode _dataMode;
		
		//size of symbol
		private DataMatrixFormatMode _formatMode;
		
		//FNC mode
		private FNC1 _fnc1;
		
		//ANSI/AIM BC13-2002 application indicator
		private int _applicationIndicator;
		private bool _StructureAppend;
		//structure append
		private int _symbolCount;
		private int _symbolIndex;
		private int _symbolFileId;
		private bool _autoResize;
		private AlignmentHori _barAlignment;
		private UnitOfMeasure _uom;
		private float _x;
		private float _leftMargin;
		private float _rightMargin;
		private float _topMargin;
		private float _bottomMargin;
		private int _resolution;
		private float _barcodeWidth;
		private float _barcodeHeight;
		private System.Drawing.Color _backColor;
		private System.Drawing.Color _foreColor;
		private System.Drawing.Imaging.ImageFormat _imageFormat;

		/// <summary>exception mode, default is ShowErrorImage</summary>
		private ExceptionMode _exceptionMode;


		private TrialWatermark _barcode;
		private Rotate _rotate;
		
		/// <summary> Constructor for Data Matrix Bar Code encoder.
		/// 
		/// </summary>
		public DataMatrix()
		{
			// Every instance field starts from the public static Default* values read at
			// construction time, so changing a default affects only instances created afterwards.
			this._data = DefaultData;
			this._processTilde = DefaultProcessTilde;


			this._dataMode = DefaultDataMode;
			this._formatMode = DefaultFormatMode;
			this._fnc1 = DefaultFNC1;
			this._applicationIndicator = DefaultApplicationIndicator;
			this._StructureAppend = DefaultStructureAppend;
			this._symbolCount = DefaultSymbolCount;
			this._symbolIndex = DefaultSymbolIndex;
			this._symbolFileId = DefaultFileId;
			
			this._imageFormat = DefaultImageFormat;
			
			this._autoResize = DefaultAutoResize;
			this._barAlignment = DefaultBarAlignment;
			this._uom = DefaultUOM;
			this._x = DefaultX;
			this._leftMargin = DefaultLeftMargin;
			this._rightMargin = DefaultRightMargin;
			this._topMargin = DefaultTopMargin;
			this._bottomMargin = DefaultBottomMargin;

			this._resolution = DefaultResolution;
			this._rotate = DefaultRotate;
			
			this._barcodeWidth = DefaultBarcodeWidth;
			this._barcodeHeight = DefaultBarcodeHeight;
			
			this._foreColor = DefaultForeColor;
			this._backColor = DefaultBackColor;

			this._exceptionMode = DefaultExceptionMode;
			// A fresh renderer is built again in ApplySettings before each draw, so this one only
			// serves the size getters when nothing has been drawn yet.
			this._barcode = new TrialWatermark();
		}

		/// <summary> Set all the options to design object for rendering barcode image.
		/// 
		/// </summary>  
		internal void ApplySettings()
		{
			// A new renderer is created on every draw, so no setting from an earlier render
			// carries over; the pixel-size getters report the most recent draw.
			this._barcode = new TrialWatermark();

			// Type code 102 selects the Data Matrix symbology in the renderer and must be set
			// before the symbol-specific options.
			this._barcode.setType(Inner.IBarcode.DATAMATRIX);
			
			this._barcode.setData(_data);
			this._barcode.setProcessTilde(this._processTilde);
			
			// Enum values are passed by their underlying integers, so reordering or renumbering
			// these enums changes what the renderer receives.
			this._barcode.setDataMode((int) this._dataMode);
			this._barcode.setFormatMode((int) this._formatMode);
			this._barcode.setFnc1Mode((int) this._fnc1);
			this._barcode.setApplicationIndicator(this._applicationIndicator);
			this._barcode.setStructuredAppend(this._StructureAppend);
			this._barcode.setSymbolCount(this._symbolCount);
			this._barcode.setSymbolIndex(this._symbolIndex);
			this._barcode.setFileID(this._symbolFileId);

			this._barcode.setAutoResizing(this._autoResize);
			this._barcode.setBarAlignment((int) this._barAlignment);
			// Unit and rotation are translated through BarcodeUtils.getIntUOM and getIntRotate rather
			// than cast directly, unlike the other enums here.
			this._barcode.setUOM(BarcodeUtils.getIntUOM(this._uom));
			
			// Data Matrix modules are square, so the same X value is used for both bar width and
			// bar height.
			this._barcode.setBarWidth(this._x); // barcode's width in the specified UOM
			this._barcode.setBarHeight(this._x);
			this._barcode.setLeftMargin(this._leftMargin);
			this._barcode.setRightMargin(this._rightMargin);
			this._barcode.setTopMargin(this._topMargin);
			this._barcode.setBottomMargin(this._bottomMargin);
			this._barcode.setResolution(this._resolution);			
			this._barcode.setRotate(BarcodeUtils.getIntRotate(this._rotate));
			
			// Width and height default to 0; with AutoResize off the renderer then sizes the image
			// from X and the margins.
			this._barcode.setBarcodeWidth(this._barcodeWidth);
			this._barcode.setBarcodeHeight(this._barcodeHeight);
			
			this._barcode.setForeColor(_foreColor);
			this._barcode.setBackgroundColor(_backColor);

			// With the default ShowErrorImage mode, invalid settings produce an image carrying
			// this message at position 0 rather than an exception.
			this._barcode.setExceptionMode((int) _exceptionMode);
			this._barcode.setExceptionMessage("Invalid Barcode Settings");
			this._barcode.setExceptionPosition(0);

		}
		
		
		/// <summary> Draws Data Matrix's Barcode image using configured option.
		/// 
		/// <p>Example code:</p>
		/// <pre>
        /// DataMatrix sampleCode = new DataMatrix();
		/// sampleCode.Data="ONBARCODE";
		/// sampleCode.X=2.0F;
        /// sampleCode.DataMode = OnBarcode.Barcode.DataMatrixDataMode.TEXT;
		/// sampleCode.Rotate = OnBarcode.Barcode.Rotate.Rotate90;
		/// byte[] imageBytes=sampleCode.drawBarcodeAsBytes();
		/// return File(imageBytes,"image/png");
		/// </pre>
		/// 
		/// </summary> 
		public byte[] drawBarcodeAsBytes()
		{
			// Any failure while drawing makes this method return null instead of throwing, so
			// callers must check for null.
			try
			{
				// The stream is not disposed here; ToArray still works on a MemoryStream after
				// writing.
				System.IO.MemoryStream outStream = new System.IO.MemoryStream();
				this.drawBarcode(outStream);
				
				return outStream.ToArray();
			}
			catch
			{
				return null;
			}
		}


		/// <summary> Draws Data Matrix's Barcode image using configured option.
		/// 
		/// <p>Example code:</p>
		/// <pre>
        /// DataMatrix sampleCode = new DataMatrix();
		/// sampleCode.Data="ONBARCODE";
		/// sampleCode.X=2.0F;
        /// sampleCode.DataMode = OnBarcode.Barcode.DataMatrixDataMode.TEXT;
		/// sampleCode.Rotate = OnBarcode.Barcode.Rotate.Rotate90;
		/// Graphics graphic = new Graphics(...);
		/// sampleCode.drawBarcode(graphic);
		/// </pre>
		/// 
		/// </summary>  
		public void drawBarcode(System.Drawing.Graphics graphics)
		{
			this.ApplySettings();
			this._barcode.renderBarcode(graphics);
		}
		
		/// <summary> Draws Data Matrix's Barcode image using configured option.
		/// 
		/// <p>Example code:</p>
		/// <pre>
        /// DataMatrix sampleCode = new DataMatrix();
		/// sampleCode.Data="ONBARCODE";
		/// sampleCode.X=2.0F;
        /// sampleCode.DataMode = OnBarcode.Barcode.DataMatrixDataMode.TEXT;
		/// sampleCode.Rotate = OnBarcode.Barcode.Rotate.Rotate90;
		/// Bitmap bitmap=sampleCode.drawBarcode();
		/// </pre>
		/// </summary> 
		public System.Drawing.Bitmap drawBarcode()
		{
			this.ApplySettings();
			return this._barcode.renderBarcode();
		}
		
		
		/// <summary> Draws Data Matrix's Barcode image and save it into specified file.
		/// 
		/// <p>Example code:</p>
		/// <pre>
        /// DataMatrix sampleCode = new DataMatrix();
		/// sampleCode.Data="ONBARCODE";
		/// sampleCode.X=2.0F;
        /// sampleCode.DataMode = OnBarcode.Barcode.DataMatrixDataMode.TEXT;
		/// sampleCode.Rotate = OnBarcode.Barcode.Rotate.Rotate90;
		/// sampleCode.drawBarcode(yourRootPath+"\\MyCodeImage.png"};
		/// </pre>
		/// 
		/// </summary> 
		public void drawBarcode(System.String filename)
		{
			// FileMode.Create truncates an existing file of the same name. The file is closed
			// even when drawing throws.
			using (System.IO.FileStream fs = System.IO.File.Open(filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
			{
				this.drawBarcode(fs);
			}
		}
		
		
		/// <summary> Draws Data Matrix's Barcode image and save it into a Stream.
		/// 
		/// <p>Example code:</p>
		/// <pre>
		/// DataMatrix sampleCode = new DataMatrix();
		/// sampleCode.Data="ONBARCODE";
		/// sampleCode.X=2.0F;
        /// sampleCode.DataMode = OnBarcode.Barcode.DataMatrixDataMode.TEXT;
		/// sampleCode.Rotate = OnBarcode.Barcode.Rotate.Rotate90;
		/// System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		/// sampleCode.drawBarcode(memoryStream));
		/// </pre>
		///  
		/// </summary>   
		public void drawBarcode(System.IO.Stream fileStream)
		{
			this.ApplySettings();
			// The stream is written in the current ImageFormat, PNG by default, and is left open
			// for the caller.
			this._barcode.renderBarcode(fileStream, this._imageFormat);
		}

		/// <summary>data to be encoded</summary>
		public String Data
		{
			get
			{
				return this._data;
			}
			set
			{
				this._data = value;
			}	
		}

		/// <summary>Specify whether the TILDE symbol in source text</summary>
		public bool ProcessTilde
		{
			get
			{
				return this._processTilde;
			}
			set
			{
				this._processTilde = value;
			}
		}

		/// <summary>Encodation Mode</summary>
		public DataMatrixDataMode DataMode
		{
			get
			{
				return this._dataMode;
			}
			set
			{
				this._dataMode = value;
			}
		}
		
		/// <summary>Symble Size</summary>
		public DataMatrixFormatMode FormatMode
		{
			get
			{
				return this._formatMode;
			}
			set
			{
				this._formatMode = value;
			}
		}
		
		/// <summary>FNC1 Mode</summary>
		public FNC1 FNC1
		{
			get
			{
				return this._fnc1;
			}
			set
			{
				this._fnc1 = value;
			}
		}
		
		/// <summary>ANSI/AIM BC13-2002 application indicator</summary>
		public int ApplicationIndicator
		{
			get
			{
				return this._applicationIndicator;
			}
			set
			{
				this._applicationIndicator = value;
			}
		}
		
		/// <summary>Structure Append</summary>
		public bool StructuredAppend
		{
			get
			{
				return this._StructureAppend;
			}
			set
			{
				this._StructureAppend = value;
			}
		}
		
		/// <summary>Structure Append</summary>
		public int SymbolCount
		{
			get
			{
				return this._symbolCount;
			}
			set
			{
				this._symbolCount = value;
			}
		}
		
		/// <summary>Structure Append</summary>
		public int SymbolIndex
		{
			get
			{
				return this._symbolIndex;
			}
			set
			{
				this._symbolIndex = value;
			}
		}
		
		/// <summary>Structure Append</summary>
		public int FileId
		{
			get
			{
				return this._symbolFileId;
			}
			set
			{
				this._symbolFileId = value;
			}
		}

		/// <summary>Enable or disable the auto-resizing according to the length of barcode</summary>
		public bool AutoResize
		{
			get
			{
				return this._autoResize;
			}
			set
			{
				this._autoResize = value;
			}
		}

		/// <summary>bar alignment (horizontal)</summary>
		public AlignmentHori BarAlignment
		{
			get
			{
				return this._barAlignment;
			}
			set
			{
				this._barAlignment = value;
			}
		}

		/// <summary>unit of measure</summary>
		public UnitOfMeasure UOM
		{
			get
			{
				return this._uom;
			}
			set
			{
				// Changing the unit rescales X, the margins and the barcode size into the new unit
				// using the current Resolution, so the printed size stays the same; set Resolution
				// before UOM for the conversion to use it.
				if (this._uom != value)
				{
					ConvertUnitOfMeasure(this._uom, value);
				}
				// The unit is stored only after conversion, because ConvertUnitOfMeasure needs
				// both the old and the new unit.
				this._uom = value;
			}
		}

		/// <summary>the width of each minimum module</summary>
		public float X
		{
			get
			{
				return this._x;
			}
			set
			{
				this._x = value;
			}
		}
		
		
		/// <summary>left margin</summary>
		public float LeftMargin
		{
			get
			{
				return this._leftMargin;
			}
			set
			{
				this._leftMargin = value;
			}
		}
		
		/// <summary>right margin</summary>
		public float RightMargin
		{
			get
			{
				return this._rightMargin;
			}
			set
			{
				this._rightMargin = value;
			}
		}
		
		/// <summary>top margin</summary>
		public float TopMargin
		{
			get
			{
				return this._topMargin;
			}
			set
			{
				this._topMargin = value;
			}
		}
		
		/// <summary>bottom margin</summary>
		public float BottomMargin
		{
			get
			{
				return this._bottomMargin;
			}
			set
			{
				this._bottomMargin = value;
			}
		}
		
		/// <summary>expected image resolution</summary>
		public int Resolution
		{
			get
			{
				return this._resolution;
			}
			set
			{
				this._resolution = value;
			}
		}
		
		/// <summary>rotation </summary>
		public Rotate Rotate
		{
			get
			{
				return this._rotate;
			}
			set
			{
				this._rotate = value;
			}
		}

		/// <summary>the width for whole barcode</summary>
		public float BarcodeWidth
		{
			get
			{
				return this._barcodeWidth;
			}
			set
			{
				this._barcodeWidth = value;
			}
		}
		
		/// <summary>the height for whole barcode</summary>
		public float BarcodeHeight
		{
			get
			{
				return this._barcodeHeight;
			}
			set
			{
				this._barcodeHeight = value;
			}
		}
		
		/// <summary>background color</summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				return this._backColor;
			}
			set
			{
				this._backColor = value;
			}
		}
		
		/// <summary>code color</summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return this._foreColor;
			}
			set
			{
				this._foreColor = value;
			}
		}
		
		/// <summary>image format, default is PNG</summary>
		public System.Drawing.Imaging.ImageFormat ImageFormat
		{
			get
			{
				return this._imageFormat;
			}
			set
			{
				this._imageFormat = value;
			}
		}

		/// <summary>exception mode, default is ShowErrorImage</summary>
		public ExceptionMode ExceptionMode
		{
			get
			{
				return this._exceptionMode;
			}
			set
			{
				this._exceptionMode = value;
			}
		}

		/// <summary> Gets width of rendered barcode image</summary>
		public int getGeneratedImageWidthInPixel()
		{
			// Reflects the last draw call; before any draw it reads from the renderer made in the
			// constructor, which has no settings applied.
			return this._barcode.getGeneratedBarcodeImageWidthInPixel();
		}
		
		/// <summary> Gets height of rendered barcode image</summary>
		public int getGeneratedImageHeightInPixel()
		{
			return this._barcode.getGeneratedBarcodeImageHeightInPixel();
		}
		
		/// <summary>Change UOM</summary>
		private void ConvertUnitOfMeasure(UnitOfMeasure src, UnitOfMeasure dest)
		{
			// X is converted with the last flag false and all other sizes with true, so the module
			// width follows a different rounding or size rule from the margins and overall
			// dimensions.
			this._x = BarcodeUtils.getSize(src, dest, this._x, this._resolution, false);
			this._leftMargin = BarcodeUtils.getSize(src, dest, this._leftMargin, this._resolution, true);
			this._rightMargin = BarcodeUtils.getSize(src, dest, this._rightMargin, this._resolution, true);
			this._topMargin = BarcodeUtils.getSize(src, dest, this._topMargin, this._resolution, true);
			this._bottomMargin = BarcodeUtils.getSize(src, dest, this._bottomMargin, this._resolution, true);
			this._barcodeWidth = BarcodeUtils.getSize(src, dest, this._barcodeWidth, this._resolution, true);
			this._barcodeHeight = BarcodeUtils.getSize(src, dest, this._barcodeHeight, this._resolution, true);
		}
	}
}
