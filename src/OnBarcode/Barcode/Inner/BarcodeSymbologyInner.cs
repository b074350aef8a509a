using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.images;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.upcean;
using OnBarcode.Barcode.Inner.spec.codabar;
using OnBarcode.Barcode.Inner.spec.pdf417;
using OnBarcode.Barcode.Inner.spec.datamatrix;
using OnBarcode.Barcode.Inner.spec.qrcode;



namespace OnBarcode.Barcode.Inner
{
	/// <summary>
	/// An abstract symbology class with public properties and interfaces that is used
	/// to create barcodes with a specific symbology type.
	/// </summary>
	public partial class BarcodeSymbologyInner:IBarcode
	{
		// units of measure
		private const int UNIT_PIXEL = 0;
		private const int UNIT_CM = 1;
		private const int UNIT_INCH = 2;

		// rotation
		private const int ROTATION_0 = 0;
		private const int ROTATION_90 = 1;
		private const int ROTATION_180 = 2;
		private const int ROTATION_270 = 3;

		// control items
		private const int CTRL_ITEM_ECI = 2753024;
		private const int CTRL_ITEM_FNC1 = 2753538;
		private const int CTRL_ITEM_APPEND = 2756608;
		private const int CTRL_ITEM_APPEND_FILE = 2756609;

		// defaults
		private const int DEFAULT_ECI = 3;
		private const int NO_FNC1 = 0;

		/// <summary>
		/// Barcode 1D renderer that is used to create barcodes.
		/// </summary>
		BarcodeRenderer renderer;
		/// <summary>
		/// Storage place for rendered barcode image.
		/// </summary>
		System.Drawing.Bitmap image;
		/// <summary>
		/// The message being prepared to create barcodes.
		/// </summary>
		UserInput userInput;
		/// <summary>
		/// The barcode specification used in barcode generation.
		/// </summary>
		BasicSpec spec;

		// symbol features
		/// <summary>
		/// Barcode type.
		/// </summary>
		int type;
		/// <summary>
		/// Data is to be encoded into barcode.
		/// </summary>
		string data;
		/// <summary>
		/// The secondary component of Data which is used in some
		/// types like CC-A, CC-B, CC-C and GS1 Composite.
		/// </summary>
		string sData;
		/// <summary>
		/// A flag indicating whether or not to add the check character.
		/// </summary>
		bool addCheckSum;
		/// <summary>
		/// A flag indicating whether or not to show the check character in string.
		/// </summary>
		bool showCheckSumChar;
		/// <summary>
		/// A ratio between short bar and tall bar.
		/// </summary>
		float shortTallRatio;
		/// <summary>
		/// The start character of Codabar.
		/// </summary>
		char startChar;
		/// <summary>
		/// The stop character of Codabar.
		/// </summary>
		char stopChar;
		/// <summary>
		/// A ratio between wide bar and narrow bar.
		/// </summary>
		float intervalRatio;
		/// <summary>
		/// A flag indicating whether or not to show wildcard character in text.
		/// </summary>
		bool showStartStopInText;
		/// <summary>
		/// A ratio between wide and narrow bar.
		/// </summary>
		float wideNarrowRatio;
		/// <summary>
		/// The height of Bearer Bar in horizontal barcode.
		/// </summary>
		float bearerBarHori;
		/// <summary>
		/// The width of Bearer Bar in vertical barcode;
		/// </summary>
		float bearerBarVert;
		/// <summary>
		/// Height of Supplementary Barcode.
		/// </summary>
		float supHeight;
		/// <summary>
		/// Space between main and supplementary barcode.
		/// </summary>
		float supSpace;

		// additional features
		/// <summary>
		/// Flag to indicate need tilde(~) charcter be processed.
		/// </summary>
		bool processTilde;

		// PDF417 features
		/// <summary>
		/// Data mode of PDF417 barcode.
		/// </summary>
		int dataMode;
		/// <summary>
		/// Error correction level of PDF417 and QR Code barcode.
		/// </summary>
		int ecl;
		/// <summary>
		/// Row count of PDF417 barcode.
		/// </summary>
		int rowCount;
		/// <summary>
		/// Column count of PDF417 barcode.
		/// </summary>
		int columnCount;
		/// <summary>
		/// Truncated mode of PDF417 barcode.
		/// </summary>
		bool truncated;	// true for truncated PDF417
		// Macro PDF417 features
		/// <summary>
		/// Flag for macro PDF417.
		/// </summary>
		bool macro;
		/// <summary>
		/// Segment index in macro PDF417.
		/// </summary>
		int macroSegmentIndex;
		/// <summary>
		/// Segment count in macro PDF417.
		/// </summary>
		int macroSegmentCount;
		/// <summary>
		/// File index in macro PDF417 barcode.
		/// </summary>
		int macroFileIndex;

		// DATAMATRIX features
		/// <summary>
		/// Format mode in DATAMATRIX.
		/// </summary>
		int formatMode;
		/// <summary>
		/// Flag for structure append in DATAMATRIX.
		/// </summary>
		bool structuredAppend;
		/// <summary>
		/// Symbol count in DATAMATRIX.
		/// </summary>
		int symbolCount;
		/// <summary>
		/// Index in DATAMATRIX.
		/// </summary>
		int symbolIndex;
		/// <summary>
		/// File id in DATAMATRIX.
		/// </summary>
		int fileID;
		/// <summary>
		/// Parity in DATAMATRIX.
		/// </summary>
		int parity;

		// QR CODE features
		/// <summary>
		/// Version is used to choose fixed-size symbol version.
		/// </summary>
		int version;
		/// <summary>
		/// ECI definition is used to batch set ECI.
		/// </summary>
		int eci;

		// FNC1 features
		/// <summary>
		/// FCN1 mode is used to set FNC1.
		/// </summary>
		int fnc1Mode;
		/// <summary>
		/// Application indicator is used to define FNC1 header.
		/// </summary>
		int applicationIndicator;

		// size of barcode
		/// <summary>
		/// UOM (Unit of Measure) is use to config the unit used to measure barcode.
		/// </summary>
		int uom;
		/// <summary>
		/// The width of barcode image.
		/// </summary>
		float barcodeWidth;
		/// <summary>
		/// The height of barcode image.
		/// </summary>
		float barcodeHeight;
		/// <summary>
		/// The width of minmum bar.
		/// </summary>
		float barWidth;
		/// <summary>
		/// The height of barcode bar.
		/// </summary>
		float barHeight;
		/// <summary>
		/// CPI (character per inch, cpi).
		/// </summary>
		float cpi;
		/// <summary>
		/// Left margin in pixel.
		/// </summary>
		float leftMargin;
		/// <summary>
		/// Right margin in pixel.
		/// </summary>
		float rightMargin;
		/// <summary>
		/// Top margin in pixel.
		/// </summary>
		float topMargin;
		/// <summary>
		/// Bottom margin in pixel.
		/// </summary>
		float bottomMargin;
		/// <summary>
		/// Position of human readable information, relative to barcode.
		/// </summary>
		float textMargin;
		/// <summary>
		/// Resolution when measurement unit is cm or inch.
		/// </summary>
		int resolution;
		/// <summary>
		/// Rotate barcode when render it.
		/// </summary>
		int rotate;
		/// <summary>
		/// Quiet zone type.
		/// </summary>
		int quietZone;
		/// <summary>
		/// Bearer bar type.
		/// </summary>
		int bearerBar;

