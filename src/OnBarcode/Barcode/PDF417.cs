using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Trial;

namespace OnBarcode.Barcode {

    /// <summary>
    /// <para>To simplify the generation of PDF417 barcode, OnBarcode provides PDF417 class to generate these symbols.</para>
    /// <para>PDF417 is a multiple row, variable length symbology capable of encoding full ASCII or binary information.</para>
    /// </summary>
    public class PDF417 {
        /// <summary>
        /// These static defaults are read only by the constructor. Changing one affects PDF417
        /// objects created afterward, never existing instances.
        /// </summary>
        public static string DefaultData = "PDF417";
        public static bool DefaultProcessTilde = true;
        public static PDF417DataMode DefaultDataMode = PDF417DataMode.Text;
        public static PDF417ECL DefaultECL = PDF417ECL.Level_2;
        /// <summary>
        /// The row and column counts are only forwarded to the encoder; no range is enforced in
        /// this class.
        /// </summary>
        public static int DefaultRowCount = 3;
        public static int DefaultColumnCount = 5;
        public static bool DefaultTruncated = false;
        public static bool DefaultMacro = false;
        public static int DefaultMacroSegmentIndex = 0;
        public static int DefaultMacroSegmentCount = 0;
        public static int DefaultMacroFileIndex = 0;
        public static ImageFormat DefaultImageFormat = ImageFormat.Png;
        public static bool DefaultAutoResize = false;
        public static AlignmentHori DefaultBarAlignment = AlignmentHori.Center;
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        /// <summary>
        /// With DefaultUOM in pixels, the default X of 2 means each module is two pixels wide.
        /// </summary>
        public static float DefaultX = 2.0f;
        public static float DefaultXtoYRatio = 0.3333333f;
        public static float DefaultLeftMargin = 0.0f;
        public static float DefaultRightMargin = 0.0f;
        public static float DefaultTopMargin = 0.0f;
        public static float DefaultBottomMargin = 0.0f;
        public static int DefaultResolution = 72;
        public static Rotate DefaultRotate = Rotate.Rotate0;
        public static float DefaultBarcodeWidth = 0.0f;
        public static float DefaultBarcodeHeight = 0.0f;
        public static Color DefaultForeColor = Color.Black;
        public static Color DefaultBackColor = Color.White;
        public static ExceptionMode DefaultExceptionMode = ExceptionMode.ShowErrorImage;

        
        private string fData;
        private bool fProcessTilde;
        private PDF417DataMode fDataMode;
        private PDF417ECL fECL;
        private int fRowCount;
        private int fColumnCount;
        private bool fTruncated;
        private bool fMacro;
        private int fMacroSegmentIndex;
        private int fMacroSegmentCount;
        private int fMacroFileIndex;
        private ImageFormat fImageFormat;
        private bool fAutoResize;
        private AlignmentHori fBarAlignment;
        private UnitOfMeasure fUOM;
        private float fX;
        private float fXtoYRatio;
        private float fLeftMargin;
        private float fRightMargin;
        private float fTopMargin;
        private float fBottomMargin;
        private int fResolution;
        private Rotate fRotate;
        private float fBarcodeWidth;
        private float fBarcodeHeight;
        private Color fForeColor;
        private Color fBackColor;
        private ExceptionMode fExceptionMode;
        private TrialWatermark fBarcode;