		// text in barcode
		/// <summary>
		/// Flag to indicate text is shown or not in barcode image.
		/// </summary>
		bool showText;
		/// <summary>
		/// Type of text.
		/// </summary>
		Font textFont;

		/// <summary>
		/// Create a BarcodeSymbologyInner instance.
		/// </summary>
		public BarcodeSymbologyInner()
		{
			// A type of -1 means no symbology chosen. setType must be called before rendering.
			this.type = -1;
			this.data = "";
			this.sData = "";

			this.renderer = new BarcodeRenderer();
			this.userInput = new UserInput();
			this.spec = null;

			this.image = null;

			// initialization of barcode symbology
			this.showCheckSumChar = true;
			this.shortTallRatio = 0.4f;
			this.startChar = 'A';
			this.stopChar = 'A';
			this.intervalRatio = 1.0f;
			this.showStartStopInText = true;
			this.wideNarrowRatio = 2.0f;
			bearerBarHori = 0.0f;
			bearerBarVert = 0.0f;
			this.supHeight = 0.8f;
			this.supSpace = 0.0f;

			// initialization of additional features
			this.processTilde = false;

			// initialization of PDF417
			this.dataMode = 1;
			this.ecl = 2;
			this.rowCount = 3;
			this.columnCount = 5;
			this.truncated = false;
			this.macro = false;
			this.macroSegmentIndex = 0;
			this.macroSegmentCount = 0;
			this.macroFileIndex = 0;

			// initialization of DATAMATRIX
			this.formatMode = 0;
			this.structuredAppend = false;
			this.symbolCount = 1;
			this.symbolIndex = 1;
			this.fileID = 0;
			this.parity = 0;

			// initialization of QR CODE
			this.version = 1;
			this.eci = DEFAULT_ECI;

			// initialization of FNC1 functionality
			this.fnc1Mode = NO_FNC1;
			this.applicationIndicator = 0;

			// initialization of size 
			this.uom = UNIT_PIXEL;
			barcodeWidth = 0.0f;
			barcodeHeight = 0.0f;
			this.barWidth = 0.0f;
			this.barHeight = 0.0f;
			this.cpi = 0.0f;
			leftMargin = rightMargin = topMargin = bottomMargin = 0.0f;
			// This sentinel means "auto text margin" and must stay below -1000, the limit checked
			// in applySpecParameters.
			this.textMargin = -10000f;	// text margin
			// This is the resolution in dots per inch used only for cm and inch conversion. At 72,
			// one inch is 72 pixels.
			this.resolution = 72;
			this.rotate = ROTATION_0;
			this.quietZone = QUIETZONE_UNSPECIFIED;
			this.bearerBar = BEARERBAR_NONE;

			// initialization of text
			this.showText = true;
			this.textFont = new System.Drawing.Font("Arial", 11, FontStyle.Regular);

			// With spec still null, this only converts the zero sizes and margins. The spec
			// defaults are applied during render.
			this.syncParameters();
		}

		/// <summary>
		/// Get the size in pixel compliant with the given measurement unit.
		/// </summary>
		/// <param name="value">The value to be checked</param>
		/// <param name="isInteger">A flag indicating whether or not value is integer.</param>
		/// <returns>The size in pixels.</returns>
		int getSizeInPixel(float value, bool isInteger)
		{
			// Resolution is used only for cm and inch. Any other unit value, not only UNIT_PIXEL,
			// is taken as pixels unchanged.
			if (uom == UNIT_CM)
			{	// measurement unit is cm
				return BarcodeUtils.getSizePixelfromCM(resolution, value, isInteger);
			}
			else if (uom == UNIT_INCH)
			{	// measurement unit is inch
				return BarcodeUtils.getSizePixelfromInch(resolution, value, isInteger);
			}
			// otherwise, do nothing
			return BarcodeUtils.getSizePixelfromPixel(value, isInteger);
		}

		/// <summary>
		/// Synchronize external parameters with internal parameters.
		/// </summary>
		void syncParameters()
		{
			// external features in pixel
			renderer.width = this.getSizeInPixel(barcodeWidth, true);	// barcode width should be an integer
			renderer.height = this.getSizeInPixel(barcodeHeight, true);	// barcode height should be an integer
			renderer.barWidth = this.getSizeInPixel(barWidth, false);// barcode width may be float
			renderer.barHeight = this.getSizeInPixel(barHeight, false); // barcode height may be float
			// The constructor calls this before any specification exists, so only the plain unit
			// conversions apply then. The defaults below take effect only when prepareBarcode
			// calls this again after render has fetched a specification.
			if (spec != null)
			{
				// With neither a bar width nor a total width, the specification's default bar
				// width is used. With only a total width, the bar width starts at 1 px, and the
				// size is fitted later in prepareBarcode. A non-zero barWidth keeps the converted
				// value from above.
				if (barWidth == 0 && barcodeWidth == 0)
				{	// no barcode width specified
					renderer.barWidth = spec.getDefaultBarWidth();
				}
				else if (barWidth == 0)
				{	// barwidth not been specified, while barcode size been specified
					renderer.barWidth = 1;
				}
				// otherwise, barWidth is previous calculated 
				if (barHeight == 0 && barcodeHeight == 0)
				{	// no barcode height specified
					renderer.barHeight = spec.getDefaultBarHeight();
				}
				else if (barHeight == 0)
				{	// barheight not been specified, while barcode size been specified
					renderer.barHeight = 1;
				}
			}

			renderer.leftMargin = this.getSizeInPixel(leftMargin, true);
			renderer.rightMargin = this.getSizeInPixel(rightMargin, true);
			renderer.topMargin = this.getSizeInPixel(topMargin, true);
			renderer.bottomMargin = this.getSizeInPixel(bottomMargin, true);
			renderer.bearerBarHori = this.getSizeInPixel(bearerBarHori, true);
			renderer.bearerBarVert = this.getSizeInPixel(bearerBarVert, true);
			renderer.supSpace = this.getSizeInPixel(supSpace, true);
		}


		#region IBarcode Members

		/// <summary>
		/// Render barcode image according to user specified parameters.
		/// </summary>
		/// <param name="imageFile">Barcode image file name.</param>
		/// <returns>A value indicating whether it has successfully rendered barcode image or not.</returns>
		public bool renderBarcode(string imageFile)
		{
			// A save failure gives the same false as a render failure, so callers cannot tell
			// which step failed.
			if (!this.render())
			{
				return false;
			}
			int ret = this.saveImage(imageFile);
			if (ret != 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Render barcode image into the <paramref name="graphics"/>.
		/// </summary>
		/// <param name="graphics">Graphics that barcode image is rendered to.</param>
		/// <returns>A value indicating whether it has successfully rendered barcode image or not.</returns>
		public bool renderBarcode(Graphics graphics)
		{
			if(!this.render())
			{
				return false;
			}
			if(image == null)
			{
				return false;
			}
			// draw the barcode image 
			graphics.DrawImage(image, 0, 0);
			return true;
		}

		/// <summary>
		/// Render barcode image in Bitmap object.
		/// </summary>
		/// <returns>The barcode image in Bitmap object.</returns>
		public Bitmap renderBarcode()
		{
			if(!this.render())
			{
				return null;
			}
			// This returns the bitmap field itself. The next render replaces the field with a new
			// bitmap and does not change the one already returned.
			return image;
		}

		/// <summary>
		/// Render barcode image in <paramref name="stream"/>.
		/// </summary>
		/// <param name="stream">The stream object that contains barcode image.</param>
		/// <param name="format">WinForm ImageFormat specifies image format.</param>
		public void renderBarcode(System.IO.Stream stream, System.Drawing.Imaging.ImageFormat format)
		{
			if (!this.render())
			{
				return;
			}
			// When the image is null, nothing is written and the caller gets no signal.
			if (image != null)
			{
				this.image.Save(stream, format);
			}
		}

		/// <summary>
		/// Render barcode image according to user's specified parameters.
		/// </summary>
		/// <returns>A boolean value indicating whether it has rendered barcode image successfully or not.</returns>
		private bool render()
		{
			// setup feature support
			this.userInput.getFeatureSupport().setTilde(this.processTilde);
			this.userInput.getFeatureSupport().setFNC1(true);
			// assign data message
			this.userInput.assignDataMessage(this.data, this.sData);

			// get barcode specification object
			this.spec = SpecFactory.GetBarcodeEncode(this.type);

			// barcode specific sepcification processing.
			int ret = this.applySpecParameters();
			if (ret != 0)
			{
				return false;
			}

			// validate barcode data
			ret = this.prepareBarcode();
			if (ret != 0)
			{
				return false;
			}

			// create barcode image
			if (this.renderer == null)
			{
				return false;
			}
			ret = this.paintImage();
			if (ret != 0)
			{
				System.Console.Error.WriteLine(
					"ERROR: failed to print barcode. Error Code: " + ret
					);
				return false;
			}

			// determine image construct status
			if (this.image == null)
			{
				System.Console.Error.WriteLine(
					"ERROR: failed to construct barcode. Error Code: " + ret
					);
				return false;
			}

			// OK: Succeed
			return true;
		}

		/// <summary>
		/// Convert abstract symbology feature parameters to symbology specific parameters.
		/// </summary>
		/// <returns>Error code</returns>
		private int applySpecParameters()
		{
			// General Barcode Specification
			this.spec.setShowCheckSumChar(this.showCheckSumChar);
			this.spec.setWideNarrowRatio(this.wideNarrowRatio);
			// The constructor sets textMargin to -10000 to mean "auto". Any value above -1000
			// counts as explicit and is converted from the current unit. Otherwise a fixed 5
			// pixels is used.
			int textMarginInPixel = 5; // 5 pixel in margin.
			if (textMargin > -1000)
			{
				textMarginInPixel = this.getSizeInPixel(textMargin, true);
			}
			if (!(this.spec is Macrobject))
			{
				// barcodes other than the UPC/EAN family
				textMarginInPixel -= (int)(UtilFont.GetFontTopMargin(this.textFont) + 0.5);
				this.spec.setTextMarginInPixel(textMarginInPixel);
			}
			else
			{
				// special process for UPCEAN barcode, which has special HRI layout
				double charHeight = (1 - this.spec.getAscenderFullRatio()) * (this.getSizeInPixel(barHeight, true)) + 0.9;
				textMarginInPixel -= (int)charHeight;
				textMarginInPixel -= (int)(UtilFont.GetFontTopMargin(this.textFont) + 0.5);
				this.spec.setTextMarginInPixel(textMarginInPixel);
			}
			// The supplementary height ratio is applied only to types that take an add-on.
			if (this.spec.isTypeWithAddOn())
			{
				this.spec.setSupplementaryPrimeRatio(this.supHeight);
			}

			// The interval ratio and the start/stop text flag apply only to the types listed here.
			// For other types they are ignored.
			if (spec.getType() == CODE39
				|| spec.getType() == CODE39EX
				)
			{
				this.spec.setIntervalWidthRatio(this.intervalRatio);
				this.spec.setShowStartStopInText(this.showStartStopInText);
			}

			if (spec.getType() == CODABAR)
			{	// Codabar
				((SpecCodabar)spec).setStartChar(this.startChar);
				((SpecCodabar)spec).setStopChar(this.stopChar);
			}

			if (spec.getType() == POSTNET
				|| spec.getType() == PLANET
				)
			{
				this.spec.setDescenderFullRatio(this.shortTallRatio);
			}

			if (spec.getType() == DATABAR)
			{	// GS1 DataBar
				((OnBarcode.Barcode.Inner.spec.databar.SpecDataBar)spec).compositeSymbol = this.compositeSymbol;
				((OnBarcode.Barcode.Inner.spec.databar.SpecDataBar)spec).segmentWidth = this.segmentWidth;
			}

			if (spec.getType() == PDF417)
			{	// PDF417
				((SpecPDF417)spec).dataMode = this.dataMode;
				((SpecPDF417)spec).ecl = this.ecl;
				((SpecPDF417)spec).rowCount = this.rowCount;
				((SpecPDF417)spec).columnCount = this.columnCount;
				((SpecPDF417)spec).truncated = this.truncated;
				if (this.macro)
				{	// macro PDF417
					// Packs segment index and segment count into one value as index * 100000 +
					// count, so index 2 of 5 gives 200005. The two fields only stay apart while
					// the segment count is below 100000.
					int appendPosition = this.macroSegmentIndex * 100000 + this.macroSegmentCount;
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND, appendPosition, 0);
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND_FILE, this.macroFileIndex, 0);
				}
			}
			else if (spec.getType() == DATAMATRIX)
			{	// DataMatrix
				((SpecDataMatrix)spec).dataMode = this.dataMode;
				((SpecDataMatrix)spec).sizeMode = this.formatMode;
				// The application indicator is passed only when some FNC1 mode other than NO_FNC1
				// is chosen. This branch does not pass which mode it is.
				if (this.fnc1Mode != NO_FNC1)
				{	// need FNC1 functionality processing
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_FNC1, this.applicationIndicator, 0);
				}
				if (this.structuredAppend)
				{	// structure append
					// Packs symbol index and symbol count into one value as (index << 16) + count,
					// so symbol 2 of 5 gives 131077. The count must stay below 65536, or it spills
					// into the index bits.
					int appendPosition = (this.symbolIndex << 16) + this.symbolCount;
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND, appendPosition, 0);
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND_FILE, this.fileID, 0);
				}
			}
			else if (spec.getType() == QRCODE)
			{	// QR Code
				((SpecQRCode)spec).dataMode = this.dataMode;
				((SpecQRCode)spec).version = this.version;
				((SpecQRCode)spec).ecl = this.ecl;
				((SpecQRCode)spec).parity = this.parity;
				// An ECI item is added only when the value differs from the default of 3. Setting
				// ECI back to 3 therefore adds no ECI item.
				if (this.eci != DEFAULT_ECI)
				{	// need eci processing
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_ECI, this.eci, 0);
				}
				if (this.fnc1Mode != NO_FNC1)
				{	// need FNC1 functionality processing
					this.userInput.getCtrlFuncMgr().addCtrlItem(this.fnc1Mode == FNC1_1ST_POS ? UserInput.ENCODE_FNC1_1ST_VALUE : CTRL_ITEM_FNC1, this.applicationIndicator, 0);
				}
				if (this.structuredAppend)
				{	// structure append
					// Same packing as the DataMatrix branch: index 2 of 5 gives (2 << 16) + 5 =
					// 131077. QR Code adds no file ID item here.
					int appendPosition = (this.symbolIndex << 16) + this.symbolCount;
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND, appendPosition, 0);
				}
			}
			else if (spec.getType() == 104)
			{	// MicroPDF417
				((OnBarcode.Barcode.Inner.spec.pdf417.SpecMicroPDF417)spec).dataMode = this.dataMode;
				((OnBarcode.Barcode.Inner.spec.pdf417.SpecMicroPDF417)spec).version = this.version;
				if (this.macro)
				{	// macro MicroPDF417, packed as for PDF417
					int appendPosition = this.macroSegmentIndex * 100000 + this.macroSegmentCount;
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND, appendPosition, 0);
					this.userInput.getCtrlFuncMgr().addCtrlItem(CTRL_ITEM_APPEND_FILE, this.macroFileIndex, 0);
				}
			}
			else if (spec.getType() == 105)
			{	// Micro QR Code
				((SpecQRCode)spec).dataMode = this.dataMode;
				((SpecQRCode)spec).version = this.version;
			}
			return 0;
		}

		/// <summary>
		/// Verify the barcode source according to barcode specification and calculate
		/// rendering parameters.
		/// </summary>
		/// <returns>Error code</returns>
		private int prepareBarcode()
		{
			// The renderer gets the specification before verify and validate run. Any non-zero
			// code from a step is returned at once, and the later steps are skipped.
			this.renderer.setBarcodeSpec(this.spec);
			int ret = this.spec.verify(this.userInput);
			if (ret != 0)
			{
				return ret;
			}

			ret = this.spec.validate(this.userInput);
			if (ret != 0)
			{
				return ret;
			}

			// setup barcode's feature
			this.renderer.textFont = this.textFont;
			this.renderer.updateFeatureStatus(this.addCheckSum, this.quietZone, this.bearerBar, this.showText);
			// translate message into bar sequence
			ret = this.renderer.translateMessage(this.userInput);
			if (ret != 0)
			{
				return ret;
			}
			// The supplementary message is translated only for add-on types that actually have
			// secondary data. An empty secondary string renders the main symbol alone.
			if (this.spec.isTypeWithAddOn() && this.userInput.getRawSMsg().Length > 0)
			{	// supplementary barcode
				ret = this.renderer.translateSMessage(this.userInput.getValidMsgValSeq(false));
				if (ret != 0)
				{
					return ret;
				}
			}
			this.renderer.prepareHRI(this.userInput.getValidMsgValSeq(true), this.userInput.getValidMsgValSeq(false));
			// assign color
			this.renderer.updateBarcodeColor();

			// external features in pixel
			this.syncParameters();
			this.renderer.assignFeatureParameters(this.addCheckSum, this.quietZone, this.bearerBar, this.showText);
			this.renderer.updateBarcodeDimensionParameters();
			// Fitting runs only when a total width or height was given. The two flags tell it
			// whether the bar width and bar height were fixed by the caller or may be derived.
			if (this.barcodeWidth > 0 || this.barcodeHeight > 0)
			{
				this.renderer.evaluateBarcodeDimension(this.renderer.width, this.renderer.height, this.barWidth > 0, this.barHeight > 0);
			}

			this.renderer.updateBarcodeDimension();

			return 0;
		}

		/// <summary>
		/// Render barcode into image routine.
		/// </summary>
		/// <returns>Error code</returns>
		private int paintImage()
		{
			// Any exception while creating, painting or rotating the bitmap is reported as
			// ERR_PRINT_IMAGE_FAILED.
			try
			{
				// create image 
				int width = this.renderer.leftMargin + this.renderer.rightMargin;
				int height = this.renderer.topMargin + this.renderer.bottomMargin;
				// The left/right margins always add to the final image width, and the top/bottom
				// margins to the final height, whatever the rotation.
				if (this.rotate == ROTATION_0 || this.rotate == ROTATION_180)
				{
					width += this.renderer.width;
					height += this.renderer.height;
				}
				else
				{
					//rotate to 90 or 270 degree,width and height need to change.
					width += this.renderer.height;
					height += this.renderer.width;
				}
				// For 90 and 270 the width and height above are already swapped for the final
				// image. Passing them swapped again allocates the bitmap in the unrotated layout
				// the renderer paints into. RotateFlip then swaps the bitmap's sides, so the final
				// image is margins plus renderer.height wide and margins plus renderer.width tall.
				if (this.rotate == ROTATION_0 || this.rotate == ROTATION_180)
				{
					this.image = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				}
				else
				{
					this.image = new System.Drawing.Bitmap(height, width, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				}
				Graphics g2d = Graphics.FromImage(image);

				// The renderer paints unrotated and receives the rotation code. The whole bitmap
				// is turned afterwards, so painting must happen before RotateFlip.
				this.renderer.paint(g2d, this.rotate);

				if (this.rotate != ROTATION_0)
				{
					//rotate
					if (this.rotate == ROTATION_90)
					{
						// GDI+ Rotate270FlipNone turns the image 270 degrees clockwise, so
						// ROTATION_90 gives a quarter turn counterclockwise. ROTATION_270 below
						// uses Rotate90FlipNone and gives a quarter turn clockwise.
						image.RotateFlip(RotateFlipType.Rotate270FlipNone);
					}
					else if (this.rotate == ROTATION_180)
					{
						image.RotateFlip(RotateFlipType.Rotate180FlipNone);
					}
					else if (this.rotate == ROTATION_270)
					{
						image.RotateFlip(RotateFlipType.Rotate90FlipNone);
					}
				}
				g2d.Dispose();
			}
			catch (System.Exception)
			{
				return ERR_PRINT_IMAGE_FAILED;
			}
			// create image successfully
			return 0;
		}

		/// <summary>
		/// Render barcode into the image file.
		/// </summary>
		/// <param name="fileName">Barcode file name.</param>
		/// <returns>Error code</returns>
		private int saveImage(string fileName)
		{
			// check the extension of file.
			if(!(fileName.ToLower().EndsWith(".gif")
				|| fileName.ToLower().EndsWith(".jpg")
				))
			{
				return ERR_UNSUPPORT_IMAGE_FORMAT;
			}
			try
			{
				// Create truncates a file that already exists, so no bytes of it stay after the image.
				System.IO.FileStream file = System.IO.File.Open(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
				// draw image to disk
				if (this.image != null)
				{
					if(fileName.ToLower().EndsWith(".jpg"))
					{
						this.image.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
					}
					else if(fileName.ToLower().EndsWith(".gif"))
					{
						this.image.Save(file, System.Drawing.Imaging.ImageFormat.Gif);
					}
				}
				// destroy file out
				if (file != null)
				{
					file.Close();
				}
			}
			catch (System.Exception)
			{
				return ERR_UNDEFINED;
			}
			return 0;
		}

		#endregion

		#region Setter / Getter
		/// <summary>
		/// Get the data in the main barcode component.
		/// </summary>
		public String getData()
		{
			return this.data;
		}

		/// <summary>
		/// Set the data in the main barcode component.
		/// </summary>
		/// <param name="data">data to set</param>
		public void setData(String data)
		{
			this.data = data;
		}

		/// <summary>
		/// Get the data of the secondary component.
		/// </summary>
		public String getSData()
		{
			return this.sData;
		}

		/// <summary>
		/// Set the data of the secondary component.
		/// </summary>
		/// <param name="sData">data to set</param>
		public void setSData(String sData)
		{
			this.sData = sData;
		}

		/// <summary>
		/// Get the barcode symbology type.
		/// </summary>
		public int getType()
		{
			return this.type;
		}

		/// <summary>
		/// Set the barcode symbology type to the <paramref name="type"/>.
		/// </summary>
		/// <param name="type">The barcode symbology type</param>
		public void setType(int type)
		{
			this.type = type;
		}

		/// <summary>
		/// Judge whether the barcode symbology needs to render the check character.
		/// </summary>
		public bool isAddCheckSum()
		{
			return this.addCheckSum;
		}

		/// <summary>
		/// Set a value indicating whether the barcode symbology needs to render the
		/// check character.
		/// </summary>
		/// <param name="addCheckSum">true to add check character, false to not add the check character.</param>
		public void setAddCheckSum(bool addCheckSum)
		{
			this.addCheckSum = addCheckSum;
		}

		/// <summary>
		/// Judge whether the check character is visible in the human readable text or not.
		/// </summary>
		public bool isShowCheckSumChar()
		{
			return this.showCheckSumChar;
		}

		/// <summary>
		/// Set a value indicating whether the check character is visible in the human
		/// readable text.
		/// </summary>
		/// <param name="showCheckSumChar">true to show the check character, false to not show.</param>
		public void setShowCheckSumChar(bool showCheckSumChar)
		{
			this.showCheckSumChar = showCheckSumChar;
		}

		/// <summary>
		/// Get the ratio between tall bar and short bar in POSTNET barcode symbology.
		/// </summary>
		public float getShortTallRatio()
		{
			return this.shortTallRatio;
		}

		/// <summary>
		/// Set the ratio between tall bar and short bar in POSTNET barcode symbology.
		/// </summary>
		/// <param name="shortTallRatio">The ratio between tall bar and short bar of POSTNET.</param>
		public void setShortTallRatio(float shortTallRatio)
		{
			this.shortTallRatio = shortTallRatio;
		}

		/// <summary>
		/// Get the start character for Codabar barocde.
		/// </summary>
		public char getStartChar()
		{
			return startChar;
		}

		/// <summary>
		/// Set the start character for Codabar barcode.
		/// </summary>
		/// <param name="startChar">Start character</param>
		public void setStartChar(char startChar)
		{
			this.startChar = startChar;
		}

		/// <summary>
		/// Get the stop character of Codabar barcode.
		/// </summary>
		public char getStopChar()
		{
			return stopChar;
		}

		/// <summary>
		/// Set the stop character of Codabar barcode.
		/// </summary>
		/// <param name="stopChar">Stop character</param>
		public void setStopChar(char stopChar)
		{
			this.stopChar = stopChar;
		}

		/// <summary>
		/// Get the ratio setting of interval (space) width.
		/// </summary>
		public float getI()
		{
			return this.intervalRatio;
		}

		/// <summary>
		/// Set the ratio that used for setting the interval (space) width.
		/// </summary>
		/// <param name="intervalRatio">The interval ratio</param>
		public void setI(float intervalRatio)
		{
			this.intervalRatio = intervalRatio;
		}

		/// <summary>
		/// Judge whether to show start/stop character in the human readable text or not.
		/// </summary>
		public bool isShowStartStopInText()
		{
			return this.showStartStopInText;
		}

		/// <summary>
		/// Set showing the start/stop character in the human readable text or not.
		/// </summary>
		/// <param name="showStartStopInText">True to show the start/stop character, false to not show.</param>
		public void setShowStartStopInText(bool showStartStopInText)
		{
			this.showStartStopInText = showStartStopInText;
		}

		/// <summary>
		/// Get the ratio setting of width between wide bar and narrow bar.
		/// </summary>
		public float getN()
		{
			return this.wideNarrowRatio;
		}

		/// <summary>
		/// Set the ratio that used for setting the ratio between wide bar and narrow bar.
		/// </summary>
		/// <param name="wideNarrowRatio">The ratio</param>
		public void setN(float wideNarrowRatio)
		{
			this.wideNarrowRatio = wideNarrowRatio;
		}

		/// <summary>
		/// Get the bearer bar height(width) for horizontal bar.
		/// </summary>
		public float getBearerBarHori()
		{
			return bearerBarHori;
		}

		/// <summary>
		/// Set the bearer bar height for horizontal bar.
		/// </summary>
		/// <param name="bearerBarHori">The height of bearer bar</param>
		public void setBearerBarHori(float bearerBarHori)
		{
			this.bearerBarHori = bearerBarHori;
		}

		/// <summary>
		/// Get the bearer bar width for vertical bar.
		/// </summary>
		public float getBearerBarVert()
		{
			return bearerBarVert;
		}

		/// <summary>
		/// Set the bearer bar height for vertical bar.
		/// </summary>
		/// <param name="bearerBarVert">The width of bearer bar</param>
		public void setBearerBarVert(float bearerBarVert)
		{
			this.bearerBarVert = bearerBarVert;
		}

		/// <summary>
		/// Get the height of supplemental bar.
		/// </summary>
		public float getSupHeight()
		{
			return supHeight;
		}

		/// <summary>
		/// Set the height of supplemental bar.
		/// </summary>
		/// <param name="supHeight">The height of supplemental bar</param>
		public void setSupHeight(float supHeight)
		{
			this.supHeight = supHeight;
		}

		/// <summary>
		/// Get the space between supplemental bar and main bar.
		/// </summary>
		public float getSupSpace()
		{
			return supSpace;
		}

		/// <summary>
		/// Set the space between supplemental bar and main bar.
		/// </summary>
		/// <param name="supSpace">The space between supplemental bar and main bar</param>
		public void setSupSpace(float supSpace)
		{
			this.supSpace = supSpace;
		}

		/// <summary>
		/// Judge whether to escape the tilde(~) character or not.
		/// </summary>
		public bool isProcessTilde()
		{
			return processTilde;
		}

		/// <summary>
		/// Set escaping the tilde(~) character.
		/// </summary>
		/// <param name="processTilde">True to escape the tilde(~), false to not escape</param>
		public void setProcessTilde(bool processTilde)
		{
			this.processTilde = processTilde;
		}

		/// <summary>
		/// Get the data mode of PDF417.
		/// </summary>
		public int getDataMode()
		{
			return dataMode;
		}

		/// <summary>
		/// Set the data mode of PDF417.
		/// </summary>
		/// <param name="dataMode">The data mode, it's one of values in: 
		///	<ui><li><code>TXT</code> for Text Compaction</li>
		/// <li><code>NUM</code> for Numeric Compaction</li>
		/// <li><code>BIN</code> fro Binary Compaction</li>
		/// <li><code>AUTO</code> for Auto Data Compaction</li>
		/// </ui>
		/// </param>
		public void setDataMode(int dataMode)
		{
			this.dataMode = dataMode;
		}

		/// <summary>
		/// Get the error correction level of PDF417.
		/// </summary>
		public int getEcl()
		{
			return ecl;
		}

		/// <summary>
		/// Set the error correction level of PDF417.
		/// </summary>
		/// <param name="ecl">The error correction level, it's one of values in:
		/// <ui><li><code>ECL0</code> for no errors recovery/li>
		/// <li><code>ECL1</code> to <code>ECL8</code> for acceptable error recovery</li></ui>
		/// </param>
		public void setEcl(int ecl)
		{
			this.ecl = ecl;
		}

		/// <summary>
		/// Get the rows of the PDF417.
		/// </summary>
		public int getRowCount()
		{
			return rowCount;
		}

		/// <summary>
		/// Set the rows of the PDF417.
		/// </summary>
		/// <param name="rowCount">The rows number of PDF417. value can be one of:
		/// ROW_AUTO, ROW_10、ROW_11、ROW_12、ROW_13、ROW_14、ROW_15、ROW_16、ROW_17</param>
		public void setRowCount(int rowCount)
		{
			this.rowCount = rowCount;
		}

		/// <summary>
		/// Get the columns of the PDF417.
		/// </summary>
		public int getColumnCount()
		{
			return columnCount;
		}

		/// <summary>
		/// Set the columns of the PDF417.
		/// </summary>
		/// <param name="columnCount">The columns number of PDF417. value can be one of:
		/// COLUMN_AUTO, COLUMN_1、COLUMN_2、COLUMN_3、COLUMN_4、COLUMN_5、
		/// COLUMN_6、COLUMN_7、COLUMN_8、COLUMN_9、
		/// COLUMN_10、COLUMN_11、COLUMN_12、COLUMN_13、
		/// COLUMN_14、COLUMN_15、COLUMN_16、COLUMN_17、
		/// COLUMN_18、COLUMN_19、COLUMN_20、COLUMN_21、
		/// COLUMN_22、COLUMN_23、COLUMN_24、COLUMN_25、
		/// COLUMN_26、COLUMN_27、COLUMN_28、COLUMN_29、
		/// COLUMN_30</param>
		public void setColumnCount(int columnCount)
		{
			this.columnCount = columnCount;
		}

		/// <summary>
		/// Judge whether to truncate PDF417 or not.
		/// </summary>
		public bool isTruncated()
		{
			return truncated;
		}

		/// <summary>
		/// Set whether to truncated PDF417 or not.
		/// </summary>
		/// <param name="truncated">True to truncate the PDF417, false to not truncate</param>
		public void setTruncated(bool truncated)
		{
			this.truncated = truncated;
		}

		/// <summary>
		/// Judge whether to use marco PDF417 or not.
		/// </summary>
		public bool IsMacro()
		{
			return macro;
		}

		/// <summary>
		/// Set whether to use macro PDF417 or not.
		/// </summary>
		/// <param name="macro">True to use macro PDF417, else False</param>
		public void setMacro(bool macro)
		{
			this.macro = macro;
		}

		/// <summary>
		/// Get the current macro segment index.
		/// </summary>
		public int getMacroSegmentIndex()
		{
			return macroSegmentIndex;
		}

		/// <summary>
		/// Set the current macro segment index.
		/// </summary>
		/// <param name="macroSegmentIndex">The macro segment index</param>
		public void setMacroSegmentIndex(int macroSegmentIndex)
		{
			this.macroSegmentIndex = macroSegmentIndex;
		}

		/// <summary>
		/// Get the total macro segment count.
		/// </summary>
		public int getMacroSegmentCount()
		{
			return macroSegmentCount;
		}

		/// <summary>
		/// Set the total macro segment count.
		/// </summary>
		/// <param name="macroSegmentCount">The macro segment count.</param>
		public void setMacroSegmentCount(int macroSegmentCount)
		{
			this.macroSegmentCount = macroSegmentCount;
		}

		/// <summary>
		/// Get the macro file index.
		/// </summary>
		public int getMacroFileIndex()
		{
			return this.macroFileIndex;
		}

		/// <summary>
		/// Set the macro file index.
		/// </summary>
		/// <param name="macroFileIndex">The macro file index</param>
		public void setMacroFileIndex(int macroFileIndex)
		{
			this.macroFileIndex = macroFileIndex;
		}

		/// <summary>
		/// Get the format mode of DataMatrix.
		/// </summary>
		public int getFormatMode()
		{
			return this.formatMode;
		}

		/// <summary>
		/// Set the format mode of DataMatrix.
		/// </summary>
		/// <param name="formatMode">
		/// The format mode, it's one of values in:
		/// AS for ASCII, TB for Text or Binary,
		/// NTB for Numeric, Text, or Binary, 
		/// ENTB for Extended Numeric, Text, or Binary, 
		/// NAEB for Numeric, ASCII, or Extended ASCII, 
		/// ENAEB for Extended Numeric, ASCII, or Extended ASCII,
		/// EX for Extended ASCII, NE for Numeric or Extended ASCII,
		/// ENE for Extended Numeric or Extended ASCII.
		/// </param>
		public void setFormatMode(int formatMode)
		{
			this.formatMode = formatMode;
		}

		/// <summary>
		/// Judge whether to use structure append of DATAMATRIX or not.
		/// </summary>
		public bool IsStructuredAppend()
		{
			return structuredAppend;
		}

		/// <summary>
		/// Set whether to use structure append of DATAMATRIX or not.
		/// </summary>
		/// <param name="structuredAppend">True to use structure append, else False</param>
		public void setStructuredAppend(bool structuredAppend)
		{
			this.structuredAppend = structuredAppend;
		}

		/// <summary>
		/// Get the symbol count.
		/// </summary>
		public int getSymbolCount()
		{
			return symbolCount;
		}

		/// <summary>
		/// Set the symbol count.
		/// </summary>
		/// <param name="symbolCount">The symbol count</param>
		public void setSymbolCount(int symbolCount)
		{
			this.symbolCount = symbolCount;
		}

		/// <summary>
		/// Get the symbol index.
		/// </summary>
		public int getSymbolIndex()
		{
			return symbolIndex;
		}

		/// <summary>
		/// Set the symbol index.
		/// </summary>
		/// <param name="symbolIndex">The symbol index</param>
		public void setSymbolIndex(int symbolIndex)
		{
			this.symbolIndex = symbolIndex;
		}

		/// <summary>
		/// Get the file Id.
		/// </summary>
		public int getFileID()
		{
			return fileID;
		}

		/// <summary>
		/// Set the file id.
		/// </summary>
		/// <param name="fileID">The file ID</param>
		public void setFileID(int fileID)
		{
			this.fileID = fileID;
		}

		/// <summary>
		/// Get the parity of barcode.
		/// </summary>
		public int getParity()
		{
			return this.parity;
		}

		/// <summary>
		/// Set the parity of barcode.
		/// </summary>
		/// <param name="parity">The parity</param>
		public void setParity(int parity)
		{
			this.parity = parity;
		}

		/// <summary>
		/// Get the version of barcode.
		/// </summary>
		public int getVersion()
		{
			return this.version;
		}

		/// <summary>
		/// Set the version of barcode.
		/// </summary>
		/// <param name="version">The version</param>
		public void setVersion(int version)
		{
			this.version = version;
		}

		/// <summary>
		/// Get the ECI of the barcode.
		/// </summary>
		public int getEci()
		{
			return this.eci;
		}

		/// <summary>
		/// Set the ECI of barcode.
		/// </summary>
		/// <param name="eci">THe ECI of barcode</param>
		public void setEci(int eci)
		{
			this.eci = eci;
		}

		/// <summary>
		/// Get the FNC1 mode of the barcode.
		/// </summary>
		public int getFnc1Mode()
		{
			return this.fnc1Mode;
		}

		/// <summary>
		/// Set the FNC1 mode of the barcode.
		/// </summary>
		/// <param name="fnc1Mode">The FNC1 mode of the barcode. It's one of values in:
		/// FB means FNC1 at the 1st character,
		/// FS means FNC1 after any 2 digit,
		/// FIS means FNC1 after any AIS
		/// </param>
		public void setFnc1Mode(int fnc1Mode)
		{
			this.fnc1Mode = fnc1Mode;
		}

		/// <summary>
		/// Get the application indicator of barcode.
		/// </summary>
		public int getApplicationIndicator()
		{
			return this.applicationIndicator;
		}

		/// <summary>
		/// Set the application indicator of barcode.
		/// </summary>
		/// <param name="applicationIndicator">The application indicator of barcode</param>
		public void setApplicationIndicator(int applicationIndicator)
		{
			this.applicationIndicator = applicationIndicator;
		}

		// size of barcode
		/// <summary>
		/// Get the Unit of Measurement (UOM) of barcode.
		/// </summary>
		public int getUOM()
		{
			return this.uom;
		}

		/// <summary>
		/// Set the Unit of Measurement (UOM) of barcode.
		/// </summary>
		/// <param name="uom">The unit of measurement of barcode, it's one of values in:
		/// <ui>
		/// <li>UOM_PIXEL for pixel(default)</li>
		/// <li>UOM_CM for centimeter</li>
		/// <li>UOM_INCH for inch</li>
		/// </ui>
		/// </param>
		public void setUOM(int uom)
		{
			this.uom = uom;
		}

		/// <summary>
		/// Get the width of the barcode.
		/// </summary>
		public float getBarcodeWidth()
		{
			return this.barcodeWidth;
		}

		/// <summary>
		/// Set the width of the barcode.
		/// </summary>
		/// <param name="barcodeWidth">The barcode width</param>
		public void setBarcodeWidth(float barcodeWidth)
		{
			this.barcodeWidth = barcodeWidth;
		}

		/// <summary>
		/// Get the height of the barcode.
		/// </summary>
		public float getBarcodeHeight()
		{
			return barcodeHeight;
		}

		/// <summary>
		/// Set the height of the barcode.
		/// </summary>
		/// <param name="barcodeHeight">The barcode height</param>
		public void setBarcodeHeight(float barcodeHeight)
		{
			this.barcodeHeight = barcodeHeight;
		}

		/// <summary>
		/// Get the width of minimum bar.
		/// </summary>
		public float getBarWidth()
		{
			return this.barWidth;
		}

		/// <summary>
		/// Set the width of minimum bar.
		/// </summary>
		/// <param name="barWidth">The width of minmum bar</param>
		public void setBarWidth(float barWidth)
		{
			this.barWidth = barWidth;
		}

		/// <summary>
		/// Get the minimum height of the barcode bar.
		/// </summary>
		public float getBarHeight()
		{
			return barHeight;
		}

		/// <summary>
		/// Set the minimum height of barcode bar.
		/// </summary>
		/// <param name="barHeight">The minimum height of barcode bar</param>
		public void setBarHeight(float barHeight)
		{
			this.barHeight = barHeight;
		}

		/// <summary>
		/// Get the character per inch (cpi).
		/// </summary>
		public float getCpi()
		{
			return this.cpi;
		}

		/// <summary>
		/// Set the character per inch (cpi).
		/// </summary>
		/// <param name="cpi">The character per inch (cpi)</param>
		public void setCpi(float cpi)
		{
			this.cpi = cpi;
		}

		/// <summary>
		/// Get the left margin (in pixel) of the barcode.
		/// </summary>
		public float getLeftMargin()
		{
			return leftMargin;
		}

		/// <summary>
		/// Set the left margin (in pixel) of the barcode.
		/// </summary>
		/// <param name="leftMargin">The left margin (in pixel) of the barcode</param>
		public void setLeftMargin(float leftMargin)
		{
			this.leftMargin = leftMargin;
		}

		/// <summary>
		/// Get the right margin (in pixel) of the barcode.
		/// </summary>
		public float getRightMargin()
		{
			return this.rightMargin;
		}

		/// <summary>
		/// Set the right margin (in pixel) of the barcode.
		/// </summary>
		/// <param name="rightMargin">The right margin (in pixel) of the barcode</param>
		public void setRightMargin(float rightMargin)
		{
			this.rightMargin = rightMargin;
		}

		/// <summary>
		/// Get the top margin (in pixel) of the barcode.
		/// </summary>
		public float getTopMargin()
		{
			return this.topMargin;
		}

		/// <summary>
		/// Set the top margin (in pixel) of the barcode.
		/// </summary>
		/// <param name="topMargin">The top margin (in pixel) of the barcode</param>
		public void setTopMargin(float topMargin)
		{
			this.topMargin = topMargin;
		}

		/// <summary>
		/// Get the bottom margin (in pixel) of the barcode.
		/// </summary>
		public float getBottomMargin()
		{
			return bottomMargin;
		}

		/// <summary>
		/// Set the bottom margin (in pixel) of the barcode.
		/// </summary>
		/// <param name="bottomMargin">The bottom margin (in pixel) of the barcode</param>
		public void setBottomMargin(float bottomMargin)
		{
			this.bottomMargin = bottomMargin;
		}

		/// <summary>
		/// Get the position of human readable information, relative to barcode.
		/// </summary>
		public float getTextMargin()
		{
			return textMargin;
		}

		/// <summary>
		/// Set the position (text margin) of human readable information, relative to barcode.
		/// </summary>
		/// <param name="textMargin">The position (text margin) of human readable information, relative 
		/// to barcode. If negative (|value| > 1000), auto layout.</param>
		public void setTextMargin(float textMargin)
		{
			this.textMargin = textMargin;
		}

		/// <summary>
		/// Get the resolution of barcode image.
		/// </summary>
		public int getResolution()
		{
			return this.resolution;
		}

		/// <summary>
		/// Set the resolution of barcode image.
		/// </summary>
		/// <param name="resolution">The resolution of barcode image</param>
		public void setResolution(int resolution)
		{
			this.resolution = resolution;
		}

		/// <summary>
		/// Get the rotate of barcode.
		/// </summary>
		public int getRotate()
		{
			return this.rotate;
		}

		/// <summary>
		/// Set the rotate of barcode.
		/// </summary>
		/// <param name="rotate">The rotate of barcode</param>
		public void setRotate(int rotate)
		{
			this.rotate = rotate;
		}

		/// <summary>
		/// Get the bearer bar of barcode.
		/// </summary>
		public int getBearerBar()
		{
			return this.bearerBar;
		}

		/// <summary>
		/// Set the bearer bar of barcode.
		/// </summary>
		/// <param name="bearerBar">The bearer bar of barcode, it's one of values in:
		/// <ui>
		/// <li>BEARER_BAR_NONE = 0;
		///	<li>BEARER_BAR_OX = 1;
		///	<li>BEARER_BAR_BOX = 2;
		///	<li>BEARER_BAR_BAR = 3;
		///	<li>BEARER_BAR_H = 4;
		///	<li>BEARER_BAR_X = 5;
		///	<li>BEARER_BAR_ABC = 6;
		///	<li>BEARER_BAR_ADC = 7;
		///	<li>BEARER_BAR_ABCD = 8;
		///	<li>BEARER_BAR_ACBC = 9;
		///	<li>BEARER_BAR_ACBD = 10;
		///	<li>BEARER_BAR_ACDC = 11;
		///	<li>BEARER_BAR_ADBC = 12;
		///	<li>BEARER_BAR_ADBD = 13;
		///	<li>BEARER_BAR_ADDC = 14;
		///	<li>BEARER_BAR_ABCABD = 15;
		///	<li>BEARER_BAR_ADBACD = 16;
		///	<li>BEARER_BAR_ABCDBDABAC = 17;
		///	<li>BEARER_BAR_AACBDABCBDDCADADA = 18;
		///	<li>BEARER_BAR_AAAAA = 19;
		/// </ui>
		/// </param>
		public void setBearerBar(int bearerBar)
		{
			this.bearerBar = bearerBar;
		}

		/// <summary>
		/// Judge whether to show text in human readable text or not.
		/// </summary>
		public bool isShowText()
		{
			return showText;
		}

		/// <summary>
		/// Set whether to show text in human readable text or not.
		/// </summary>
		/// <param name="showText">True to show the text; False to not</param>
		public void setShowText(bool showText)
		{
			this.showText = showText;
		}

		/// <summary>
		/// Get the font of human readable information.
		/// </summary>
		public Font getTextFont()
		{
			return textFont;
		}

		/// <summary>
		/// Set the font used to render human readable information.
		/// </summary>
		/// <param name="textFont">Font</param>
		public void setTextFont(Font textFont)
		{
			this.textFont = textFont;
		}
		#endregion

		#region Generated image size

		public float getGeneratedBarcodeImageWidth()
		{
			return 0;
		}

		public float getGeneratedBarcodeImageHeight()
		{
			return 0;
		}

		public int getGeneratedBarcodeImageWidthInPixel()
		{
			// This is the symbol size from the last render, without margins or rotation. Before
			// any render it holds the value from the constructor's conversion, which is 0 with the
			// default sizes.
			return renderer.width;
		}

		public int getGeneratedBarcodeImageHeightInPixel()
		{
			// This height also excludes margins. For 90 and 270 rotations it is the unrotated
			// height, so it becomes the image width after the turn.
			return renderer.height;
		}

		#endregion
	}
}