        /// <summary>
        /// Creates a new PDF417 object.
        /// </summary>
        public PDF417 () {
            // Every field starts from the current static defaults. A new object therefore encodes
            // "PDF417" as text at error correction level 2, with 3 rows and 5 columns.
            this.fData = PDF417.DefaultData;
            this.fProcessTilde = PDF417.DefaultProcessTilde;
            this.fDataMode = PDF417.DefaultDataMode;
            this.fECL = PDF417.DefaultECL;
            this.fRowCount = PDF417.DefaultRowCount;
            this.fColumnCount = PDF417.DefaultColumnCount;
            this.fTruncated = PDF417.DefaultTruncated;
            this.fMacro = PDF417.DefaultMacro;
            this.fMacroSegmentIndex = PDF417.DefaultMacroSegmentIndex;
            this.fMacroSegmentCount = PDF417.DefaultMacroSegmentCount;
            this.fMacroFileIndex = PDF417.DefaultMacroFileIndex;
            this.fImageFormat = PDF417.DefaultImageFormat;
            this.fAutoResize = PDF417.DefaultAutoResize;
            this.fBarAlignment = PDF417.DefaultBarAlignment;
            this.fUOM = PDF417.DefaultUOM;
            this.fX = PDF417.DefaultX;
            this.fXtoYRatio = PDF417.DefaultXtoYRatio;
            this.fLeftMargin = PDF417.DefaultLeftMargin;
            this.fRightMargin = PDF417.DefaultRightMargin;
            this.fTopMargin = PDF417.DefaultTopMargin;
            this.fBottomMargin = PDF417.DefaultBottomMargin;
            this.fResolution = PDF417.DefaultResolution;
            this.fRotate = PDF417.DefaultRotate;
            this.fBarcodeWidth = PDF417.DefaultBarcodeWidth;
            this.fBarcodeHeight = PDF417.DefaultBarcodeHeight;
            this.fForeColor = PDF417.DefaultForeColor;
            this.fBackColor = PDF417.DefaultBackColor;
            this.fExceptionMode = PDF417.DefaultExceptionMode;
            // This instance exists so the size getters have an object to call before the first
            // draw. It is replaced on every render.
            this.fBarcode = new TrialWatermark ();
        }

        internal void ApplyEncoderSettings () {
            // A new encoder object is built on every render, so all property changes since the
            // last call take effect. Nothing set on a previous instance carries over.
            this.fBarcode = new TrialWatermark ();
            // The symbology is selected by this fixed code, which is passed through unchanged.
            this.fBarcode.setType (Inner.IBarcode.PDF417);
            this.fBarcode.setData (this.fData);
            this.fBarcode.setProcessTilde (this.fProcessTilde);
            // Enum values reach the encoder as their underlying integers. Reordering or
            // renumbering PDF417DataMode, PDF417ECL, AlignmentHori or ExceptionMode changes what
            // gets encoded.
            this.fBarcode.setDataMode ((int) this.fDataMode);
            this.fBarcode.setEcl ((int) this.fECL);
            this.fBarcode.setRowCount (this.fRowCount);
            this.fBarcode.setColumnCount (this.fColumnCount);
            this.fBarcode.setTruncated (this.fTruncated);
            this.fBarcode.setMacro (this.fMacro);
            this.fBarcode.setMacroSegmentIndex (this.fMacroSegmentIndex);
            this.fBarcode.setMacroSegmentCount (this.fMacroSegmentCount);
            this.fBarcode.setMacroFileIndex (this.fMacroFileIndex);
            this.fBarcode.setAutoResizing (this.fAutoResize);
            this.fBarcode.setBarAlignment ((int) this.fBarAlignment);
            // UnitOfMeasure and Rotate go through BarcodeUtils.getIntUOM and getIntRotate rather than
            // a cast, so their numbering is not tied to the encoder's.
            this.fBarcode.setUOM (BarcodeUtils.getIntUOM (this.fUOM));
            this.fBarcode.setBarWidth (this.fX);
            // The bar height is derived here rather than stored, as X divided by XtoYRatio. With
            // the defaults, 2 / 0.3333333 gives a height of about 6 units, three times the bar
            // width. The ratio therefore has to be nonzero, and lowering it makes the rows taller.
            this.fBarcode.setBarHeight (this.fX / this.fXtoYRatio);
            this.fBarcode.setLeftMargin (this.fLeftMargin);
            this.fBarcode.setRightMargin (this.fRightMargin);
            this.fBarcode.setTopMargin (this.fTopMargin);
            this.fBarcode.setBottomMargin (this.fBottomMargin);
            this.fBarcode.setResolution (this.fResolution);
            this.fBarcode.setRotate (BarcodeUtils.getIntRotate (this.fRotate));
            this.fBarcode.setBarcodeWidth (this.fBarcodeWidth);
            this.fBarcode.setBarcodeHeight (this.fBarcodeHeight);
            this.fBarcode.setForeColor (this.fForeColor);
            this.fBarcode.setBackgroundColor (this.fBackColor);
            this.fBarcode.setExceptionMode ((int) this.fExceptionMode);
            // This message is fixed. It is not taken from any property, so every instance reports
            // the same text on invalid settings.
            this.fBarcode.setExceptionMessage ("Invalid Barcode Settings");
            this.fBarcode.setExceptionPosition (0);
        }

        /// <summary>
        /// Renders a barcode based on a predefined format.
        /// </summary>
        /// <returns>A byte array that specifies the image format and content of a barcode.</returns>
        public byte[] drawBarcodeAsBytes () {
            // Any exception during rendering or copying is swallowed, so callers get null instead
            // of an error. They must check for null before using the result.
            try {
                MemoryStream stream = new MemoryStream ();
                this.drawBarcode (stream);
                // ToArray copies the whole buffer regardless of the stream position, so the bytes
                // hold the complete encoded image in ImageFormat.
                return stream.ToArray ();
            } catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Creates a barcode image on the specified Graphics object using the configurations that have been set to the barcode object.
        /// </summary>
        /// <param name="graphics">The Graphics object that will be drawn on.</param>
        public void drawBarcode (Graphics graphics) {
            // The settings must be applied before rendering. Otherwise the encoder would draw with
            // whatever instance it last held.
            this.ApplyEncoderSettings ();
            this.fBarcode.renderBarcode (graphics);
        }

        /// <summary>
        /// Creates a System.Drawing.Bitmap barcode image based on a predefined format.
        /// </summary>
        /// <returns>A System.Drawing.Bitmap that contains a barcode.</returns>
        public Bitmap drawBarcode () {
            this.ApplyEncoderSettings ();
            return this.fBarcode.renderBarcode ();
        }

        /// <summary>
        /// Creates a barcode image using the configurations that have been set to the barcode object.
        /// </summary>
        /// <param name="filename">The name of a file where the barcode will go.</param>
        public void drawBarcode (String filename) {
            // FileMode.Create replaces an existing file of the same name, truncating it before the
            // image is written.
            using (FileStream fileStream = File.Open (filename, FileMode.Create, FileAccess.ReadWrite)) {
                this.drawBarcode (fileStream);
            }
        }

        /// <summary>
        /// Creates a barcode image as a Stream.
        /// </summary>
        /// <param name="fileStream">A System.IO.Stream that will contain the created barcode after the method is called.</param>
        public void drawBarcode (Stream fileStream) {
            this.ApplyEncoderSettings ();
            // Only the stream path, and through it the file and byte-array paths, uses
            // ImageFormat. The Graphics and Bitmap overloads ignore it.
            this.fBarcode.renderBarcode (fileStream, this.fImageFormat);
        }

        /// <summary>
        /// Gets or sets the input value of PDF417 barcode.
        /// </summary>
        public String Data {
            get { return this.fData; }
            set { this.fData = value; }
        }

        /// <summary>
        /// Gets or sets a property indicating whether or not process tilde(~).
        /// </summary>
        public bool ProcessTilde {
            get { return this.fProcessTilde; }
            set { this.fProcessTilde = value; }
        }

        /// <summary>
        /// Gets or sets the encodation mode scheme of PDF417 barcode.
        /// </summary>
        public PDF417DataMode DataMode {
            get { return this.fDataMode; }
            set { this.fDataMode = value; }

        }

        /// <summary>
        /// Gets or sets the PDF417 error correction level.
        /// </summary>
        public PDF417ECL ECL {
            get { return this.fECL; }
            set { this.fECL = value; }
        }

        /// <summary>
        /// Gets or sets the number of rows in PDF417 symbol.
        /// </summary>
        public int RowCount {
            get { return this.fRowCount; }
            set { this.fRowCount = value; }
        }

        /// <summary>
        /// Gets or sets the number of columns in PDF417 symbol.
        /// </summary>
        public int ColumnCount {
            get { return this.fColumnCount; }
            set { this.fColumnCount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the PDF417 symbol is truncated.
        /// </summary>
        public bool Truncated {
            get { return this.fTruncated; }
            set { this.fTruncated = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether encode in macro PDF417.
        /// </summary>
        public bool Macro {
            get { return this.fMacro; }
            set { this.fMacro = value; }
        }

        /// <summary>
        /// A segment is one or more codewords that encode a portion of the data for one file.
        /// This attribute is used to specify the macro PDF417 segment index number.
        /// The first segment is zero and the last segment is the total number of segments less one.
        /// </summary>
        public int MacroSegmentIndex {
            get { return this.fMacroSegmentIndex; }
            set { this.fMacroSegmentIndex = value; }
        }

        /// <summary>
        /// A segment is one or more codewords that encode a portion of the data for one file.
        /// This attribute is used to specify the total segments typically defined by an application 
        /// and represents the total number of segments across which a given file has been encoded.
        /// </summary>
        public int MacroSegmentCount {
            get { return this.fMacroSegmentCount; }
            set { this.fMacroSegmentCount = value; }
        }

        /// <summary>
        /// A 24 bit number that defines a specific file to which a group of data segments belongs.
        /// This attribute is used to specify the macro PDF417 file index number.
        /// </summary>
        public int MacroFileIndex {
            get { return this.fMacroFileIndex; }
            set { this.fMacroFileIndex = value; }
        }

       /// <summary>
        /// Gets or sets the format of the image.
        /// </summary>        
        public ImageFormat ImageFormat {
            get { return this.fImageFormat; }
            set { this.fImageFormat = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the barcode can be resized automatically when the BarcodeWidth or BarcodeHeight set too small.
        /// </summary>
        public bool AutoResize {
            get { return this.fAutoResize; }
            set { this.fAutoResize = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the alignment of the bar inside a generated bitmap if the barcode 
        /// is oversized for generated bitmap.
        /// </summary>
        public AlignmentHori BarAlignment {
            get { return this.fBarAlignment; }
            set { this.fBarAlignment = value; }
        }

        /// <summary>
        /// Gets or sets unit of measure of the barcode.
        /// </summary>
        public UnitOfMeasure UOM {
            get { return this.fUOM; }
            set {
                // The conversion has to run before fUOM is overwritten, because it reads the old
                // unit as the source. Setting the same unit again leaves the values alone, so
                // repeated assignments cannot compound the conversion.
                if (this.fUOM != value) {
                    // Only lengths are rescaled: X, the four margins, BarcodeWidth and
                    // BarcodeHeight. XtoYRatio, RowCount, ColumnCount and Resolution keep their
                    // values across a unit change.
                    this.convertValuesFromTo(this.fUOM, value);
                }
                this.fUOM = value;
            }
        }

        /// <summary>
        /// Gets or sets the ratio of X to Y. 
        /// Y dimension is used to determine the height of the symbol in y-coordinate.
        /// </summary>
        public float XtoYRatio {
            get { return this.fXtoYRatio; }
            set { this.fXtoYRatio = value; }
        }

        /// <summary>
        /// Gets or sets the X dimension size of the barcode.
        /// </summary>
        public float X {
            get { return this.fX; }
            set { this.fX = value; }
        }

        /// <summary>
        /// Gets or sets the left margin of the barcode.
        /// </summary>
        public float LeftMargin {
            get { return this.fLeftMargin; }
            set { this.fLeftMargin = value; }
        }

        /// <summary>
        /// Gets or sets the right margin of the barcode.
        /// </summary>
        public float RightMargin {
            get { return this.fRightMargin; }
            set { this.fRightMargin = value; }
        }

        /// <summary>
        /// Gets or sets the top margin of the barcode.
        /// </summary>
        public float TopMargin {
            get { return this.fTopMargin; }
            set { this.fTopMargin = value; }
        }

        /// <summary>
        /// Gets or sets the bottom margin of the barcode.
        /// </summary>
        public float BottomMargin {
            get { return this.fBottomMargin; }
            set { this.fBottomMargin = value; }
        }

        /// <summary>
        /// Gets or sets the dpi when generating a barcode image.
        /// </summary>
        public int Resolution {
            get { return this.fResolution; }
            set { this.fResolution = value; }
        }

        /// <summary>
        /// Gets or sets a value the rotation angle of the barcode.
        /// </summary>
        public Rotate Rotate {
            get { return this.fRotate; }
            set { this.fRotate = value; }
        }

        /// <summary>
        /// Gets or sets a value the barcode width of the barcode.
        /// </summary>
        public float BarcodeWidth {
            get { return this.fBarcodeWidth; }
            set { this.fBarcodeWidth = value; }
        }

        /// <summary>
        /// Gets or sets a value the barcode height of the barcode.
        /// </summary>
        public float BarcodeHeight {
            get { return this.fBarcodeHeight; }
            set { this.fBarcodeHeight = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the barcode. This color will fill the background of
        /// the generated barcode image with specified color.
        /// </summary>
        public Color BackColor {
            get { return this.fBackColor; }
            set { this.fBackColor = value; }
        }

        /// <summary>
        /// Gets or sets the foreground color of the barcode which represents the bar color.
        /// </summary>
        public Color ForeColor {
            get { return this.fForeColor; }
            set { this.fForeColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the incorrect format processing method when barcode is being
        /// generated with an incorrect barcode setting or it is too big to generate in specified barcode
        /// width or barcode height.
        /// </summary>
        public ExceptionMode ExceptionMode {
            get { return this.fExceptionMode; }
            set { this.fExceptionMode = value; }
        }

        /// <summary>
        /// Gets the barcode image width in pixel.
        /// </summary>
        /// <returns>Barcode image width in pixel.</returns>
        public int getGeneratedImageWidthInPixel () {
            // This reports on the encoder created by the most recent draw call. Before any draw it
            // reads the instance made in the constructor, which has had no settings applied. After
            // later property changes it still describes the previous render until the next draw.
            return this.fBarcode.getGeneratedBarcodeImageWidthInPixel ();
        }

        /// <summary>
        /// Gets the barcode image height in pixel.
        /// </summary>
        /// <returns>Barcode image height in pixel.</returns>
        public int getGeneratedImageHeightInPixel () {
            // The same rule as the width applies: the value reflects the last draw call, not the
            // current properties.
            return this.fBarcode.getGeneratedBarcodeImageHeightInPixel ();
        }

        private void convertValuesFromTo (UnitOfMeasure fromUOM, UnitOfMeasure toUOM) {
            // X is converted with the last argument false, while the margins and the barcode size
            // use true. Keep that distinction if more length fields are added here. The current
            // Resolution is used for the conversion, so set Resolution before switching units.
            this.fX = BarcodeUtils.getSize (fromUOM, toUOM, this.fX, this.fResolution, false);
            this.fLeftMargin = BarcodeUtils.getSize (fromUOM, toUOM, this.fLeftMargin, this.fResolution, true);
            this.fRightMargin = BarcodeUtils.getSize (fromUOM, toUOM, this.fRightMargin, this.fResolution, true);
            this.fTopMargin = BarcodeUtils.getSize (fromUOM, toUOM, this.fTopMargin, this.fResolution, true);
            this.fBottomMargin = BarcodeUtils.getSize (fromUOM, toUOM, this.fBottomMargin, this.fResolution, true);
            this.fBarcodeWidth = BarcodeUtils.getSize (fromUOM, toUOM, this.fBarcodeWidth, this.fResolution, true);
            this.fBarcodeHeight = BarcodeUtils.getSize (fromUOM, toUOM, this.fBarcodeHeight, this.fResolution, true);
        }
    }
}
